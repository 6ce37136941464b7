#!/usr/bin/env bash
# ./run.sh test:    builds everything and runs the tests.
# ./run.sh example: builds everything and runs the example.
# Either starts the database (db/db.sh) and the booking service's stand-in (stubs/) first, and
# stops both at the end.
cd "$(dirname "$0")"
case "$1" in
test) command="dotnet test BrileVo.Common.slnx" ;;
example) command="dotnet build BrileVo.Common.slnx && mono example/bin/Debug/net48/BrileVo.Common.Example.exe" ;;
*) echo "usage: ./run.sh test|example" >&2; exit 2 ;;
esac
db/db.sh start || exit 1
python3 stubs/booking_service.py &
stub=$!
eval "$command"
rc=$?
kill $stub
db/db.sh stop
exit $rc
