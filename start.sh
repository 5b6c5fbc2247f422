#!/usr/bin/env bash
# Builds and starts the site with its stand-ins: PostgreSQL in place of SQL Server, and
# fastcgi-mono-server4 behind nginx as the web server; prints the address.
#   ./start.sh          database fixedassets on port 8080 (FA_DB and FA_PORT change them)
#   ./start.sh stop     stops that site
# A database other than fixedassets gets a copy of the site pointed at it; FA_FRESH=1 makes the
# database anew (the tests do both).
set -e
cd "$(dirname "$0")"
DB=${FA_DB:-fixedassets}
PORT=${FA_PORT:-8080}
RUN=$PWD/.run/$DB
SITE=$PWD/002_FixedAssetsManagement/src

stop() {
    [ -f "$RUN/nginx.pid" ] && kill "$(cat "$RUN/nginx.pid")" 2>/dev/null || true
    [ -f "$RUN/mono.pid" ] && kill "$(cat "$RUN/mono.pid")" 2>/dev/null || true
    rm -f "$RUN/nginx.pid" "$RUN/mono.pid"
}
if [ "$1" = stop ]; then stop; exit 0; fi

if ! command -v fastcgi-mono-server4 >/dev/null || ! command -v nginx >/dev/null || ! command -v pg_ctlcluster >/dev/null; then
    apt-get update -q && DEBIAN_FRONTEND=noninteractive apt-get install -y -q mono-devel mono-fastcgi-server4 nginx postgresql >/dev/null
fi
dotnet build FixedAssets.slnx -nologo -v q | grep -E "error|Warn|Elapsed" || true

# Database
pg_ctlcluster "$(ls /etc/postgresql | sort -n | tail -1)" main start 2>/dev/null || true
until su postgres -c "pg_isready -q"; do sleep 1; done
psql_admin() { su postgres -c "psql -v ON_ERROR_STOP=1 -qtA $*"; }
[ -n "$(psql_admin "-c \"select 1 from pg_roles where rolname='fixedassets'\"")" ] ||
    psql_admin "-c \"create role fixedassets login password 'fixedassets'\""
[ "$FA_FRESH" = 1 ] && psql_admin "-c \"drop database if exists $DB with (force)\""
if [ -z "$(psql_admin "-c \"select 1 from pg_database where datname='$DB'\"")" ]; then
    psql_admin "-c \"create database $DB owner fixedassets\""
    psql_admin "-c \"alter database $DB set datestyle = 'ISO, MDY'\""
    for f in stubs/compat.sql 002_FixedAssetsManagement/db/schema.sql stubs/seed.sql; do
        PGPASSWORD=fixedassets psql -v ON_ERROR_STOP=1 -q -h localhost -U fixedassets -d "$DB" -f "$f"
    done
fi

# Web server
mkdir -p "$RUN/tmp"
if [ "$DB" != fixedassets ]; then
    rm -rf "$RUN/site" && cp -r "$SITE" "$RUN/site" && SITE=$RUN/site
    sed -i "s/Database=fixedassets;/Database=$DB;/" "$SITE/Web.config"
fi
stop
FCGI=$((PORT + 1000))
MONO_IOMAP=all nohup fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:$FCGI >"$RUN/mono.log" 2>&1 &
echo $! >"$RUN/mono.pid"
cat >"$RUN/nginx.conf" <<EOF
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events {}
http {
    access_log off;
    client_body_temp_path $RUN/tmp;
    fastcgi_temp_path $RUN/tmp;
    proxy_temp_path $RUN/tmp;
    uwsgi_temp_path $RUN/tmp;
    scgi_temp_path $RUN/tmp;
    client_max_body_size 10m;
    server {
        listen 127.0.0.1:$PORT;
        root $SITE;
        location = / { return 302 /Login.aspx; }
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_pass 127.0.0.1:$FCGI;
        }
    }
}
EOF
nginx -c "$RUN/nginx.conf" -p "$RUN"
for i in $(seq 1 60); do
    [ "$(curl -s -o /dev/null -w '%{http_code}' "http://localhost:$PORT/Login.aspx")" -lt 500 ] && break
    sleep 1
done
echo "Site: http://localhost:$PORT/  (login admin / admin123)"
