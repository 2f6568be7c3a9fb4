#!/usr/bin/env bash
# Builds, starts the weather.gov stand-in (stubs/WeatherGovStandIn) and runs the WM6 program, or with
# "example" the gov.weather example, with http_proxy pointing at the stand-in and stubs/ first on
# PATH; the stand-in stops when the program ends. PORT chooses the stand-in's port (default 8642).
set -euo pipefail
cd "$(dirname "$0")"
port=${PORT:-8642}
dotnet build StirlingWeather.sln -v q -nologo
mono stubs/WeatherGovStandIn/bin/Debug/net48/WeatherGovStandIn.exe "$port" &
standin=$!
trap 'kill $standin' EXIT
until (echo > "/dev/tcp/127.0.0.1/$port") 2>/dev/null; do sleep 0.2; done
if [ "${1:-}" = example ]; then
  program=examples/GovWeatherExample/bin/Debug/net48/GovWeatherExample.exe
  shift
else
  program=001_netralvarixStirlingWeatherWM6/bin/Debug/net48/StirlingWeather.exe
fi
PATH="$PWD/stubs:$PATH" http_proxy="http://127.0.0.1:$port" mono "$program" "$@"
