-- Rows every run needs, for PostgreSQL (run by postgres on the database i_<sys>).
-- psql variable: sys. read_etc_b (002_part/src/BELMEVIO.cs) reads the ZZZZZZ_@ rows of the
-- _ETC_TABLE of the run's mode (TEST prefix in TEST runs): ZZZZZZ_VERSION1 must equal
-- ii_version_l.VERSION1 (17) and ZZZZZZ_VERSION2 may not exceed ii_version_l.VERSION2 (1).
SELECT 'i_' || :'sys' || '_r_m_zzzz' AS s_r, 'i_' || :'sys' || '_t_m_zzzz' AS s_t
\gset
INSERT INTO :"s_r".ZZZZZZ_ETC_TABLE(ZZZZZZ_KEY1,ZZZZZZ_KEY2,ZZZZZZ_ETC)
  VALUES ('ZZZZZZ_@','ZZZZZZ_VERSION1','17'),('ZZZZZZ_@','ZZZZZZ_VERSION2','1')
  ON CONFLICT (ZZZZZZ_KEY1,ZZZZZZ_KEY2) DO UPDATE SET ZZZZZZ_ETC=EXCLUDED.ZZZZZZ_ETC,Z_CANCEL=' ';
INSERT INTO :"s_t".ZZZZZZ_ETC_TABLE(ZZZZZZ_KEY1,ZZZZZZ_KEY2,ZZZZZZ_ETC)
  VALUES ('ZZZZZZ_@','ZZZZZZ_VERSION1','17'),('ZZZZZZ_@','ZZZZZZ_VERSION2','1')
  ON CONFLICT (ZZZZZZ_KEY1,ZZZZZZ_KEY2) DO UPDATE SET ZZZZZZ_ETC=EXCLUDED.ZZZZZZ_ETC,Z_CANCEL=' ';
