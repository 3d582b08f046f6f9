#!/usr/bin/env bash
# Builds the whole suite and runs every test under Mono, installing what a clean machine lacks first.
set -e
cd "$(dirname "$0")"
bash .ci/install
export MONO_IOMAP=all
xvfb-run -a -s "-screen 0 1280x1024x24" dotnet test Suite.sln "$@"
