#!/usr/bin/env bash
# Serves the assembled site: fastcgi-mono-server4 on a loopback TCP port behind nginx, both on
# 127.0.0.1, with their own config and temp paths. Runs until stopped.
# usage: serve.sh SITE_DIR HTTP_PORT [FASTCGI_PORT]
set -eu
site=$(cd "$1" && pwd)
port=$2
fport=${3:-$((port + 1000))}
tmp=$(mktemp -d /tmp/backend-serve.XXXXXX)
# nginx workers run as nobody: they must reach the temp paths (uploads larger than the body buffer go there)
chmod 755 "$tmp"
mkdir -p "$tmp/logs"
cat > "$tmp/nginx.conf" <<CONF
daemon off;
pid $tmp/nginx.pid;
error_log $tmp/logs/error.log;
events { worker_connections 64; }
http {
    access_log off;
    client_body_temp_path $tmp/body;
    fastcgi_temp_path $tmp/fastcgi;
    proxy_temp_path $tmp/proxy;
    uwsgi_temp_path $tmp/uwsgi;
    scgi_temp_path $tmp/scgi;
    client_max_body_size 10m;
    server {
        listen 127.0.0.1:$port;
        root $site;
        index Default.aspx;
        # as ASP.NET's host does: the database and the assemblies are never served
        location ~* ^/(App_Data|bin)/ { return 404; }
        location / {
            fastcgi_pass 127.0.0.1:$fport;
            include /etc/nginx/fastcgi_params;
            fastcgi_index Default.aspx;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
        }
    }
}
CONF
export MONO_IOMAP=all
fastcgi-mono-server4 --applications=/:"$site" --socket=tcp:127.0.0.1:$fport --printlog --loglevels=Error > "$tmp/logs/fastcgi.log" 2>&1 &
fcgi=$!
nginx -c "$tmp/nginx.conf" -p "$tmp" &
ngx=$!
trap 'kill $fcgi $ngx 2>/dev/null; wait; rm -rf "$tmp"' EXIT
trap 'exit 0' INT TERM
echo "Serving $site at http://127.0.0.1:$port/"
wait $ngx
