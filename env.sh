# Environment that the deployed programs and the tests need under Mono (sourced by test.sh and run.sh).
LABCALC_ROOT="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
export PATH="$LABCALC_ROOT/stubs/vbnc:$LABCALC_ROOT/stubs/notepad:$PATH"
