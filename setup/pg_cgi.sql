-- The sample CGI step DEMO800101, for PostgreSQL (run by postgres on the database i_<sys>, after
-- pg_sample.sql, whose ZZZZ_SAMPLE_TABLE it reads). psql variable: sys.
-- ixtime.exe <SYS> answers as a CGI program when PATH_INFO ends in real_LL_ or test_LL_, a job
-- DEMO80nnnn and an extension (e.g. /cgi/test_EN_DEMO800101.html); it runs one step and prints
-- the HEAD/BODY text of the script, lower-cased, with its ?NAME? values. The request's parameters
-- are the common data #NAME; _JOB=DEMO800101 in the request chooses the job.
-- The step is of kind OUTPUT, so its SQL runs as I_<SYS>_<R|T>_O_ZZZZ.
SELECT 'i_' || :'sys' || '_r_m_zzzz' AS s_r
\gset
BEGIN;
DELETE FROM :"s_r".ZZZZZZ_I_MENU_TABLE WHERE ZZZZZZ_MENU0='DEMO' AND ZZZZZZ_MENU1='80' AND ZZZZZZ_MENU2='01';
INSERT INTO :"s_r".ZZZZZZ_I_MENU_TABLE(ZZZZZZ_LANG,ZZZZZZ_MENU0,ZZZZZZ_MENU1,ZZZZZZ_MENU2,ZZZZZZ_MENU3,
    ZZZZZZ_MENU,ZZZZZZ_TEST,ZZZZZZ_PERMISSION,ZZZZZZ_SECURITY,ZZZZZZ_PROGRAM_KIND)
  VALUES ('EN','DEMO','80','01','01','DEMO PAGE',' ','ZZZZ',' ','OUTPUT');

DELETE FROM :"s_r".ZZZZZZ_I_PROGRAM_TABLE WHERE ZZZZZZ_JOB='DEMO800101';
INSERT INTO :"s_r".ZZZZZZ_I_PROGRAM_TABLE(ZZZZZZ_JOB,ZZZZZZ_SEQ,ZZZZZZ_PROGRAM) VALUES
 ('DEMO800101', 10,$$* DEMO8001 step 01 (PAGE): greets #NAME, shows the run count of DEMO5001; #FAIL=1 ends in ERROR$$),
 ('DEMO800101', 20,$$=HEAD{<title>DEMO PAGE</title>};$$),
 ('DEMO800101', 30,$$=SET{WCNAME=#NAME};$$),
 ('DEMO800101', 40,$$=IF{#FAIL='1'}ERROR{DEMO8001 01: failed as asked};$$),
 ('DEMO800101', 50,$$=SQL1{SELECT W0CNT,WCNOTE FROM ?_M?_SAMPLE_TABLE WHERE WCKEY='A001'};$$),
 ('DEMO800101', 60,$$=SQL1_NEXT{W0CNT,WCNOTE};$$),
 ('DEMO800101', 70,$$=BODY{<h1>DEMO PAGE</h1><p>HELLO ?WCNAME? (?#NAME?)</p>};$$),
 ('DEMO800101', 80,$$=BODY{<p>DEMO5001 RUNS: ?W0CNT? (?WCNOTE?)</p>};$$);
COMMIT;
