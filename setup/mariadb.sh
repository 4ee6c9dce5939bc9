#!/usr/bin/env bash
# Makes what a time-job run needs on MariaDB (engine L, ii_sql2l_l with MySql.Data), from the SQL
# files beside this script: the logins of one system, its two databases with the framework's
# tables, the version rows, the sample job group DEMO5001, and the option file (db_soft MRDB).
# Run as root; running it again changes nothing but the shipped rows.
#   I_SYSTEM          system name (default DEMOL): databases i_<sys>_<r|t>_m_zzzz
#   I_PASSWORD_REAL   password of the REAL logins I_<SYS>_R_<D|I|O>_ZZZZ (default demo_real)
#   I_PASSWORD_TEST   password of the TEST logins I_<SYS>_T_<D|I|O>_ZZZZ (default demo_test)
#   I_DRIVE and the option file's other fields: see option_file.sh
# The passwords go into SQL text as they are: letters, digits and _ only.
set -euo pipefail
cd "$(dirname "$0")"
SYS=$(printf '%s' "${I_SYSTEM:-DEMOL}" | tr '[:lower:]' '[:upper:]')
sys=$(printf '%s' "$SYS" | tr '[:upper:]' '[:lower:]')
pw_real=${I_PASSWORD_REAL:-demo_real}
pw_test=${I_PASSWORD_TEST:-demo_test}
z_create="Z_CANCEL CHAR(17) DEFAULT ' ' NOT NULL,Z_CANCEL_PERSON CHAR(8) DEFAULT ' ' NOT NULL,Z_CHANGE CHAR(17) DEFAULT ' ' NOT NULL,Z_CHANGE_PERSON CHAR(8) DEFAULT ' ' NOT NULL,Z_ADD CHAR(17) DEFAULT ' ' NOT NULL,Z_ADD_PERSON CHAR(8) DEFAULT ' ' NOT NULL,Z_LAST_COMPUTER CHAR(15) DEFAULT ' ' NOT NULL,Z_LAST_JOB CHAR(10) DEFAULT ' ' NOT NULL"

# The server: Debian's, started if it is down.
command -v mariadbd >/dev/null || { apt-get update -qq && apt-get install -y -qq mariadb-server >/dev/null; }
mariadb-admin ping >/dev/null 2>&1 || service mariadb start >/dev/null
for i in $(seq 30); do mariadb-admin ping >/dev/null 2>&1 && break; sleep 1; done

for f in my_roles.sql my_tables.sql my_etc.sql my_sample.sql; do
    sed -e "s/{sys}/$sys/g" -e "s/{SYS}/$SYS/g" -e "s/{pw_real}/$pw_real/g" -e "s/{pw_test}/$pw_test/g" \
        -e "s/{z_create}/$z_create/g" "$f" | mariadb
done
bash option_file.sh "$SYS" MRDB "" "$pw_real" "$pw_test"
echo "MariaDB ready: databases i_${sys}_<r|t>_m_zzzz, logins I_${SYS}_<R|T>_<D|I|O>_ZZZZ."
