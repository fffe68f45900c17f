#!/bin/bash
# Stands in for starting the SQL Server that holds the CRM database: loads CrmSchema.sql and CrmSample.sql
# into a fresh SQLite file and runs the SQL Server stand-in (bin/SqlServer.exe) on it in the foreground.
# Usage: stubs/SqlServer/start.sh [port]   (port 1433 unless given; needs the sqlite3 command)
# The server checks no Kerberos ticket; the client (Security.exe) needs one: eval "$(stubs/SqlServer/realm.sh DIR)".
set -e
HERE=$(cd "$(dirname "$0")" && pwd)
DB=$(mktemp -d)/crm.db
cat "$HERE/CrmSchema.sql" "$HERE/CrmSample.sql" | sqlite3 "$DB"
MONO_IOMAP=all exec mono "$HERE/../../bin/SqlServer.exe" "$DB" "${1:-1433}"
