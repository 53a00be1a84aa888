#!/bin/sh
# Runs the built Program.exe as a user does, from an empty registry (a fresh HOME) under LC_ALL=C.
# Needs a display: xvfb-run -a tests/run.sh. A run whose window stays open is ended by timeout (124).
exe=$(cd "$(dirname "$0")/.." && pwd)/bin/Release/net48/Program.exe
export LC_ALL=C HOME=$(mktemp -d)
values=$HOME/.mono/registry/CurrentUser/software/winestr/values.xml
passed=0 failed=0

run() { timeout 10 mono "$exe" >/dev/null 2>&1; echo "exit $? Set22 $(value Set22)"; }
value() { sed -n "/name=\"$1\"/{n;s/.*>\(.*\)<.*/\1/p}" "$values"; }
backdate() { sed -i "/name=\"Set11\"/{n;s|>.*<|>$(date -d "$1 days ago" '+%m/%d/%Y %H:%M:%S')<|}" "$values"; }
check() {
    if [ "$2" = "$3" ]; then passed=$((passed + 1)); echo "ok: $1"
    else failed=$((failed + 1)); echo "FAIL: $1: got '$2', want '$3'"; fi
}

check "first run opens the window, Set22 is 1" "$(run)" "exit 124 Set22 1"
age=$(( $(date +%s) - $(date -d "$(value Set11)" +%s) ))
check "first run sets Set11 to now" "$([ "$age" -ge 0 ] && [ "$age" -lt 60 ] && echo now)" "now"
check "later run opens the window, Set22 rises" "$(run)" "exit 124 Set22 2"
backdate 29
check "29 days back still opens, Set22 rises" "$(run)" "exit 124 Set22 3"
backdate 31
check "31 days back is expired, Set22 stays" "$(run)" "exit 124 Set22 3"

rm -rf "$HOME"
echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ]
