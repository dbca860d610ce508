#!/usr/bin/env bash
# Stand-in for IIS: serves the web root with fastcgi-mono-server4 behind nginx, on 127.0.0.1 only.
# Settings: PORT (default 8080) and ROOT (the web root, default src/). Makes the database from
# App_Data/schema.sql where it is missing. Runs until it is stopped; both servers end with it.
set -eu
here=$(cd "$(dirname "$0")" && pwd)
ROOT=$(cd "${ROOT:-$here/../src}" && pwd)
PORT=${PORT:-8080}
run=$(mktemp -d)
trap 'kill $(jobs -p) 2>/dev/null; wait; rm -rf "$run"' EXIT
trap 'exit 0' INT TERM
[ -f "$ROOT/App_Data/project.db" ] || sqlite3 "$ROOT/App_Data/project.db" < "$ROOT/App_Data/schema.sql"
sed -e "s|@PORT@|$PORT|; s|@ROOT@|$ROOT|; s|@SOCKET@|$run/fcgi.sock|" "$here/nginx.conf" > "$run/nginx.conf"
fastcgi-mono-server4 --applications=/:"$ROOT" --socket=unix:"$run/fcgi.sock" &
nginx -p "$run" -c "$run/nginx.conf" -e stderr &
echo "serving $ROOT on http://127.0.0.1:$PORT/"
wait -n
