#!/usr/bin/env bash
# Installs the Debian packages the build, the programs and the tests need (when missing).
set -euo pipefail
cd "$(dirname "$0")"

packages="mono-complete xvfb xauth python3-pyftpdlib"
missing=""
for p in $packages; do
    dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"
done
if [ -n "$missing" ]; then
    sudo=""; [ "$(id -u)" -ne 0 ] && sudo="sudo"
    $sudo apt-get update -qq
    DEBIAN_FRONTEND=noninteractive $sudo apt-get install -y -qq $missing >/dev/null
fi
