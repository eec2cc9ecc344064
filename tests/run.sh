#!/usr/bin/env bash
# Builds everything and runs all tests under mono and Xvfb; ends with "N passed, N failed".
set -u
cd "$(dirname "$0")/.."
mkdir -p stubs/bin
gcc -shared -fPIC -O2 -o stubs/bin/ptyshim.so stubs/ptyshim/ptyshim.c -ldl || { echo "0 passed, 1 failed"; exit 1; }
dotnet build tests/XTerminal.Tests.csproj -c Release -nologo -v q || { echo "0 passed, 1 failed"; exit 1; }
OUT=tests/bin/Release/net48
# The runner sits beside the tests so that Application.StartupPath is the folder holding the
# program's Profile, ServicePack and FM files.
cp ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.* "$OUT"/
RUNNER=$OUT/xunit.console.exe
export MONO_IOMAP=all
export LD_PRELOAD=$PWD/stubs/bin/ptyshim.so
# One test at a time: libgdiplus/fontconfig crash when forms are made on several threads at once.
rm -f tests/bin/results.xml
xvfb-run -a mono "$RUNNER" "$OUT/XTerminal.Tests.dll" -xml tests/bin/results.xml -noshadow -parallel none "$@"
rc=$?
if [ -f tests/bin/results.xml ]; then
  python3 - tests/bin/results.xml <<'PY'
import sys, xml.etree.ElementTree as ET
r = ET.parse(sys.argv[1]).getroot()
p = sum(int(a.get('passed', 0)) for a in r.iter('assembly'))
f = sum(int(a.get('failed', 0)) + int(a.get('errors', 0)) for a in r.iter('assembly'))
print("%d passed, %d failed" % (p, f))
PY
else
  echo "0 passed, 1 failed"
fi
exit $rc
