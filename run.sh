#!/usr/bin/env bash
# ./run.sh test:    builds everything and runs the tests.
# ./run.sh example: builds everything and runs the example.
# Either starts the database (db/db.sh) and the booking service's stand-in (stubs/) after the
# build, and stops both at the end.
cd "$(dirname "$0")"
case "$1" in
test) command="dotnet test BrileVo.Common.slnx --no-build" ;;
example) command="mono example/bin/Debug/net48/BrileVo.Common.Example.exe" ;;
*) echo "usage: ./run.sh test|example" >&2; exit 2 ;;
esac
dotnet build BrileVo.Common.slnx || exit 1
db/db.sh start || exit 1
python3 stubs/booking_service.py &
stub=$!
$command
rc=$?
kill $stub
db/db.sh stop
exit $rc
