#!/usr/bin/env bash
# Test command: builds the program, its tests and the preload library, then runs the tests under a
# virtual display with xunit's console runner, from the tests' folder (the program's StartupPath).
set -e
cd "$(dirname "$0")"
dotnet build tests/PLT.Tests.csproj -nologo -v q
out="$PWD/tests/bin/Debug/net48"
gcc -shared -fPIC -o "$out/ptyioctl.so" stubs/ptyioctl.c -ldl
cd "$out"
set +e
MONO_IOMAP=all xvfb-run -a env LD_PRELOAD="$out/ptyioctl.so" mono xunit.console.exe PLT.Tests.dll -noshadow -parallel none 2>&1 | grep -v "^ALSA lib" | tee "$out/test-output.txt"
status=${PIPESTATUS[0]}
summary=$(grep -o "Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*" "$out/test-output.txt" | tail -1)
total=$(echo "$summary" | sed 's/Total: \([0-9]*\).*/\1/'); failed=$(echo "$summary" | sed 's/.*Failed: \([0-9]*\)/\1/')
[ -n "$summary" ] && echo "$((total - failed)) passed, $failed failed"
exit $status
