#!/usr/bin/env bash
# Inicia o servidor da hora (substituto do time.php) e o jogo, que chega a ele pela configuracao
# http_proxy. Os comandos do jogo vem da entrada padrao, um por linha.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Jogo.slnx -nologo -v q >&2
porta=${HORA_PORTA:-8089}
dotnet stubs/ServidorHora/bin/Debug/net10.0/ServidorHora.dll "$porta" >/dev/null &
servidor=$!
trap 'kill $servidor 2>/dev/null' EXIT
for _ in $(seq 50); do (exec 3<>/dev/tcp/127.0.0.1/"$porta") 2>/dev/null && break; sleep 0.1; done
http_proxy=http://127.0.0.1:$porta dotnet Jogo/bin/Debug/net10.0/Jogo.dll
