#!/usr/bin/env bash
# Builds everything, then runs the tests inside a private network namespace (as root) with the
# stand-in printer (snmpd, stubs/printer/snmpd.conf) on a test subnet and another maker's agent on
# loopback. No packet of the tests leaves the namespace.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build A_OrderTool.slnx -nologo -v q
exec unshare -n bash -c '
  set -euo pipefail
  work=$(mktemp -d)
  ip link set lo up
  ip link add veth0 type veth peer name veth1
  ip addr add 10.77.0.1/24 dev veth0
  ip link set veth0 up
  ip link set veth1 up
  snmpd -C -c stubs/printer/snmpd.conf -Lf "$work/printer.log" -p "$work/printer.pid" udp:10.77.0.1:161
  snmpd -C -c tests/other-maker-snmpd.conf -Lf "$work/other.log" -p "$work/other.pid" udp:127.0.0.1:161
  trap "kill \$(cat $work/printer.pid $work/other.pid) 2>/dev/null || true" EXIT
  export TEST_PRINTER_IP=10.77.0.1 TEST_OTHER_MAKER_IP=127.0.0.1 XDG_DATA_HOME="$work/data"
  dotnet test A_OrderTool.slnx --no-build -nologo "$@"
' bash "$@"
