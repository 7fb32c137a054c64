#!/usr/bin/env bash
# Starts the stand-ins for the SQL Server machines: PostgreSQL, which does the real work, and
# stubs/sqlserver, which speaks SQL Server's protocol on 127.0.0.1:1433 and hands on to it.
# The host names that the code resolves point at this machine. It can be run again.
set -eu
cd "$(dirname "$0")/.."
grep -q ' sql.timeserver.example' /etc/hosts || echo '127.0.0.1 sql.timeserver.example sql.timeservice.example timedb.example' >> /etc/hosts
pg_ctlcluster 15 main start >/dev/null 2>&1 || service postgresql start >/dev/null 2>&1 || true
until pg_isready -q -h 127.0.0.1; do sleep 1; done
su postgres -c "psql -q -v ON_ERROR_STOP=1" < stubs/setup.sql
export PGPASSWORD=gartatro
gartatro="psql -qtA -v ON_ERROR_STOP=1 -h 127.0.0.1 -U gartatro -d gartatro"
$gartatro -c "SELECT to_regclass('ls_staff')" | grep -q ls_staff || $gartatro -f src/DAL_SQL/schema.sql
answers() { (exec 3<>/dev/tcp/127.0.0.1/1433) 2>/dev/null; }
if ! answers; then
  dotnet build stubs/sqlserver -o stubs/sqlserver/bin/out -nodeReuse:false -p:UseSharedCompilation=false > /tmp/sqlserver-stub.log 2>&1 || { cat /tmp/sqlserver-stub.log; exit 1; }
  setsid nohup dotnet stubs/sqlserver/bin/out/sqlserver.dll >> /tmp/sqlserver-stub.log 2>&1 < /dev/null &
  until answers; do sleep 1; done
fi
