#!/usr/bin/env bash
# Makes what a time-job run needs on engine X (ii_sql2x_l, System.Data.Odbc): PostgreSQL reached
# through unixODBC and Debian's psqlODBC. Installs the driver (odbcinst.ini) and the data source
# DEFAULT (odbc.ini) into unixODBC's system files, makes the logins of one system and its database
# <SYS> (pg_roles.sql, odbc_roles.sql), then the same tables, version rows and sample job group
# DEMO5001 as on PostgreSQL (pg_tables.sql, pg_etc.sql, pg_sample.sql), and the option file
# (db_soft X). Run as root; running it again changes nothing but the shipped rows.
#   I_SYSTEM, I_PASSWORD_REAL, I_PASSWORD_TEST, I_DRIVE: as in postgresql.sh (system default DEMOX)
# pg_roles.sql also makes the database i_<sys>, which engine X does not use.
set -euo pipefail
cd "$(dirname "$0")"
sys=$(printf '%s' "${I_SYSTEM:-DEMOX}" | tr '[:upper:]' '[:lower:]')
pw_real=${I_PASSWORD_REAL:-demo_real}
pw_test=${I_PASSWORD_TEST:-demo_test}

# unixODBC, the driver and the data source; the PostgreSQL cluster, started if it is down.
command -v odbcinst >/dev/null && dpkg -s odbc-postgresql >/dev/null 2>&1 && command -v pg_lsclusters >/dev/null \
    || { apt-get update -qq && apt-get install -y -qq unixodbc odbc-postgresql postgresql >/dev/null; }
odbcinst -q -d -n "PostgreSQL Unicode" >/dev/null 2>&1 || odbcinst -i -d -f odbcinst.ini >/dev/null
odbcinst -i -s -l -f odbc.ini >/dev/null
read -r ver name _ < <(pg_lsclusters -h | head -n 1)
pg_lsclusters -h | grep -q " online" || pg_ctlcluster "$ver" "$name" start

psql_v() { PGOPTIONS=--client-min-messages=warning runuser -u postgres -- psql -X -q -v ON_ERROR_STOP=1 -v sys="$sys" "$@"; }
psql_v -d postgres -v pw_real="$pw_real" -v pw_test="$pw_test" < pg_roles.sql
psql_v -d postgres -v pw_real="$pw_real" -v pw_test="$pw_test" < odbc_roles.sql
SYS=$(printf '%s' "$sys" | tr '[:lower:]' '[:upper:]')
for f in pg_tables.sql pg_etc.sql pg_sample.sql; do psql_v -d "$SYS" < "$f"; done
bash option_file.sh "$SYS" X "" "$pw_real" "$pw_test"
echo "Engine X ready: data source DEFAULT, database $SYS, logins I_${SYS}_<R|T>_<D|I|O>_ZZZZ."
