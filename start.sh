#!/usr/bin/env bash
# Builds and starts the program on the stand-ins for the FTDI adapter and the radio tester; without a
# display it runs in Xvfb. The radio stand-in's lines go to .run/radio.log.
set -euo pipefail
cd "$(dirname "$0")"
./build.sh
mkdir -p .run
display=()
[ -n "${DISPLAY:-}" ] || display=(xvfb-run -a)
RADIO_LOG="$PWD/.run/radio.log" exec stubs/with-radio.sh "${display[@]}" mono App/bin/Debug/net48/App.exe
