#!/usr/bin/env bash
# Builds WeeklyPollDemoWebApps and serves src/ at http://localhost:1566/ until stopped:
# fastcgi-mono-server4 behind nginx, with the SQL Server stand-in (stubs/SqlServer) on 127.0.0.1:1433.
set -e
cd "$(dirname "$0")"
root=$PWD
dotnet build src/WeeklyPollDemoWebApps.csproj
dotnet build stubs/SqlServer -o stubs/SqlServer/bin
mkdir -p /tmp/UploadedFiles
run=$(mktemp -d)
cat > "$run/nginx.conf" <<CONF
daemon off;
pid $run/nginx.pid;
error_log $run/error.log;
events {}
http {
  access_log off;
  server {
    listen 127.0.0.1:1566;
    root $root/src;
    location / {
      fastcgi_pass 127.0.0.1:9000;
      fastcgi_index Default.aspx;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
}
CONF
trap 'trap - TERM; kill 0' INT TERM EXIT
dotnet stubs/SqlServer/bin/SqlServer.dll src/App_Data &
fastcgi-mono-server4 /applications=/:"$root/src" /socket=tcp:127.0.0.1:9000 &
nginx -p "$run" -c "$run/nginx.conf" &
wait
