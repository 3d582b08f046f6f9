#!/usr/bin/env bash
# Builds the whole suite and runs every test under Mono, installing what a clean machine lacks first.
set -e -o pipefail
cd "$(dirname "$0")"
bash .ci/install
export MONO_IOMAP=all
log=$(mktemp)
rc=0
xvfb-run -a -s "-screen 0 1280x1024x24" dotnet test Suite.sln "$@" 2>&1 | tee "$log" || rc=$?
# One closing line for all test projects together.
awk '/^(Passed|Failed)!/ { for (i = 1; i < NF; i++) { if ($i == "Passed:") p += $(i + 1); if ($i == "Failed:") f += $(i + 1) } }
     END { printf "%d passed, %d failed\n", p, f }' "$log"
rm -f "$log"
exit $rc
