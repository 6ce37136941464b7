#!/usr/bin/env bash
# Private MariaDB for the engine on 127.0.0.1:3307, its data under db/data (ignored).
# db/db.sh start: starts it, (re)creates the database "brimenex" and its user, loads schema.sql.
# db/db.sh stop:  stops it.
set -e
cd "$(dirname "$0")"
data=$PWD/data
sock=$data/mysqld.sock
case "$1" in
start)
    if [ ! -d "$data/mysql" ]; then
        mariadb-install-db --no-defaults --datadir="$data" --user="$(whoami)" >/dev/null
    fi
    if ! mariadb-admin --socket="$sock" ping >/dev/null 2>&1; then
        mariadbd --no-defaults --datadir="$data" --socket="$sock" --pid-file="$data/mysqld.pid" \
            --bind-address=127.0.0.1 --port=3307 --user="$(whoami)" --log-error="$data/error.log" >"$data/mysqld.out" 2>&1 &
        for i in $(seq 60); do
            mariadb-admin --socket="$sock" ping >/dev/null 2>&1 && break
            sleep 1
        done
    fi
    mariadb --socket="$sock" -u root <<SQL
DROP DATABASE IF EXISTS brimenex;
CREATE DATABASE brimenex CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'brilevo'@'127.0.0.1' IDENTIFIED BY 'brilevo';
GRANT ALL ON brimenex.* TO 'brilevo'@'127.0.0.1';
SQL
    mariadb --socket="$sock" -u root brimenex < schema.sql
    ;;
stop)
    mariadb-admin --socket="$sock" -u root shutdown
    ;;
*)
    echo "usage: db/db.sh start|stop" >&2
    exit 2
    ;;
esac
