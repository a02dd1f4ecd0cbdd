#!/usr/bin/env bash
# Stand-in for the SQL Server database: starts a fresh MariaDB on 127.0.0.1 (port SSO_DB_PORT,
# default 3307) in MSSQL mode, with its own data folder and socket under a temporary folder, then
# loads SCOPE_IDENTITY() and db/schema.sql into database sso, and sms-schema.sql into database sms.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
port=${SSO_DB_PORT:-3307}
dir=${TMPDIR:-/tmp}/sso-db-$port
sock=$dir/mysqld.sock

if [ -f "$dir/mysqld.pid" ]; then
  pid=$(cat "$dir/mysqld.pid")
  kill "$pid" 2>/dev/null || true
  for _ in $(seq 100); do kill -0 "$pid" 2>/dev/null || break; sleep 0.2; done
fi
rm -rf "$dir"
mkdir -p "$dir/data"
mariadb-install-db --no-defaults --user=root --datadir="$dir/data" --lower-case-table-names=1 --auth-root-authentication-method=normal >"$dir/install.log" 2>&1
mariadbd --no-defaults --user=root --datadir="$dir/data" --socket="$sock" --pid-file="$dir/mysqld.pid" \
  --bind-address=127.0.0.1 --port="$port" --sql-mode=MSSQL --lower-case-table-names=1 --character-set-server=utf8mb4 \
  --log-error="$dir/error.log" >/dev/null 2>&1 &
for _ in $(seq 100); do
  mariadb-admin --no-defaults --socket="$sock" -uroot ping >/dev/null 2>&1 && break
  sleep 0.2
done

sql() { mariadb --no-defaults --socket="$sock" -uroot --default-character-set=utf8mb4 "$@"; }
sql -e "CREATE DATABASE sso CHARACTER SET utf8mb4; CREATE DATABASE sms CHARACTER SET utf8mb4;"
sql sso -e "CREATE FUNCTION SCOPE_IDENTITY() RETURNS BIGINT NOT DETERMINISTIC NO SQL RETURN LAST_INSERT_ID();"
sql sso < "$here/../db/schema.sql"
sql sms < "$here/sms-schema.sql"
echo "database stand-in ready on 127.0.0.1:$port"
