#!/usr/bin/env bash
# Builds every project of the solution and runs every test under Mono and Xvfb.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build N4DS.slnx -nologo -v q
PATH="$PWD/stubs/bin:$PATH" xvfb-run -a dotnet test N4DS.slnx --no-build -nologo -m:1
