#!/usr/bin/env bash
# Starts the game's server stand-in and the player together; the player reads commands from standard input.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build stubs/GameServer/GameServer.csproj -v q -nologo >/dev/null
dotnet build stubs/Player/Player.csproj -v q -nologo >/dev/null
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll >/tmp/game-server.log 2>&1 &
server=$!
trap 'kill $server' EXIT
sleep 1
dotnet stubs/Player/bin/Debug/net10.0/Player.dll "$@"
