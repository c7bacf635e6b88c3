#!/bin/bash
# Builds everything, then runs the xunit tests under Mono from a fresh copy of the program, with
# the vendor stand-in and an X display started for them. Ends with "N passed, N failed".
set -e
cd "$(dirname "$0")/.."
dotnet build Courier.slnx -nologo -v q
work=$(mktemp -d)
cp -r build/. build-tests/. "$work/"
cp "$(dirname "$(find ~/.nuget/packages/xunit.runner.console -path '*tools/net48/*' -name 'xunit.console.exe' | head -1)")"/* "$work/"
# The tests run in the runner's own domain, which reads Courier's own settings as Courier does.
cp "$work/Courier.exe.config" "$work/xunit.console.exe.config"
export MONO_IOMAP=all DISPLAY=:97
Xvfb :97 -screen 0 1024x768x24 >/dev/null 2>&1 & xvfb=$!
stubs/VendorServices/start.sh "$work" "$work/vendor"
trap 'kill $xvfb $(cat "$work"/vendor/*.pid) 2>/dev/null' EXIT
set +e
(cd "$work" && timeout 1500 mono xunit.console.exe Tests.dll -noshadow -noappdomain -xml results.xml "$@")
python3 - "$work/results.xml" <<'PY'
import sys, xml.etree.ElementTree as E
a = E.parse(sys.argv[1]).getroot().find("assembly")
passed, failed = int(a.get("passed")), int(a.get("failed")) + int(a.get("errors", 0))
print(f"{passed} passed, {failed} failed")
sys.exit(1 if failed or not passed else 0)
PY
