#!/bin/bash
# Starts RalbeTia under Mono against the example machine in stubs/machine (see README): the SQL
# Server and Solr Query Service stand-ins on 127.0.0.1, stopped again when the program closes.
ROOT=$(cd "$(dirname "$0")" && pwd)
EXE="$ROOT/src/bin/Debug/net48/RalbeTia.exe"
[ -f "$EXE" ] || dotnet build "$ROOT/src/RalbeTia.csproj" -v q || exit 1
# Mono lists other mono processes under its runtime's file name, so the program runs under a copy
# of the runtime named after it, for its check that it is not already running.
RUNTIME="$(dirname "$EXE")/RalbeTia"
[ -x "$RUNTIME" ] || cp "$(readlink -f "$(command -v mono)")" "$RUNTIME" || exit 1
source "$ROOT/stubs/machine/env.sh"
python3 "$ROOT/stubs/sqlserver/sqlservr.py" & SQL=$!
python3 "$ROOT/stubs/solr/JallavikSolrAdminService.py" & SOLR=$!
trap 'kill $SQL $SOLR 2>/dev/null' EXIT
cd "$ROOT/stubs/machine/drive"
export LD_PRELOAD="$(dirname "$EXE")/libwinpath.so"
if [ -n "$DISPLAY" ]; then
    "$RUNTIME" "$EXE"
else
    xvfb-run -a -s "-screen 0 1024x768x24" bash -c 'openbox & "$0" "$1"' "$RUNTIME" "$EXE"
fi
