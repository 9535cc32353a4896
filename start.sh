#!/usr/bin/env bash
# Starts the site on 127.0.0.1: the SQL Server stand-in (stubs/SqlServer), fastcgi-mono-server4
# and nginx in front of it; stops all three when it ends (Ctrl+C).
# Usage: ./start.sh [--fresh]    --fresh starts on a new database made from db/shop.sql.
# Ports: PORT (pages, default 8080), FCGI_PORT (default 9000); the database port is the one
# in src/web.config (14330).
set -euo pipefail
root=$(cd "$(dirname "$0")" && pwd)
port=${PORT:-8080}
fcgi=${FCGI_PORT:-9000}
run="$root/run"
mkdir -p "$run/tmp"
if [ "${1:-}" = "--fresh" ]; then rm -f "$run/shop.db"; fi
mcs -nologo -warn:0 -out:"$run/TdsServer.exe" -r:Mono.Data.Sqlite.dll -r:System.Data.dll "$root/stubs/SqlServer/TdsServer.cs"
cat > "$run/nginx.conf" <<EOF
worker_processes 1;
pid $run/nginx.pid;
error_log $run/nginx-error.log;
events { worker_connections 64; }
http {
    access_log off;
    client_max_body_size 10m;
    client_body_buffer_size 10m;
    client_body_temp_path $run/tmp/body;
    fastcgi_temp_path $run/tmp/fastcgi;
    proxy_temp_path $run/tmp/proxy;
    uwsgi_temp_path $run/tmp/uwsgi;
    scgi_temp_path $run/tmp/scgi;
    server {
        listen 127.0.0.1:$port;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME $root/src\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_pass 127.0.0.1:$fcgi;
        }
    }
}
EOF
pids=()
trap 'kill "${pids[@]}" 2>/dev/null || true; wait' EXIT
trap 'exit 0' INT TERM
mono "$run/TdsServer.exe" 14330 "$run/shop.db" "$root/db/shop.sql" & pids+=($!)
MONO_IOMAP=all fastcgi-mono-server4 /applications=/:"$root/src" /socket=tcp:127.0.0.1:$fcgi /printlog=false > "$run/fastcgi.log" 2>&1 & pids+=($!)
nginx -c "$run/nginx.conf" -g 'daemon off;' & pids+=($!)
echo "Pages: http://127.0.0.1:$port/Admin/YX_Product/add.aspx"
wait
