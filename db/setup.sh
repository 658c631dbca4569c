#!/usr/bin/env bash
# Starts the local PostgreSQL cluster and (re)creates the database `voucher` from db/*.sql.
# Run as root (or as a user that may `su postgres`).
set -euo pipefail
cd "$(dirname "$0")"
ver=$(ls /etc/postgresql | sort -n | tail -1)
pg_ctlcluster "$ver" main start 2>/dev/null || true
su postgres -c "psql -qc \"DO \\\$\\\$BEGIN IF NOT EXISTS (SELECT FROM pg_roles WHERE rolname = 'voucher') THEN CREATE ROLE voucher LOGIN PASSWORD 'voucher'; END IF; END\\\$\\\$\""
su postgres -c "dropdb --force --if-exists voucher && createdb -O voucher voucher"
for f in *.sql; do
    PGPASSWORD=voucher psql -h 127.0.0.1 -U voucher -d voucher -v ON_ERROR_STOP=1 -q -f "$f"
done
