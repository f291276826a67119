#!/usr/bin/env bash
# Starts the stand-in, the app under fastcgi-mono-server4 and nginx on 127.0.0.1:8080.
set -e
cd "$(dirname "$0")"
dotnet build stubs/Servicio
mono stubs/Servicio/bin/Debug/net48/Servicio.exe http://127.0.0.1:5000/api/ & servicio=$!
fastcgi-mono-server4 /applications=/:$PWD/src /socket=tcp:127.0.0.1:9000 & fastcgi=$!
trap 'kill $servicio $fastcgi' EXIT
conf=$(mktemp)
cat > $conf <<EOF
daemon off; pid $conf.pid; error_log stderr;
events {}
http { access_log off; server { listen 127.0.0.1:8080; location / {
  include /etc/nginx/fastcgi_params; fastcgi_param PATH_INFO ""; fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
  fastcgi_pass 127.0.0.1:9000; } } }
EOF
nginx -c $conf
