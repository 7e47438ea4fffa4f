#!/bin/sh
# Starts the app as a person would on the device: the servers' replacement (stubs/Server) in the background, then
# the player (stubs/Player) reading commands from standard input. Options go to the player (--build-config, --data).
set -e
cd "$(dirname "$0")/../.."
bash stubs/Server/setup.sh
dotnet build stubs/Player -v q -nologo >&2
dotnet build stubs/Server -v q -nologo >&2
dotnet stubs/Server/bin/Debug/net10.0/Server.dll "--upgrade" "${UPGRADE:-none}" >&2 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
for i in $(seq 50); do curl -s -o /dev/null http://127.0.0.1:8082/ && break; sleep 0.2; done
dotnet stubs/Player/bin/Debug/net10.0/Player.dll "$@"
