#!/bin/bash
# bash build.sh test  - builds HTML5PointDLL, lays out its support files, writes InstallFolder, runs all tests
# bash build.sh start - builds, then starts the example (the host's part) on a copy of examples/Demo, under Xvfb
set -euo pipefail
cd "$(dirname "$0")"
npm install --no-audit --no-fund
dotnet build tests/HTML5PointDLL.Tests/HTML5PointDLL.Tests.csproj
dotnet build examples/PowerPointHost/PowerPointHost.csproj
export MONO_IOMAP=all
case "${1:-test}" in
test)
    xunit="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
    (cd tests/HTML5PointDLL.Tests && xvfb-run -a mono "$xunit" bin/Debug/net48/HTML5PointDLL.Tests.dll)
    node --test tests/
    ;;
start)
    demo="$(mktemp -d)/Demo"
    cp -r examples/Demo "$demo"
    echo "Presentation: $demo/Demo.xml"
    if [ -n "${DISPLAY:-}" ]; then run=(); else run=(xvfb-run -a); fi
    "${run[@]}" mono examples/PowerPointHost/bin/Debug/net48/PowerPointHost.exe "$demo/Demo.xml"
    ;;
esac
