# The example machine's environment, sourced by start.sh and test.sh: a fresh run folder
# ($RALBETIA_RUN, emptied first; when unset, a new one for each start, so that a second start
# leaves the running program's folder alone) holding a copy of the registry store, the event log
# store, TEMP and the LSA rights file, and the settings the stand-ins read. The current user's
# hive (proxy settings) is added to Mono's ~/.mono/registry without replacing values already there.
MACHINE=$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)
RUN=${RALBETIA_RUN:-$(mktemp -d "${TMPDIR:-/tmp}/ralbetia-run.XXXXXX")}
rm -rf "$RUN"
mkdir -p "$RUN/temp" "$RUN/eventlog" ~/.mono/registry/CurrentUser ~/Desktop
mkdir -p "$RUN/registry" && cp -r "$MACHINE/registry/LocalMachine" "$RUN/registry/"
cp -rn "$MACHINE/registry/CurrentUser/." ~/.mono/registry/CurrentUser/
touch -d '10 days ago' "$MACHINE/drive/c:/program files (x86)/jallavik/cms400/jallavikwindowsservice/log/ews-old.log"
export RALBETIA_RUN="$RUN" MONO_IOMAP=all MONO_REGISTRY_PATH="$RUN/registry" MONO_EVENTLOG_TYPE="local:$RUN/eventlog" \
    TEMP="$RUN/temp" windir='C:\Windows' PATH="$(dirname "$MACHINE")/cmd:$PATH" \
    RALBETIA_ACCOUNTS="$MACHINE/accounts" RALBETIA_LSA_RIGHTS="$RUN/lsa-rights"
