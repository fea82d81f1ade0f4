#!/usr/bin/env bash
# Builds the site and serves it until Ctrl-C: nginx on 127.0.0.1:$PORT (8080 unless set) passes every
# request over FastCGI to fastcgi-mono-server4, which runs the web application in $SITE (src/ unless set).
# App_Data/Enterprise.db is made from App_Data/schema.sql when it is missing.
set -e
cd "$(dirname "$0")"
PORT=${PORT:-8080}
SITE=$(cd "${SITE:-src}" && pwd)
dotnet build src/Enterprise.csproj -nologo -v quiet
[ -f "$SITE/App_Data/Enterprise.db" ] || sqlite3 "$SITE/App_Data/Enterprise.db" < "$SITE/App_Data/schema.sql"
RUN=$(mktemp -d)
cat > "$RUN/nginx.conf" <<CONF
user root;
daemon off;
pid $RUN/nginx.pid;
error_log $RUN/error.log;
events {}
http {
    access_log off;
    charset utf-8;
    client_body_temp_path $RUN;
    client_max_body_size 20m;
    server {
        listen 127.0.0.1:$PORT;
        root $SITE;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass unix:$RUN/fastcgi.socket;
        }
    }
}
CONF
fastcgi-mono-server4 /applications=/:"$SITE" /socket=unix:"$RUN/fastcgi.socket" &
pids=$!
nginx -c "$RUN/nginx.conf" &
pids="$pids $!"
trap 'exit' INT TERM
trap 'kill $pids 2>/dev/null; rm -rf "$RUN"' EXIT
echo "Serving $SITE at http://127.0.0.1:$PORT/FinanceMod/HrIndexPage.aspx"
wait
