#!/usr/bin/env bash
# What the sample groups DEMO7002-7004 and their tests need besides PostgreSQL, on Debian, as root:
# exim4 (delivering to local mailboxes, listening on loopback port 25), started, and the local mail
# user iimail (mailbox /var/mail/iimail); socat, whose pseudo-terminal stands in for a serial
# device; gcc for stubs/pty_modem_lines.c; python3, whose http.server serves setup/www.
set -euo pipefail
export DEBIAN_FRONTEND=noninteractive
need=""
command -v exim4 >/dev/null || need="$need exim4-daemon-light"
command -v socat >/dev/null || need="$need socat"
command -v gcc >/dev/null || need="$need gcc libc6-dev"
command -v python3 >/dev/null || need="$need python3"
if [ -n "$need" ]; then apt-get update -qq; apt-get install -y -qq $need >/dev/null; fi
id iimail >/dev/null 2>&1 || useradd --system --create-home --home-dir /var/lib/iimail --shell /usr/sbin/nologin iimail
(exec 3<>/dev/tcp/127.0.0.1/25) 2>/dev/null || service exim4 start >/dev/null || /usr/sbin/exim4 -bd -q30m
