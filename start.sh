#!/usr/bin/env bash
# Builds the app and serves it: nginx on 127.0.0.1:8080 hands every request to fastcgi-mono-server4.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build src/twitter
fastcgi-mono-server4 /applications=/:"$PWD/src/twitter" /socket=tcp:127.0.0.1:9000 &
echo "twitter listens on http://127.0.0.1:8080/"
nginx -p "$PWD/" -c nginx.conf -g 'daemon off;'
