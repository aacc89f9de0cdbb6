#!/bin/sh
# Installs what a new Debian machine lacks, sets up the PostgreSQL database and builds the site into src/bin.
set -e
cd "$(dirname "$0")"
if ! command -v mono >/dev/null || ! command -v fastcgi-mono-server4 >/dev/null || ! command -v nginx >/dev/null \
    || ! [ -d /usr/lib/postgresql/15 ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete mono-fastcgi-server4 nginx-light postgresql
fi
pg_ctlcluster 15 main start 2>/dev/null || true
su postgres -c "psql -tAc \"SELECT 1 FROM pg_roles WHERE rolname='tfs'\"" | grep -q 1 \
    || su postgres -c "psql -c \"CREATE ROLE tfs LOGIN PASSWORD 'tfs'\""
su postgres -c "psql -tAc \"SELECT 1 FROM pg_database WHERE datname='tfsdb'\"" | grep -q 1 \
    || { su postgres -c "createdb -O tfs tfsdb"; PGPASSWORD=tfs psql -q -h 127.0.0.1 -U tfs tfsdb -f db/TFSDataBase.sql; }
dotnet build src/EADWebTeacherFacilitationSystem.csproj
