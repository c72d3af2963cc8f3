#!/usr/bin/env bash
# Starts the site (fastcgi-mono-server4 behind nginx) and the admin bot stand-in, on loopback.
set -e
cd "$(dirname "$0")"
export CDN_ENDPOINT=${CDN_ENDPOINT:-127.0.0.1:8080} BOT_ENDPOINT=${BOT_ENDPOINT:-127.0.0.1:8081}
run=$(mktemp -d)
sed "s|@RUN@|$run|g; s|@LISTEN@|$CDN_ENDPOINT|; s|@ROOT@|$PWD/src/Web|" nginx.conf > "$run/nginx.conf"
python3 -u stubs/bot.py &
fastcgi-mono-server4 /applications=/:"$PWD/src/Web" /socket=unix:"$run/mono.sock" &
nginx -p "$run" -c "$run/nginx.conf" -g 'daemon off;' &
wait
