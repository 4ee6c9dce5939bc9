-- Logins of one system, for MariaDB (run by root). Tokens, replaced by mariadb.sh: {SYS} (system
-- name, upper case), {pw_real}, {pw_test} (the decoded option-file passwords).
-- A login is I_<SYS>_<R|T>_<D|I|O>_<permission> as ii_sql_l.get_login_id_s builds it (not lower-cased
-- for L), at '%' and at 'localhost' as ii_sql_l.add_user2_v names them; only the permission ZZZZ
-- is used here. ii_sql2l_l connects to the database mysql, whose mysql.user the code reads for grants.
CREATE USER IF NOT EXISTS 'I_{SYS}_R_D_ZZZZ'@'%','I_{SYS}_R_D_ZZZZ'@'localhost','I_{SYS}_R_I_ZZZZ'@'%','I_{SYS}_R_I_ZZZZ'@'localhost',
  'I_{SYS}_R_O_ZZZZ'@'%','I_{SYS}_R_O_ZZZZ'@'localhost','I_{SYS}_T_D_ZZZZ'@'%','I_{SYS}_T_D_ZZZZ'@'localhost',
  'I_{SYS}_T_I_ZZZZ'@'%','I_{SYS}_T_I_ZZZZ'@'localhost','I_{SYS}_T_O_ZZZZ'@'%','I_{SYS}_T_O_ZZZZ'@'localhost';
ALTER USER 'I_{SYS}_R_D_ZZZZ'@'%' IDENTIFIED BY '{pw_real}','I_{SYS}_R_D_ZZZZ'@'localhost' IDENTIFIED BY '{pw_real}',
  'I_{SYS}_R_I_ZZZZ'@'%' IDENTIFIED BY '{pw_real}','I_{SYS}_R_I_ZZZZ'@'localhost' IDENTIFIED BY '{pw_real}',
  'I_{SYS}_R_O_ZZZZ'@'%' IDENTIFIED BY '{pw_real}','I_{SYS}_R_O_ZZZZ'@'localhost' IDENTIFIED BY '{pw_real}',
  'I_{SYS}_T_D_ZZZZ'@'%' IDENTIFIED BY '{pw_test}','I_{SYS}_T_D_ZZZZ'@'localhost' IDENTIFIED BY '{pw_test}',
  'I_{SYS}_T_I_ZZZZ'@'%' IDENTIFIED BY '{pw_test}','I_{SYS}_T_I_ZZZZ'@'localhost' IDENTIFIED BY '{pw_test}',
  'I_{SYS}_T_O_ZZZZ'@'%' IDENTIFIED BY '{pw_test}','I_{SYS}_T_O_ZZZZ'@'localhost' IDENTIFIED BY '{pw_test}';
GRANT SELECT (User) ON mysql.user TO 'I_{SYS}_R_D_ZZZZ'@'%','I_{SYS}_R_D_ZZZZ'@'localhost','I_{SYS}_R_I_ZZZZ'@'%',
  'I_{SYS}_R_I_ZZZZ'@'localhost','I_{SYS}_R_O_ZZZZ'@'%','I_{SYS}_R_O_ZZZZ'@'localhost','I_{SYS}_T_D_ZZZZ'@'%',
  'I_{SYS}_T_D_ZZZZ'@'localhost','I_{SYS}_T_I_ZZZZ'@'%','I_{SYS}_T_I_ZZZZ'@'localhost','I_{SYS}_T_O_ZZZZ'@'%',
  'I_{SYS}_T_O_ZZZZ'@'localhost';
