#!/usr/bin/env bash
# Builds the app and starts it on the Android phone stand-in, with the company web service
# stand-in on 127.0.0.1 for it to talk to. The phone reads commands from standard input.
set -e
cd "$(dirname "$0")"
dotnet build BrariTor.sln -v q -nologo >&2
port="${WS_PORT:-8089}"
mono stubs/WebServiceFEApp/bin/Debug/net48/WebServiceFEApp.exe --port "$port" --data "${WS_DATA:-ws-data}" >/dev/null &
trap 'kill $!' EXIT
sleep 1
BRARITOR_WS_URL="http://127.0.0.1:$port/WebServiceFEApp/Service.asmx" \
  mono 002_BrariTorDroid/src/bin/Debug/net48/linux-*/BrariTor.Droid.exe --data "${DEVICE_DATA:-device-data}"
