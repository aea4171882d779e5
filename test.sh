#!/bin/bash
# Builds every part, starts the web host when it isn't running, and runs all the tests under Mono
# inside a virtual display.
set -e
cd "$(dirname "$0")"
dotnet build Enterprise.sln
bash host.sh
RUNNER="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
xvfb-run -a mono "$RUNNER" tests/bin/Debug/net48/Tests.dll
