#!/usr/bin/env bash
# Builds everything and runs all tests under Mono in Xvfb, with the radio stand-in on a pty.
set -euo pipefail
cd "$(dirname "$0")"
./build.sh
runner="$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
export RADIO_LOG="$(mktemp)"
status=0
stubs/with-radio.sh xvfb-run -a mono "$runner" tests/bin/Debug/net48/Tests.dll -noshadow -parallel none -xml tests/bin/results.xml || status=$?
python3 - tests/bin/results.xml <<'PY'
import sys, xml.etree.ElementTree as ET
a = ET.parse(sys.argv[1]).getroot().find('assembly')
print(f"tests: {a.get('passed')} passed, {int(a.get('failed')) + int(a.get('errors'))} failed, {a.get('skipped')} skipped")
PY
exit $status
