#!/usr/bin/env bash
# Builds the whole solution (Debug, net48) and, with "test", runs every test assembly under mono.
#   ./build.sh          build everything
#   ./build.sh test     build, then run all tests (xunit console runner under mono and xvfb-run)
#   ./build.sh run      build, start the web-service stand-in on 127.0.0.1:8731, point the program at it
#                       and start the desktop program (under xvfb-run where there is no display)
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
if [ "${1:-}" = "run" ]; then
  for p in CalroNor/CalroNor.csproj stubs/SecureWebService/SecureWebService.csproj; do dotnet build "$p" -c Debug -nologo -v:q; done
  bin=CalroNor/bin/Debug/net48
  mono stubs/SecureWebService/bin/Debug/net48/SecureWebService.exe 8731 "${SERVICE_DATA:-$HOME/.calronor-service}" &
  service=$!
  trap 'kill $service' EXIT
  sed -i -E 's#<value>[^<]*SecureWebService.asmx</value>#<value>http://127.0.0.1:8731/SecureWebService.asmx</value>#' "$bin/CalroNor.exe.config"
  if [ -n "${DISPLAY:-}" ]; then mono "$bin/CalroNor.exe"; else xvfb-run -a mono "$bin/CalroNor.exe"; fi
  exit
fi
dotnet build CalroNor.sln -c Debug -nologo -v:q
[ "${1:-}" = "test" ] || exit 0
runner="$(ls -d "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)"
# Each test assembly runs in a process of its own, in no test domain of its own: mono can hang unloading one.
status=0
for proj in tests/*/*.csproj; do
  name="$(basename "$proj" .csproj)"
  xvfb-run -a mono "$runner" "$(dirname "$proj")/bin/Debug/net48/$name.dll" -parallel none -noshadow -appdomains denied || status=1
done
exit $status
