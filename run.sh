#!/bin/bash
# bash run.sh test:  builds, serves the site on a fresh database, runs the tests, and stops what it started.
# bash run.sh start: builds and serves the site on http://127.0.0.1:8080, keeping its data, until Ctrl-C.
set -e
cd "$(dirname "$0")"
sudo=""; [ "$(id -u)" = 0 ] || sudo=sudo
missing=$(for p in curl mono-devel mono-fastcgi-server4 nginx mariadb-server; do dpkg -s $p >/dev/null 2>&1 || echo $p; done)
if [ -n "$missing" ]; then
  $sudo apt-get update -qq
  $sudo env DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing
fi
dotnet build src
$sudo mysqladmin ping >/dev/null 2>&1 || { $sudo service mariadb start; started_db=1; }
[ "$1" != test ] || $sudo mysql -e "drop database if exists pos"
$sudo mysql -e "create database if not exists pos; create user if not exists pos@localhost identified by 'pos'; grant all on pos.* to pos@localhost"
mysql -upos -ppos -h127.0.0.1 pos < src/schema.sql
mkdir -p .run
fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000 > .run/mono.log 2>&1 &
mono=$!
stop() {
  kill $mono || true
  $sudo nginx -p "$PWD/.run/" -c "$PWD/nginx.conf" -s stop || true
  [ -z "$started_db" ] || $sudo service mariadb stop
}
trap stop EXIT
trap exit INT TERM
$sudo nginx -p "$PWD/.run/" -c "$PWD/nginx.conf"
for i in $(seq 60); do curl -sf -o /dev/null http://127.0.0.1:8080/RewardEdit.aspx && break; sleep 1; done
if [ "$1" = test ]; then
  dotnet test tests
else
  echo "Open http://127.0.0.1:8080/RewardEdit.aspx?StaffID=1 (add &LangID=1 for English); Ctrl-C stops."
  wait $mono
fi
