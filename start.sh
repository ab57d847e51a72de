#!/usr/bin/env bash
# Starts the app with its stand-ins: the server stand-in in the background, then the device stand-in in this terminal.
set -e
cd "$(dirname "$0")"
PORT="${PORT:-5080}"
dotnet build Passenger.sln -v q -nologo
dotnet stubs/Server/bin/Debug/net10.0/Passenger.Server.dll --urls "http://127.0.0.1:$PORT" >/tmp/passenger-server.log 2>&1 &
SERVER=$!
trap 'kill $SERVER 2>/dev/null' EXIT
sleep 2
export PASSENGER_WEB_HOST="http://127.0.0.1:$PORT"
export DEVICE_PHONE="${DEVICE_PHONE:-3035550100}" DEVICE_CARRIER="${DEVICE_CARRIER:-Verizon}" DEVICE_SIM="${DEVICE_SIM:-8901000000000000001}"
export DEVICE_GPS="${DEVICE_GPS:-39.7394,-104.9836}" DEVICE_DATA="${DEVICE_DATA:-device/data}" DEVICE_SDCARD="${DEVICE_SDCARD:-device/sdcard}"
dotnet stubs/Device/bin/Debug/net10.0/Device.dll
