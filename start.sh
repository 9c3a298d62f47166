#!/usr/bin/env bash
# Builds, then starts the SQL Server stand-in, fastcgi-mono-server4 for src/ and nginx on
# 127.0.0.1:8080. Ctrl-C stops all three.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build -v q src
dotnet build -v q stubs/SqlServer
mkdir -p run
trap 'kill $(jobs -p) 2>/dev/null' EXIT
dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll --port 1433 --db run/hospital.db --schema db/schema.sql &
fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000 &
nginx -p "$PWD/run" -c "$PWD/conf/nginx.conf" -e stderr &
echo "The form: http://127.0.0.1:8080/Adminresistration.aspx"
wait
