#!/usr/bin/env bash
# Builds the whole solution (Debug, net48) and, with "test", runs every test assembly under mono.
#   ./build.sh          build everything
#   ./build.sh test     build, then run all tests (xunit console runner under mono and xvfb-run)
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build CalroNor.sln -c Debug -nologo -v:q
[ "${1:-}" = "test" ] || exit 0
runner="$(ls -d "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)"
assemblies=()
for proj in tests/*/*.csproj; do
  name="$(basename "$proj" .csproj)"
  assemblies+=("$(dirname "$proj")/bin/Debug/net48/$name.dll")
done
xvfb-run -a mono "$runner" "${assemblies[@]}" -parallel none -noshadow
