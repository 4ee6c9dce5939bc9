-- Logins and database of one system, for PostgreSQL (run by postgres on the database postgres).
-- psql variables: sys (system name, lower case), pw_real, pw_test (the decoded option-file passwords).
-- A login is I_<SYS>_<R|T>_<D|I|O>_<permission>, lower-cased for PostgreSQL (ii_sql_l.get_login_id_s):
-- R/T = REAL/TEST, D/I/O = DBO/INP/OUT. Only the permission ZZZZ is used here. The L (LNK) logins,
-- without a password, only take the grants of ii_sql_l.grant_all (GRANT command).
SELECT format('CREATE ROLE %I LOGIN', n)
  FROM (SELECT 'i_' || :'sys' || '_' || rt || '_' || u || '_zzzz' AS n
          FROM (VALUES ('r'), ('t')) a(rt), (VALUES ('d'), ('i'), ('o'), ('l')) b(u)) x
 WHERE NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = x.n)
\gexec
SELECT format('ALTER ROLE %I LOGIN PASSWORD %L', n, CASE rt WHEN 'r' THEN :'pw_real' ELSE :'pw_test' END)
  FROM (SELECT rt, 'i_' || :'sys' || '_' || rt || '_' || u || '_zzzz' AS n
          FROM (VALUES ('r'), ('t')) a(rt), (VALUES ('d'), ('i'), ('o')) b(u)) x
\gexec
SELECT format('CREATE DATABASE %I ENCODING ''UTF8'' TEMPLATE template0', 'i_' || :'sys')
 WHERE NOT EXISTS (SELECT 1 FROM pg_database WHERE datname = 'i_' || :'sys')
\gexec
