#!/usr/bin/env bash
# Builds everything and runs all tests: starts MariaDB and makes the test user when they are not there.
set -euo pipefail
cd "$(dirname "$0")/.."
if ! mariadb-admin ping --silent >/dev/null 2>&1; then
  service mariadb start >/dev/null 2>&1 || (mysqld_safe >/dev/null 2>&1 &)
  for _ in $(seq 1 60); do mariadb-admin ping --silent >/dev/null 2>&1 && break; sleep 1; done
fi
export BELSAVO_TESTES_SERVIDOR="${BELSAVO_TESTES_SERVIDOR:-localhost}"
export BELSAVO_TESTES_USER="${BELSAVO_TESTES_USER:-belsavo}"
export BELSAVO_TESTES_PASS="${BELSAVO_TESTES_PASS:-belsavo}"
mariadb -uroot <<SQL
CREATE USER IF NOT EXISTS '${BELSAVO_TESTES_USER}'@'localhost' IDENTIFIED BY '${BELSAVO_TESTES_PASS}';
CREATE USER IF NOT EXISTS '${BELSAVO_TESTES_USER}'@'127.0.0.1' IDENTIFIED BY '${BELSAVO_TESTES_PASS}';
GRANT ALL ON \`belsavo_%\`.* TO '${BELSAVO_TESTES_USER}'@'localhost';
GRANT ALL ON \`belsavo_%\`.* TO '${BELSAVO_TESTES_USER}'@'127.0.0.1';
SQL
export MONO_IOMAP=all
xvfb-run -a dotnet test SaftManager.slnx "$@"
