#!/bin/bash
# Starts the site: ./start.sh [port] [webroot]  (defaults 8080 and web/ beside this file).
# fastcgi-mono-server4 runs the pages; nginx serves them on 127.0.0.1:port in the foreground.
here=$(cd "$(dirname "$0")" && pwd)
port=${1:-8080}
root=$(cd "${2:-$here/web}" && pwd) || exit 1
[ -f "$root/vote.mdb" ] || sqlite3 "$root/vote.mdb" < "$root/vote.sql" > /dev/null || exit 1
fcgi=$((port + 1))
while (exec 3<>/dev/tcp/127.0.0.1/$fcgi) 2>/dev/null; do fcgi=$((fcgi + 1)); done
run=$(mktemp -d)
sed -e "s|@USER@|$(id -un)|; s|@RUN@|$run|g; s|@PORT@|$port|; s|@ROOT@|$root|; s|@FCGI@|$fcgi|" "$here/nginx.conf" > "$run/nginx.conf"
fastcgi-mono-server4 /applications=/:"$root" /socket=tcp:127.0.0.1:$fcgi > "$run/fastcgi.log" 2>&1 &
fpid=$!
trap 'kill $fpid 2>/dev/null; rm -rf "$run"' EXIT
echo "Sellerex vote system on http://127.0.0.1:$port/"
nginx -p "$run" -e "$run/error.log" -c "$run/nginx.conf" -g 'daemon off;'
