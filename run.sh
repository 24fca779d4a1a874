#!/usr/bin/env bash
# Start command: builds the program and the preload library, starts the stand-in for the tester
# board and the marker (stubs/devices.py, options passed on, e.g. --leak 200), then the program
# from its folder. The stand-in stops when the program exits.
set -e
cd "$(dirname "$0")"
dotnet build src/PLT.csproj -nologo -v q
out="$PWD/src/bin/Debug/net48"
gcc -shared -fPIC -o "$out/ptyioctl.so" stubs/ptyioctl.c -ldl
python3 stubs/devices.py "$@" <&0 &
devices=$!
trap 'kill $devices 2>/dev/null' EXIT
sleep 1
export PATH="$PWD/stubs/bin:$PATH"
cd "$out"
mkdir -p b:
MONO_IOMAP=all LD_PRELOAD="$out/ptyioctl.so" mono "Pnumatic Leak Tester.exe"
