#!/usr/bin/env bash
# Starts the game's server stand-in and the player together; the player reads commands from standard input.
# Options before "--" go to the player, those after it to the server stand-in.
set -euo pipefail
cd "$(dirname "$0")"
options=() serveroptions=()
while [ $# -gt 0 ]; do
	if [ "$1" = -- ]; then shift; serveroptions=("$@"); break; fi
	options+=("$1"); shift
done
dotnet build stubs/GameServer/GameServer.csproj -v q -nologo >/dev/null
dotnet build stubs/Player/Player.csproj -v q -nologo >/dev/null
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll "${serveroptions[@]}" >/tmp/game-server.log 2>&1 &
server=$!
trap 'kill $server' EXIT
sleep 1
dotnet stubs/Player/bin/Debug/net10.0/Player.dll "${options[@]}"
