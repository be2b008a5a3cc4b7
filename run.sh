#!/bin/sh
# Starts the back-end stand-in on 127.0.0.1:PORT (default 18100), then the main program on it;
# the stand-in stops when the main program ends. Run after the build (outputs under the projects'
# bin/, or under $BUILDROOT/bin when built with BUILDROOT). On a first start (no server set yet) it
# writes the settings the main program needs into Mono's registry (~/.mono/registry): the
# stand-in's URL, database DEMO_NORTH, language English, layout Normal. Further arguments go to
# TalviVel.exe (/config, /test, /deviceid=…).
cd "$(dirname "$0")"
PORT=${1:-18100}
[ $# -gt 0 ] && shift
if [ -n "$BUILDROOT" ]; then
  STANDIN=$BUILDROOT/bin/BXServiceStandIn/Debug/net48/BXServiceStandIn.exe
  MAIN=$BUILDROOT/bin/TalviVel/Debug/net48/TalviVel.exe
else
  STANDIN=stubs/BXServiceStandIn/bin/Debug/net48/BXServiceStandIn.exe
  MAIN=TalviVel/bin/Debug/net48/TalviVel.exe
fi
REGISTRY=$HOME/.mono/registry/CurrentUser
if ! grep -qs 'name="ServerUrl"' "$REGISTRY/values.xml"; then
  mkdir -p "$REGISTRY"
  cat > "$REGISTRY/values.xml" <<XML
<values>
<value name="ServerUrl" type="string">http://127.0.0.1:$PORT/</value>
<value name="Database" type="string">DEMO_NORTH</value>
<value name="Language" type="string">English</value>
<value name="WinLayout" type="string">Normal</value>
</values>
XML
fi
# Without a sound card, Mono's SoundPlayer never ends a sound and keeps a core busy for each one
# played; ALSA's null device takes the sounds at once.
if [ ! -e /dev/snd ]; then
  printf 'pcm.default { type null }\n' > "${TMPDIR:-/tmp}/alsa-null.conf"
  export ALSA_CONFIG_PATH="${TMPDIR:-/tmp}/alsa-null.conf"
fi
mono "$STANDIN" "$PORT" > "${TMPDIR:-/tmp}/BXServiceStandIn-$PORT.log" 2>&1 &
STANDIN_PID=$!
trap 'kill $STANDIN_PID' EXIT
sleep 1
MONO_IOMAP=all mono "$MAIN" "$@"
