#!/usr/bin/env bash
# Runs a command with the stand-ins for the FTDI adapter and the radio tester: a pty pair from socat,
# the radio stand-in (stubs/Radio) on one end, and FTDI_DEVICES naming the other end as the one
# adapter that the FTD2XX_NET stand-in lists. LD_PRELOAD loads the pty shim so that Mono's SerialPort
# opens the pty, and PATH finds the on-screen keyboard stand-in. Everything it started ends with the
# command. The radio's lines go to $RADIO_LOG (default: standard error).
# Usage: stubs/with-radio.sh COMMAND [ARGS...]   (after ./test.sh or the start script has built it)
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
run="$(mktemp -d)"
socat pty,raw,echo=0,link="$run/app" pty,raw,echo=0,link="$run/radio" 2>"$run/socat.log" &
socat_pid=$!
trap 'kill $socat_pid ${radio_pid:-} 2>/dev/null || true; rm -rf "$run"' EXIT
for _ in $(seq 50); do [ -e "$run/app" ] && [ -e "$run/radio" ] && break; sleep 0.1; done
mono "$here/Radio/bin/Debug/net48/Radio.exe" "$run/radio" >>"${RADIO_LOG:-/dev/stderr}" 2>&1 &
radio_pid=$!
# The description is what FtdiSerialPort's AUTO_CONNECT looks for: StringDecoder.GetString552().
export FTDI_DEVICES="FT000001,GetString552 USB UART,$run/app"
export LD_PRELOAD="$here/bin/ptyshim.so"
export PATH="$here/osk:$PATH"
"$@"
