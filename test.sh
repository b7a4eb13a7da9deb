#!/usr/bin/env bash
# Builds everything and runs all tests under Mono in Xvfb. The program's tests run in a process of
# their own, with the radio stand-in on a pty: Mono's Windows Forms posts every background worker's
# completion to the thread that first made a control, so the other tests must not make it first.
set -euo pipefail
cd "$(dirname "$0")"
./build.sh
runner="$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
tests=(mono "$runner" tests/bin/Debug/net48/Tests.dll -noshadow -parallel none)
export RADIO_LOG="${RADIO_LOG:-$(mktemp)}"
status=0
xvfb-run -a "${tests[@]}" -noclass Tests.ProgramTests -xml tests/bin/results.xml || status=$?
stubs/with-radio.sh xvfb-run -a "${tests[@]}" -class Tests.ProgramTests -xml tests/bin/program.xml || status=$?
python3 - tests/bin/results.xml tests/bin/program.xml <<'PY'
import sys, xml.etree.ElementTree as ET
runs = [ET.parse(path).getroot().find('assembly') for path in sys.argv[1:]]
count = lambda *keys: sum(int(a.get(k)) for a in runs for k in keys)
print(f"tests: {count('passed')} passed, {count('failed', 'errors')} failed, {count('skipped')} skipped")
PY
exit $status
