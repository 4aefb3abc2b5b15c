#!/usr/bin/env bash
# Starts PostgreSQL, the stand-in for the Identity database, and loads schema.sql into database
# security. Run as root; safe to run twice.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
as_postgres() { runuser -u postgres -- "$@"; }

if ! command -v pg_ctlcluster >/dev/null; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y postgresql
fi
read -r version cluster port status < <(pg_lsclusters -h | awk 'NR == 1 { print $1, $2, $3, $4 }')
if [ "$status" != online ]; then
  # A socket lock left by a server that no longer runs (its PID may now be another program's)
  # stops the start: drop it unless that PID is a postgres process.
  lock=/var/run/postgresql/.s.PGSQL.$port.lock
  if [ -f "$lock" ] && [ "$(ps -o comm= -p "$(head -n 1 "$lock")")" != postgres ]; then rm -f "$lock"; fi
  pg_ctlcluster "$version" "$cluster" start
fi

as_postgres psql -q -c "ALTER USER postgres PASSWORD 'postgres'"
if [ -z "$(as_postgres psql -tAc "SELECT 1 FROM pg_database WHERE datname = 'security'")" ]; then
  as_postgres createdb security
fi
PGOPTIONS="-c client_min_messages=warning" as_postgres psql -q -v ON_ERROR_STOP=1 -d security < "$here/schema.sql"
