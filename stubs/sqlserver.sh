#!/usr/bin/env bash
# Stand-in for the POS's SQL Server that GalveVo reads and writes (it can't be had here): installs
# PostgreSQL when it is missing and starts it on 127.0.0.1:1433, SQL Server's port, its data in a
# scratch folder, with the login sa (password 123456) and the database pos made anew from
# stubs/sqlserver.sql at every run. The SqlSugar stand-in runs GalveVo's SqlServer connections on it.
set -euo pipefail
cd "$(dirname "$0")"
PORT=1433
DATA=${ESCORT_POS_DATA:-/tmp/escort-pos-pg}
bin() { ls -d /usr/lib/postgresql/*/bin 2>/dev/null | sort -V | tail -n 1; }
if [ -z "$(bin)" ]; then
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq postgresql >/dev/null
fi
BIN=$(bin)
as_postgres() { runuser -u postgres -- "$@"; }
if ! "$BIN/pg_isready" -q -h 127.0.0.1 -p $PORT; then
  if [ ! -f "$DATA/PG_VERSION" ]; then
    mkdir -p "$DATA" && chown postgres "$DATA"
    as_postgres "$BIN/initdb" -D "$DATA" -E UTF8 --no-locale --auth-local=trust --auth-host=md5 >/dev/null
  fi
  as_postgres "$BIN/pg_ctl" -D "$DATA" -l "$DATA/server.log" -w \
    -o "-p $PORT -c listen_addresses=127.0.0.1 -c unix_socket_directories=$DATA" start >/dev/null
fi
export PGOPTIONS="-c client_min_messages=warning"
psql() { as_postgres "$BIN/psql" -h "$DATA" -p $PORT -v ON_ERROR_STOP=1 -q "$@"; }
psql -d postgres <<SQL
SELECT 'CREATE ROLE sa LOGIN' WHERE NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = 'sa') \gexec
ALTER ROLE sa PASSWORD '123456';
DROP DATABASE IF EXISTS pos WITH (FORCE);
CREATE DATABASE pos OWNER sa;
SQL
psql -d pos -U sa -f - < sqlserver.sql
echo "SQL Server stand-in (PostgreSQL) on 127.0.0.1:$PORT, database pos"
