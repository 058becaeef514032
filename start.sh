#!/usr/bin/env bash
# Starts the web app: mono-fastcgi-server4 serves 001_CMSWeb/src/CMSWeb (built with build.sh)
# behind nginx, both on 127.0.0.1. PORT (default 8080) is the web port, FCGI_PORT (default 9000)
# the FastCGI port. Databases missing from App_Data are made from the shipped schemas.
# Runs in the foreground until stopped (Ctrl-C / SIGTERM stops both servers).
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
web="$here/001_CMSWeb/src/CMSWeb"
PORT=${PORT:-8080}
FCGI_PORT=${FCGI_PORT:-9000}
run=${RUN_DIR:-$here/.run/$PORT}
mkdir -p "$run/tmp" "$web/App_Data/storage/temp" "$web/App_Data/mail"
for schema in "$web"/App_Data/*.sql; do
  db="${schema%.sql}.db"
  [ -f "$db" ] || sqlite3 "$db" < "$schema"
done
cat > "$run/nginx.conf" <<CONF
worker_processes 1;
pid $run/nginx.pid;
error_log $run/nginx-error.log;
events { worker_connections 64; }
http {
  access_log off;
  client_body_temp_path $run/tmp/body;
  fastcgi_temp_path $run/tmp/fastcgi;
  proxy_temp_path $run/tmp/proxy;
  uwsgi_temp_path $run/tmp/uwsgi;
  scgi_temp_path $run/tmp/scgi;
  client_max_body_size 20m;
  server {
    listen 127.0.0.1:$PORT;
    root $web;
    location / {
      fastcgi_pass 127.0.0.1:$FCGI_PORT;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
}
CONF
export MONO_IOMAP=all
# Relative paths in Web.config (StorageTempRoot, ...) are taken from the web root.
(cd "$web" && exec fastcgi-mono-server4 /applications=/:"$web" /socket=tcp:127.0.0.1:$FCGI_PORT \
  /loglevels=Standard > "$run/fastcgi.log" 2>&1) &
fcgi=$!
nginx -c "$run/nginx.conf" -g 'daemon off;' &
ngx=$!
trap 'kill $ngx $fcgi 2>/dev/null; wait' INT TERM EXIT
echo "listening on http://127.0.0.1:$PORT/"
wait -n $fcgi $ngx
