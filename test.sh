#!/bin/bash
# Builds everything (the app, the stand-ins in stubs/, the native libraries, the tests) and runs
# the tests under Mono inside Xvfb, against a fresh copy of the example machine in stubs/machine.
# Ends with a line "N passed, N failed"; fails when a test fails.
ROOT=$(cd "$(dirname "$0")" && pwd)
BIN="$ROOT/tests/bin/Debug/net48"
dotnet build "$ROOT/tests/RalbeTia.Tests.csproj" -nologo -v q || exit 1
cp "$ROOT"/src/bin/Debug/net48/lib*.so "$BIN/"
export RALBETIA_RUN="${TMPDIR:-/tmp}/ralbetia-test"
export HOME="$RALBETIA_RUN/home"
source "$ROOT/stubs/machine/env.sh"
cd "$ROOT/stubs/machine/drive"
xvfb-run -a -s "-screen 0 1024x768x24" bash -c 'openbox & LD_PRELOAD="$0/libwinpath.so" mono "$0/xunit.console.exe" "$0/RalbeTia.Tests.dll" -noappdomain -noshadow -parallel none -xml "$1"' "$BIN" "$RUN/results.xml"
python3 - "$RUN/results.xml" <<'PY'
import sys, xml.etree.ElementTree as ET
try:
    runs = ET.parse(sys.argv[1]).getroot().findall('assembly')
    total, failed = sum(int(a.get('total')) for a in runs), sum(int(a.get('failed')) + int(a.get('errors', 0)) for a in runs)
except (OSError, ET.ParseError):
    total, failed = 0, 1
print('%d passed, %d failed' % (total - failed, failed))
sys.exit(1 if failed or not total else 0)
PY
