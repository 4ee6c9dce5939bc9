-- Logins and database of one system for engine X, PostgreSQL reached through unixODBC (run by
-- postgres on the database postgres, after pg_roles.sql). psql variables: sys (system name, lower
-- case), pw_real, pw_test (the decoded option-file passwords).
-- ii_sql2x_l connects to the database <SYS> (the system name as it stands, upper case) with the
-- login I_<SYS>_<R|T>_<D|I|O>_<permission> as ii_sql_l.get_login_id_s builds it (not lower-cased
-- for X), and sends the password between single quotes (ii_z_mt_l.sql_char_s), quotes and all.
-- Each login is a member of the lower-case role of pg_roles.sql that pg_tables.sql grants to.
SELECT format('CREATE ROLE %I LOGIN IN ROLE %I', upper(n), n)
  FROM (SELECT 'i_' || :'sys' || '_' || rt || '_' || u || '_zzzz' AS n
          FROM (VALUES ('r'), ('t')) a(rt), (VALUES ('d'), ('i'), ('o')) b(u)) x
 WHERE NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = upper(x.n))
\gexec
SELECT format('ALTER ROLE %I LOGIN PASSWORD %L', upper(n), '''' || CASE rt WHEN 'r' THEN :'pw_real' ELSE :'pw_test' END || '''')
  FROM (SELECT rt, 'i_' || :'sys' || '_' || rt || '_' || u || '_zzzz' AS n
          FROM (VALUES ('r'), ('t')) a(rt), (VALUES ('d'), ('i'), ('o')) b(u)) x
\gexec
SELECT format('CREATE DATABASE %I ENCODING ''UTF8'' TEMPLATE template0', upper(:'sys'))
 WHERE NOT EXISTS (SELECT 1 FROM pg_database WHERE datname = upper(:'sys'))
\gexec
