#!/usr/bin/env bash
# Stand-in for the bundled MySQL Windows service "PdaSql" that MySqlService installs and starts
# (it can't run here): installs MariaDB when it is missing and starts it on 127.0.0.1:3636 with
# user root and the password that 004 service/DbHelper.cs names, its data in a scratch folder.
# Does nothing when a server already answers there.
set -euo pipefail
PORT=3636
PASSWORD=YOUR_DB_PASSWORD
DATA=${ESCORT_DB_DATA:-/tmp/escort-mariadb}
if ! command -v mariadbd >/dev/null; then
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mariadb-server >/dev/null
fi
ping() { mariadb-admin --protocol=tcp -h127.0.0.1 -P$PORT -uroot -p$PASSWORD --connect-timeout=2 ping >/dev/null 2>&1; }
ping && exit 0
if [ ! -d "$DATA/mysql" ]; then
  mkdir -p "$DATA"
  mariadb-install-db --user=root --datadir="$DATA" --skip-test-db >/dev/null
fi
rm -f "$DATA/mysqld.sock"
mariadbd --user=root --datadir="$DATA" --port=$PORT --bind-address=127.0.0.1 --skip-name-resolve \
  --socket="$DATA/mysqld.sock" --pid-file="$DATA/mysqld.pid" --log-error="$DATA/error.log" >/dev/null 2>&1 &
for _ in $(seq 60); do
  [ -S "$DATA/mysqld.sock" ] && break
  sleep 0.5
done
if ! ping; then
  mariadb --socket="$DATA/mysqld.sock" -uroot <<SQL
CREATE USER IF NOT EXISTS 'root'@'127.0.0.1' IDENTIFIED BY '$PASSWORD';
GRANT ALL PRIVILEGES ON *.* TO 'root'@'127.0.0.1' WITH GRANT OPTION;
FLUSH PRIVILEGES;
SQL
fi
ping && echo "MariaDB on 127.0.0.1:$PORT"
