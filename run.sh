#!/usr/bin/env bash
# ./run.sh test: builds everything, starts the database, runs the tests, stops the database.
cd "$(dirname "$0")"
db/db.sh start || exit 1
dotnet test BrileVo.Common.slnx
rc=$?
db/db.sh stop
exit $rc
