#!/usr/bin/env bash
# Starts the built PWDCheckUtil on a machine with no display: Xvfb on display :99 (or
# :$DISPLAY_NUMBER), a window manager for the form's Activated event, a fresh copy of the
# registry seed (unless MONO_REGISTRY_PATH names a registry already) and the sample drive
# inventory from stubs/.
set -u
cd "$(dirname "$0")"
if [ -z "${MONO_REGISTRY_PATH:-}" ]; then
	export MONO_REGISTRY_PATH=$(mktemp -d)
	cp -r stubs/registry/. "$MONO_REGISTRY_PATH"
fi
echo "registry: $MONO_REGISTRY_PATH"
export WMI_INVENTORY=${WMI_INVENTORY:-$PWD/stubs/inventory.xml}
export DISPLAY=:${DISPLAY_NUMBER:-99}
Xvfb "$DISPLAY" -screen 0 1024x768x24 -nolisten tcp 2>/dev/null & xvfb=$!
sleep 1
matchbox-window-manager -use_titlebar no & wm=$!
sleep 1
mono src/bin/Debug/net48/PWDCheckUtil.exe
status=$?
kill $wm $xvfb
exit $status
