#!/bin/sh
# Starts NiceTrack on this desktop with the stand-ins of stubs/: the GSM modem stand-in on COM3
# and the radio stand-in's tower file (both for LAC 1A2B, CI 3C4D, operator 26201). Run it
# under a display, e.g. xvfb-run -a sh stubs/start.sh
set -e
cd "$(dirname "$0")/.."
dotnet build src/NiceTrack/NiceTrack.csproj --nologo -v q
cd src/NiceTrack/bin/Debug/net48
./modem COM3 21 1A2B 3C4D 26201 &
trap 'kill $!' EXIT
MONO_IOMAP=all NICETRACK_TOWER="${NICETRACK_TOWER:-$PWD/tower.txt}" mono NiceTrack.exe
