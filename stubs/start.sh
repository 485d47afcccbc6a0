#!/usr/bin/env bash
# Starts the program with its stand-ins: builds it, starts the serial stand-in of the dongle
# (stubs/dongle), runs the program on Mono with the pty helper preloaded and the simulated devices
# of stubs/devices.xml, and ends the serial stand-in when the program closes. Runs under xvfb-run
# where there is no display.
set -e
cd "$(dirname "$0")/.."
dotnet build src/FentaNo.csproj -nologo -v q
gcc -shared -fPIC -o stubs/dongle/ptyserial.so stubs/dongle/ptyserial.c -ldl
python3 stubs/dongle/serial_dongle.py /dev/ttyUSB0 &
trap 'kill $!' EXIT
sleep 1
run=(env LD_PRELOAD="$PWD/stubs/dongle/ptyserial.so" ALSA_CONFIG_PATH="$PWD/stubs/asound.conf" CYSMART_DEVICES="$PWD/stubs/devices.xml" MONO_IOMAP=all
     mono src/bin/Debug/net48/FentaNo.exe)
if [ -n "$DISPLAY" ]; then "${run[@]}"; else xvfb-run -a "${run[@]}"; fi
