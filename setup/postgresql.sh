#!/usr/bin/env bash
# Makes what a time-job run needs on PostgreSQL, from the SQL files beside this script: the
# logins and database of one system, the framework's tables, the version rows, the sample job
# group DEMO5001, the CGI step DEMO800101 and the option file. Run as root; running it again
# changes nothing but the shipped rows.
#   I_SYSTEM          system name (default DEMO): database i_<sys>, schemas i_<sys>_<r|t>_m_zzzz
#   I_PASSWORD_REAL   password of the REAL logins i_<sys>_r_<d|i|o>_zzzz (default demo_real)
#   I_PASSWORD_TEST   password of the TEST logins i_<sys>_t_<d|i|o>_zzzz (default demo_test)
#   I_DRIVE           installation drive, as for the programs: the root is $I_DRIVE/I
#   option file fields: I_DB_HOST (default localhost), I_SETUP (SETUP), I_SYSTEM_NAME (DEMO SYSTEM),
#   I_SETUP_KEY (the setup key issued for the product, no default); IXTIME_EXE the built runner
#   I_PERSON, I_PERSON_PASSWORD   the screen program's sign-in (default DEMO, demo), with its rows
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
for f in pg_tables.sql pg_etc.sql pg_sample.sql pg_cgi.sql pg_commands1.sql pg_commands2.sql; do psql_v -d "i_$sys" < "$f"; done

# The screen program's rows (pg_screen.sql): the person's password as pwd_s of a built ixtime.exe
# (IXTIME_EXE) makes it. Without one, this step is left for later.
mkdir -p "${I_DRIVE:-}/I/BIN"
ixtime=${IXTIME_EXE:-../build/ixtime/bin/Debug/net48/ixtime.exe}
if [ -f "$ixtime" ]; then
    tmp=$(mktemp -d)
    mcs -nologo -r:"$ixtime" -out:"$tmp/person_password.exe" person_password.cs
    person_pwd=$(MONO_PATH=$(cd "$(dirname "$ixtime")" && pwd) mono "$tmp/person_password.exe" "${I_PERSON:-DEMO}" \
        "${I_SETUP:-SETUP}" "${I_PERSON_PASSWORD:-demo}")
    psql_v -d "i_$sys" -v person="${I_PERSON:-DEMO}" -v person_pwd="$person_pwd" < pg_screen.sql
    rm -rf "$tmp"
else
    echo "OPEN STEP: no $ixtime yet, so no screen rows: build it, then run this script again."
fi
# In BIN the batch of the samples' BAT_SERVER{DEMO} and the stand-in of the chart and print programs
# that ICHART and IPRINT start (stubs/ii_ichart_iprint_l.cs, as ICHARTU4.EXE and IPRINTU4.EXE).
install -m 755 DEMO.sh "${I_DRIVE:-}/I/BIN/DEMO.sh"
mcs -nologo -out:"${I_DRIVE:-}/I/BIN/ICHARTU4.EXE" ../stubs/ii_ichart_iprint_l.cs
cp "${I_DRIVE:-}/I/BIN/ICHARTU4.EXE" "${I_DRIVE:-}/I/BIN/IPRINTU4.EXE"
# The option file <SERVER>_<SYSTEM>.I in $I_DRIVE/I/BIN (009_part/src/ii_z_mt_l.cs option_b): one
# line of 11 tab-separated fields, lang server(DB host) system db_soft setup instance system_name
# real test link check, written by option_file.sh only for the setup key issued for the product.
bash option_file.sh "$(printf '%s' "$sys" | tr '[:lower:]' '[:upper:]')" P15 "" "$pw_real" "$pw_test"
echo "PostgreSQL ready: database i_$sys, logins i_${sys}_<r|t>_<d|i|o>_zzzz."
