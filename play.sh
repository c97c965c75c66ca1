#!/usr/bin/env bash
# Runs the game: builds it, starts the stand-in version server on 127.0.0.1 (http_proxy points the game's
# version URL at it), then the host with the given arguments. See README.md.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build ElemensionalRift.sln -nologo -v q -clp:ErrorsOnly
port="${VERSION_SERVER_PORT:-8723}"
dotnet stubs/VersionServer/bin/Debug/net10.0/VersionServer.dll "$port" >/dev/null &
server=$!
trap 'kill $server 2>/dev/null' EXIT
for _ in $(seq 50); do (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null && break; sleep 0.1; done
http_proxy="http://127.0.0.1:$port" dotnet host/bin/Debug/net10.0/ElemensionalRift.Host.dll "$@"
