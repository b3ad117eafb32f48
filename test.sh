#!/usr/bin/env bash
# Builds the solution and runs the tests under Mono; the xunit results go to TestResults/.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Enterprise.sln -nologo -v q -clp:ErrorsOnly
# the site the screen tests call (SITE_TESTE points them at another one already running)
if [ -z "${SITE_TESTE:-}" ]; then
  bash start.sh
  # its first request starts it; the areas' application containers then load their caches through it
  curl -s -o /dev/null --max-time 300 http://127.0.0.1:8080/
  sleep 45
fi
mkdir -p TestResults
runner=$(ls -d "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
MONO_IOMAP=all mono "$runner" tests/bin/Debug/Enterprise.Tests.dll -noshadow -xml TestResults/xunit.xml
