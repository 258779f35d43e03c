#!/usr/bin/env bash
# Starts one app head on the device stand-in, with the backend stand-in (stubs/ServiceHost) beside it.
# usage: bash stubs/start.sh <BribeVio|ElvoRa> [script-file] [device options: --fresh --data DIR --log --locale L]
set -euo pipefail
root="$(cd "$(dirname "$0")/.." && pwd)"
out="$root/run/build"
dotnet build "$root/stubs/Device/Device.csproj" -o "$out/device" -v q -nologo >/dev/null
dotnet build "$root/stubs/ServiceHost/ServiceHost.csproj" -o "$out/server" -v q -nologo >/dev/null
export GARVIDOR_PORT="${GARVIDOR_PORT:-5080}"
export GARVIDOR_SERVER_DATA="${GARVIDOR_SERVER_DATA:-$root/run/server-data}"
export GARVIDOR_API_URL="http://127.0.0.1:$GARVIDOR_PORT/"
export GARVIDOR_FILES_URL="http://127.0.0.1:$GARVIDOR_PORT/files/"
export TZ="${TZ:-Asia/Tokyo}"
mkdir -p "$GARVIDOR_SERVER_DATA"
dotnet "$out/server/ServiceHost.dll" >"$root/run/server.log" 2>&1 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
for _ in $(seq 50); do curl -sf "http://127.0.0.1:$GARVIDOR_PORT/admin/state" >/dev/null 2>&1 && break; sleep 0.2; done
cd "$root/run"
dotnet "$out/device/Device.dll" "$@"
