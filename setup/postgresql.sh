#!/usr/bin/env bash
# Makes what a time-job run needs on PostgreSQL, from the SQL files beside this script: the
# logins and database of one system, the framework's tables, the version rows and the sample
# job group DEMO5001. Run as root; running it again changes nothing but the shipped rows.
#   I_SYSTEM          system name (default DEMO): database i_<sys>, schemas i_<sys>_<r|t>_m_zzzz
#   I_PASSWORD_REAL   password of the REAL logins i_<sys>_r_<d|i|o>_zzzz (default demo_real)
#   I_PASSWORD_TEST   password of the TEST logins i_<sys>_t_<d|i|o>_zzzz (default demo_test)
#   I_DRIVE           installation drive, as for the programs: the root is $I_DRIVE/I
set -euo pipefail
cd "$(dirname "$0")"
sys=$(printf '%s' "${I_SYSTEM:-DEMO}" | tr '[:upper:]' '[:lower:]')
pw_real=${I_PASSWORD_REAL:-demo_real}
pw_test=${I_PASSWORD_TEST:-demo_test}

# The cluster: Debian's server, started if it is down.
command -v pg_lsclusters >/dev/null || { apt-get update -qq && apt-get install -y -qq postgresql >/dev/null; }
read -r ver name _ < <(pg_lsclusters -h | head -n 1)
pg_lsclusters -h | grep -q " online" || pg_ctlcluster "$ver" "$name" start

psql_v() { PGOPTIONS=--client-min-messages=warning runuser -u postgres -- psql -X -q -v ON_ERROR_STOP=1 -v sys="$sys" "$@"; }
psql_v -d postgres -v pw_real="$pw_real" -v pw_test="$pw_test" < pg_roles.sql
for f in pg_tables.sql pg_etc.sql pg_sample.sql; do psql_v -d "i_$sys" < "$f"; done

# The option file <SERVER>_<SYSTEM>.I in $I_DRIVE/I/BIN: one line of 11 tab-separated fields,
#   lang  server(DB host)  system  db_soft  setup  instance  system_name  real  test  link  check
#   e.g.  EN  localhost  DEMO  P15  ...
# The three passwords are stored encoded with ii_password_l.pwddb_s(...,"IN") and the check field
# is ii_password_l.pwd32set_s, which ii_password_l.pwd32check_b tests (009_part/src/ii_z_mt_l.cs
# option_b). OPEN STEP: those functions are not in the build yet, so this script writes no
# option file; once they are, write the line here with them.
mkdir -p "${I_DRIVE:-}/I/BIN"
echo "PostgreSQL ready: database i_$sys, logins i_${sys}_<r|t>_<d|i|o>_zzzz; option file not written (see above)."
