#!/usr/bin/env bash
# Serves src/ on http://127.0.0.1:$PORT/ (default 8080): fastcgi-mono-server4 on PORT+1 behind nginx.
# Ctrl-C, or a kill of this script's process id, stops both.
set -e
root=$(cd "$(dirname "$0")" && pwd)
PORT=${PORT:-8080}
fcgi=$((PORT + 1))
# What Windows would give the server overview page: the registry (a stand-in folder) and two variables.
export MONO_REGISTRY_PATH="${MONO_REGISTRY_PATH:-$root/stubs/registry}" NUMBER_OF_PROCESSORS=$(nproc) PROCESSOR_IDENTIFIER=$(uname -m)
conf=$(mktemp -d)
# ASP.NET compiles into $TMPDIR: each instance its own, so a second one (the tests) leaves this one whole.
export TMPDIR="$conf"
cat > "$conf/nginx.conf" <<EOF
daemon off;
pid $conf/nginx.pid;
error_log $conf/error.log;
events {}
http {
  access_log off;
  server {
    listen 127.0.0.1:$PORT;
    location / {
      include /etc/nginx/fastcgi.conf;
      fastcgi_param PATH_INFO "";
      fastcgi_pass 127.0.0.1:$fcgi;
    }
  }
}
EOF
trap 'kill $pids 2>/dev/null; rm -rf "$conf"' EXIT
trap 'exit 0' INT TERM
fastcgi-mono-server4 /applications=/:"$root/src" /socket=tcp:127.0.0.1:$fcgi & pids=$!
nginx -e "$conf/error.log" -c "$conf/nginx.conf" & pids="$pids $!"
echo "Serving $root/src on http://127.0.0.1:$PORT/"
wait
