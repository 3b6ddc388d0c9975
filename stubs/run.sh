#!/usr/bin/env bash
# The README's start command: starts the program here with the stand-ins it needs - MariaDB
# (stubs/mariadb.sh), the POS stand-in on 127.0.0.1:8090 (MiteDex), the SQL Server stand-in on
# 127.0.0.1:1433 (GalveVo, stubs/sqlserver.sh) and the cloud stand-in on 127.0.0.1:8082, whose address
# goes into the sys_config setting host_server - and AutoUpgrade.exe beside the program.
# Runs EscortService.exe under Xvfb where there is no display.
set -euo pipefail
cd "$(dirname "$0")/.."
bash stubs/mariadb.sh
bash stubs/sqlserver.sh
dotnet build Program.sln -v q -nologo
bin=004_EscortServiceescort/bin/Debug/net48
cp stubs/AutoUpgrade/bin/Debug/net48/AutoUpgrade.exe "$bin/"
mono stubs/PosServer/bin/Debug/net48/PosServer.exe 8090 &
mono stubs/CloudServer/bin/Debug/net48/CloudServer.exe 8082 &
trap 'kill $(jobs -p) 2>/dev/null' EXIT
db() { mariadb --protocol=tcp -h127.0.0.1 -P3636 -uroot -pYOUR_DB_PASSWORD escort_server -Nse "$1" 2>/dev/null; }
( for _ in $(seq 100); do
    if db "select 1 from sys_config limit 1" >/dev/null; then
      db "delete from sys_config where code = 'host_server';
          insert into sys_config (code, context) values ('host_server', 'http://127.0.0.1:8082/api')"
      break
    fi
    sleep 0.2
  done ) &
cd "$bin"
export MONO_IOMAP=all
if [ -n "${DISPLAY:-}" ]; then mono EscortService.exe; else xvfb-run -a mono EscortService.exe; fi
