#!/bin/bash
# Builds every project of LabCalc.sln into deploy/ and runs the test programs under Mono.
# Prints the runners' summaries, then one line "N passed, N failed"; exits non-zero when a test fails.
set -o pipefail
cd "$(dirname "$0")"
. ./env.sh
dotnet build LabCalc.sln -nologo -v q -clp:ErrorsOnly || exit 1
passed=0; failed=0; rc=0
# WinForms needs an X display even for forms that are never shown.
xvfb=""; [ -z "$DISPLAY" ] && xvfb="xvfb-run -a"
# Tests that need what this machine cannot have are filtered out by name (tests/excluded-tests.txt, README "Tests").
filter=$(sed -e 's/#.*//' -e 's/[[:space:]]//g' -e '/^$/d' -e 's/^/FullyQualifiedName!=/' tests/excluded-tests.txt | paste -sd'&')
for exe in deploy/Tests/*/*.Tests.exe; do
  [ -f "$exe" ] || continue
  echo "== $exe"
  # The added tests run without arguments: the LaunchPad's form reads the process's arguments as .launch files.
  args=(--filter "$filter"); case "$exe" in */LabCalc.Tests.exe) args=() ;; esac
  out=$(cd "$(dirname "$exe")" && timeout -s KILL 1800 $xvfb mono "$(basename "$exe")" "${args[@]}" 2>&1); r=$?
  echo "$out" | grep -A3 "^failed " | head -60
  echo "$out" | tail -8
  [ $r -ne 0 ] && rc=1
  p=$(echo "$out" | sed -n 's/^ *succeeded: *\([0-9]*\).*/\1/p' | tail -1); f=$(echo "$out" | sed -n 's/^ *failed: *\([0-9]*\).*/\1/p' | tail -1)
  passed=$((passed + ${p:-0})); failed=$((failed + ${f:-0}))
  [ -z "$p" ] && rc=1
done
echo "$passed passed, $failed failed"
exit $rc
