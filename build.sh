#!/usr/bin/env bash
# Builds every project and the pty shim of the stand-ins.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build RadioTool.sln -nologo -v q
mkdir -p stubs/bin
gcc -shared -fPIC -o stubs/bin/ptyshim.so stubs/ptyshim.c -ldl
