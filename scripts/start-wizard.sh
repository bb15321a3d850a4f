#!/usr/bin/env bash
# Starts the FixDSN wizard on a fresh copy of the sample data (under Xvfb when there is no display).
set -e
here="$(cd "$(dirname "$0")/.." && pwd)"
data="${FIXDSN_DATA:-/tmp/fixdsn-demo}"
dotnet build "$here/FixDSN_Maladie_doublee/FixDSN_Maladie_doublee.csproj" -nologo -v q
dotnet build "$here/examples/EditeurN4DS/EditeurN4DS.csproj" -nologo -v q
bash "$here/scripts/sample-env.sh" "$data"
export PATH="$here/stubs/bin:$PATH"
exe="$here/FixDSN_Maladie_doublee/bin/Debug/FixDSN_Maladie_doublee.exe"
export LANG=fr_FR.UTF-8
if [ -n "$DISPLAY" ]; then exec mono "$exe"; else exec xvfb-run -a mono "$exe"; fi
