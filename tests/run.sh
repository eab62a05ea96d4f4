#!/usr/bin/env bash
# Builds the solution and runs every test under Mono and Xvfb; the last line is "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")/.."
dotnet build ChartControls.sln -nologo -v q || exit 1
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
export MONO_IOMAP=all
xvfb-run -a mono "$runner" tests/ChartControls.Tests/bin/Debug/net48/ChartControls.Tests.dll -noshadow | tee /tmp/chartcontrols-tests.log
status=${PIPESTATUS[0]}
summary=$(grep -o 'Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*, Skipped: [0-9]*' /tmp/chartcontrols-tests.log | tail -n 1 | tr -dc '0-9 ')
read -r total errors failed skipped <<< "${summary:-0 1 0 0}"
echo "$((total - errors - failed - skipped)) passed, $((errors + failed)) failed"
exit $status
