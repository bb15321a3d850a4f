#!/usr/bin/env bash
# Sets up what the wizard reads on this machine, on a fresh copy of the sample install in $1 (with the
# declaration editor built from examples/EditeurN4DS):
# the install path in HKEY_LOCAL_MACHINE, the recent-folders key in HKEY_CURRENT_USER (Mono keeps
# both as files) and the licence under CommonApplicationData.
set -e
here="$(cd "$(dirname "$0")/.." && pwd)"
data="$1"
rm -rf "$data"
mkdir -p "$(dirname "$data")"
cp -r "$here/stubs/Paie" "$data"
# The declaration editor that the wizard launches: the N4DS libraries' example.
mkdir -p "$data/EditeurDeclarations"
cp "$here"/examples/EditeurN4DS/bin/Debug/*.dll "$here"/examples/EditeurN4DS/bin/Debug/*.config "$here"/examples/EditeurN4DS/bin/Debug/EditeurN4DS.exe "$data/EditeurDeclarations/"
value() { printf '<value name="%s"\ntype="string">%s</value>\n' "$1" "$2"; }
hklm=/etc/mono/registry/LocalMachine/software/wow6432node/privivan/applications/533e0d04-bf7b-489d-9a6f-11bc88227e1f/24.3
mkdir -p "$hklm"
{ echo "<values>"; value Path "$data/WinPaye.exe"; echo "</values>"; } > "$hklm/values.xml"
mru="$HOME/.mono/registry/CurrentUser/software/privivan/foldersmru/paye"
rm -rf "$mru"
mkdir -p "$mru/dossier1"
{ echo "<values>"; value Path "$data/Autres dossiers/Pharmacie Durand/Pharmacie Durand.epa"; value Name "Pharmacie Durand"; echo "</values>"; } > "$mru/dossier1/values.xml"
mkdir -p /usr/share/PRIVIVAN/Paie
cp "$data/Licence.xml" /usr/share/PRIVIVAN/Paie/Licence.xml
