#!/bin/sh
# Starts PostgreSQL, fastcgi-mono-server4 (the site in src/) and nginx in the background: http://127.0.0.1:8080/
cd "$(dirname "$0")"
pg_ctlcluster 15 main start 2>/dev/null
[ -f /tmp/tfs-mono.pid ] && kill "$(cat /tmp/tfs-mono.pid)" 2>/dev/null
[ -f /tmp/tfs-nginx.pid ] && kill "$(cat /tmp/tfs-nginx.pid)" 2>/dev/null
sleep 1
(cd src && MONO_IOMAP=all nohup fastcgi-mono-server4 /applications=/:"$PWD" /socket=tcp:127.0.0.1:9000 \
    > /tmp/tfs-mono.log 2>&1 & echo $! > /tmp/tfs-mono.pid)
nohup nginx -c "$PWD/conf/nginx.conf" > /tmp/tfs-nginx.log 2>&1 &
for i in $(seq 1 60); do
    curl -sf -o /dev/null http://127.0.0.1:8080/TeacherSystem/signIn && echo "site started: http://127.0.0.1:8080/" && exit 0
    sleep 2
done
echo "site did not start: see /tmp/tfs-mono.log" && exit 1
