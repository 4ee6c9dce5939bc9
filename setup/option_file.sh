#!/usr/bin/env bash
# Writes the option file <SERVER>_<SYSTEM>.I of one system into $I_DRIVE/I/BIN with option_file.cs
# (see postgresql.sh): bash option_file.sh SYSTEM DB_SOFT INSTANCE PASSWORD_REAL PASSWORD_TEST.
# Other fields: I_DB_HOST (default localhost), I_SETUP (SETUP), I_SYSTEM_NAME (DEMO SYSTEM);
# I_SETUP_KEY the setup key issued for the product; IXTIME_EXE the built runner. Without an accepted
# key, or without the runner, no option file is written and this step is left for later.
set -euo pipefail
cd "$(dirname "$0")"
mkdir -p "${I_DRIVE:-}/I/BIN"
ixtime=${IXTIME_EXE:-../build/ixtime/bin/Debug/net48/ixtime.exe}
if [ ! -f "$ixtime" ]; then
    echo "OPEN STEP: no $ixtime yet, so no option file: build it, then run this script again."
    exit 0
fi
tmp=$(mktemp -d)
mcs -nologo -r:"$ixtime" -out:"$tmp/option_file.exe" option_file.cs
if [ -z "${I_SETUP_KEY:-}" ] || ! MONO_PATH=$(cd "$(dirname "$ixtime")" && pwd) mono "$tmp/option_file.exe" EN \
    "${I_DB_HOST:-localhost}" "$1" "$2" "${I_SETUP:-SETUP}" "$3" "${I_SYSTEM_NAME:-DEMO SYSTEM}" "$4" "$5" "" "$I_SETUP_KEY"; then
    echo "OPEN STEP: no option file: it needs the setup key issued for the product (I_SETUP_KEY)."
fi
rm -rf "$tmp"
