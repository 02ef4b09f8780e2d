#!/usr/bin/env bash
# Builds the program and its tests, starts the local Dovecot, and runs every test with Mono under Xvfb.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build tests/EWS2EWSMigrations.Tests -nologo -v q
export IMAP_PORT="${IMAP_PORT:-10144}" IMAP_DIR="${IMAP_DIR:-/tmp/ews2ews-imap-test}"
scripts/imap-server.sh
trap 'scripts/imap-server.sh stop' EXIT
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
log="$(mktemp)"
status=0
xvfb-run -a mono "$runner" tests/EWS2EWSMigrations.Tests/bin/Debug/net48/EWS2EWSMigrations.Tests.dll 2>&1 | tee "$log" || status=$?
# xUnit's summary as the plain closing line: "N passed, N failed".
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' "$log" |
  { read -r total errors failed skipped && echo "tests: $((total - errors - failed - skipped)) passed, $((errors + failed)) failed, $skipped skipped"; } || true
rm -f "$log"
exit "$status"
