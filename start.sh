#!/usr/bin/env bash
# Installs what is missing, builds, starts PostgreSQL (creating and loading mfdb when absent),
# the Mono fastcgi server and nginx, waits until the order book answers and prints its address.
# What this run started is listed in .run/started (test.sh stops it).
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$PWD
SITE=$ROOT/src/_oa-staging/generated-files/App_Web_frmsystematicorderbook.aspx.781a1c8b.allscripts
RUN=$ROOT/.run
SUDO=""; [ "$(id -u)" -eq 0 ] || SUDO=sudo
mkdir -p "$RUN/nginx"; : > "$RUN/started"
listening() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }

if ! command -v mono >/dev/null || ! command -v fastcgi-mono-server4 >/dev/null || ! command -v nginx >/dev/null \
    || ! command -v pg_ctlcluster >/dev/null; then
    $SUDO apt-get update -q
    $SUDO env DEBIAN_FRONTEND=noninteractive apt-get install -y -q mono-devel mono-fastcgi-server4 nginx-light postgresql
fi

dotnet build stubs/SignIn/SignIn.csproj -nologo -v q

read -r PGVER PGCLUSTER PGPORT PGSTATUS _ < <(pg_lsclusters -h | head -n 1)
if [ "$PGSTATUS" != online ]; then
    $SUDO pg_ctlcluster "$PGVER" "$PGCLUSTER" start
    echo "postgres $PGVER $PGCLUSTER" >> "$RUN/started"
fi
PSQL_ADMIN=(runuser -u postgres -- psql -p "$PGPORT" -tAq)
[ "$(id -u)" -eq 0 ] || PSQL_ADMIN=(sudo -u postgres psql -p "$PGPORT" -tAq)
if [ "$("${PSQL_ADMIN[@]}" -c "select 1 from pg_database where datname = 'mfdb'")" != 1 ]; then
    "${PSQL_ADMIN[@]}" -c "do \$\$ begin if not exists (select from pg_roles where rolname = 'mf') then create role mf login password 'mf'; end if; end \$\$"
    "${PSQL_ADMIN[@]}" -c "create database mfdb owner mf encoding 'UTF8' template template0"
    PGPORT=$PGPORT db/load.sh db/schema.sql stubs/SignIn/users.sql tests/data.sql
fi

if ! listening 9000; then
    setsid nohup fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:9000 /printlog=true \
        > "$RUN/fastcgi.log" 2>&1 < /dev/null &
    echo "fastcgi $!" >> "$RUN/started"
fi
if ! listening 8080; then
    cat > "$RUN/nginx/nginx.conf" <<CONF
$([ "$(id -u)" -eq 0 ] && echo "user root;")
worker_processes 1;
pid $RUN/nginx/nginx.pid;
error_log $RUN/nginx/error.log;
events { worker_connections 64; }
http {
    access_log off;
    client_body_temp_path $RUN/nginx/body;
    fastcgi_temp_path $RUN/nginx/fastcgi;
    server {
        listen 127.0.0.1:8080;
        root $SITE;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:9000;
        }
    }
}
CONF
    nginx -c "$RUN/nginx/nginx.conf" -p "$RUN/nginx"
    echo "nginx $(cat "$RUN/nginx/nginx.pid")" >> "$RUN/started"
fi

URL=http://127.0.0.1:8080/MF/frmSystematicOrderBook.aspx
for i in $(seq 1 120); do
    [ "$(curl -s -o /dev/null -w '%{http_code}' "$URL?SignInAs=CLIENT1")" = 200 ] && { echo "Order book: $URL?SignInAs=CLIENT1"; exit 0; }
    sleep 2
done
echo "The order book did not answer; see $RUN/fastcgi.log" >&2
exit 1
