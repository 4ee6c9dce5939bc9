-- Logins of one system, for Firebird 3 (run by SYSDBA on the system's database). Tokens, replaced
-- by firebird.sh: {SYS} (system name, upper case), {pw_real}, {pw_test}.
-- A login is I_<SYS>_<R|T>_<D|I|O>_<permission> as ii_sql_l.get_login_id_s builds it (Firebird
-- folds it to upper case); only the permission ZZZZ is used here.
CREATE OR ALTER USER I_{SYS}_R_D_ZZZZ PASSWORD '{pw_real}';
CREATE OR ALTER USER I_{SYS}_R_I_ZZZZ PASSWORD '{pw_real}';
CREATE OR ALTER USER I_{SYS}_R_O_ZZZZ PASSWORD '{pw_real}';
CREATE OR ALTER USER I_{SYS}_T_D_ZZZZ PASSWORD '{pw_test}';
CREATE OR ALTER USER I_{SYS}_T_I_ZZZZ PASSWORD '{pw_test}';
CREATE OR ALTER USER I_{SYS}_T_O_ZZZZ PASSWORD '{pw_test}';
COMMIT;
