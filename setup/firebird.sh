#!/usr/bin/env bash
# Makes what a time-job run needs on Firebird 3 (engine D, ii_sql2d_l with FirebirdClient), from
# the SQL files beside this script: the database <instance>/I/DATABASE_DAT_D/I_<SYS>.FDB that
# ii_sql2d_l opens, the logins of one system, the framework's tables (when the database is new),
# the version rows, the sample job group DEMO5001, and the option file (db_soft D30).
# Run as root; running it again changes nothing but the shipped rows.
#   I_SYSTEM          system name (default DEMOD)
#   I_FB_INSTANCE     the option file's instance: the folder under which I/DATABASE_DAT_D lies,
#                     starting with / (default /var/lib/firebird/3.0/data, the server's own)
#   I_PASSWORD_REAL   password of the REAL logins I_<SYS>_R_<D|I|O>_ZZZZ (default demo_real)
#   I_PASSWORD_TEST   password of the TEST logins I_<SYS>_T_<D|I|O>_ZZZZ (default demo_test)
#   I_DRIVE and the option file's other fields: see option_file.sh
# SYSDBA's password is the one Debian keeps in /etc/firebird/3.0/SYSDBA.password (or ISC_PASSWORD).
# The passwords go into SQL text as they are: letters, digits and _ only.
set -euo pipefail
cd "$(dirname "$0")"
SYS=$(printf '%s' "${I_SYSTEM:-DEMOD}" | tr '[:lower:]' '[:upper:]')
instance=${I_FB_INSTANCE:-/var/lib/firebird/3.0/data}
pw_real=${I_PASSWORD_REAL:-demo_real}
pw_test=${I_PASSWORD_TEST:-demo_test}
z_create="Z_CANCEL CHAR(17) DEFAULT ' ' NOT NULL,Z_CANCEL_PERSON CHAR(8) DEFAULT ' ' NOT NULL,Z_CHANGE CHAR(17) DEFAULT ' ' NOT NULL,Z_CHANGE_PERSON CHAR(8) DEFAULT ' ' NOT NULL,Z_ADD CHAR(17) DEFAULT ' ' NOT NULL,Z_ADD_PERSON CHAR(8) DEFAULT ' ' NOT NULL,Z_LAST_COMPUTER CHAR(15) DEFAULT ' ' NOT NULL,Z_LAST_JOB CHAR(10) DEFAULT ' ' NOT NULL"

# The server: Debian's Firebird 3 (SuperServer), started if it is down.
command -v isql-fb >/dev/null || { apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq firebird3.0-server >/dev/null; }
pgrep -u firebird -x firebird >/dev/null || service firebird3.0 start >/dev/null
[ -n "${ISC_PASSWORD:-}" ] || . /etc/firebird/3.0/SYSDBA.password
db=$instance/I/DATABASE_DAT_D/I_$SYS.FDB
fb_v() { sed -e "s/{SYS}/$SYS/g" -e "s/{pw_real}/$pw_real/g" -e "s/{pw_test}/$pw_test/g" -e "s/{z_create}/$z_create/g" \
    -e "s/{z_create_q}/${z_create//\'/\'\'}/g" "$@" \
    | isql-fb -q -bail -user SYSDBA -password "$ISC_PASSWORD" "localhost:$db"; }
for i in $(seq 30); do (exec 3<>/dev/tcp/localhost/3050) 2>/dev/null && break; sleep 1; done

if [ ! -f "$db" ]; then
    install -d -o firebird -g firebird "$(dirname "$db")"
    echo "CREATE DATABASE 'localhost:$db' PAGE_SIZE 8192 DEFAULT CHARACTER SET UTF8;" \
        | isql-fb -q -bail -user SYSDBA -password "$ISC_PASSWORD"
    fb_v fb_roles.sql fb_tables.sql
fi
for f in fb_roles.sql fb_etc.sql fb_sample.sql; do fb_v "$f"; done
bash option_file.sh "$SYS" D30 "$instance" "$pw_real" "$pw_test"
echo "Firebird ready: database $db, logins I_${SYS}_<R|T>_<D|I|O>_ZZZZ."
