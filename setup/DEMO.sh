#!/bin/sh
# Sample batch that BAT_SERVER{DEMO}{...} runs from <root>/BIN (groups DEMO6101, DEMO6301): its
# arguments are <iv> <lang> <REAL|TEST> <system> <work> and those of the script; it prints them
# (the runner keeps the output as <work>.TXT in the TIME temporary folder) and, given a sixth, makes
# that folder there holding ONE.TXT and TWO.TXT.
echo "$*"
[ -n "$6" ] || exit 0
d="$(dirname "$0")/../TMP/TIME/$6"
mkdir -p "$d" && echo one > "$d/ONE.TXT" && echo two > "$d/TWO.TXT"
