#!/usr/bin/env bash
# The README's test command: starts what the tests need (MariaDB on 127.0.0.1:3636, the SQL Server
# stand-in on 127.0.0.1:1433 with its seed rows), then builds and runs every test under a virtual display.
set -euo pipefail
cd "$(dirname "$0")/.."
bash stubs/mariadb.sh
bash stubs/sqlserver.sh
export MONO_IOMAP=all
xvfb-run -a dotnet test Program.sln
