#!/usr/bin/env bash
# Builds everything and runs all tests under mono in a virtual X display.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build ElteTro.sln -v q -nologo
export MONO_IOMAP=all
# HKLM (Mono keeps it in files) starts empty in a folder of its own.
export MONO_REGISTRY_PATH="$(mktemp -d)"
xvfb-run -a mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/bin/ElteTro.Tests.dll -parallel none -xml tests/bin/results.xml || status=$?
# The plain closing line: N passed, N failed.
python3 -c 'import sys, xml.etree.ElementTree as t; a = t.parse(sys.argv[1]).find("assembly"); print(a.get("passed"), "passed,", a.get("failed"), "failed")' tests/bin/results.xml
exit ${status:-0}
