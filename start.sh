#!/usr/bin/env bash
# Serves the site at http://127.0.0.1:8080/: fastcgi-mono-server4 behind nginx, both on 127.0.0.1,
# until this script is stopped. Build first (the README's test command, or dotnet build).
set -e
site=$(cd "$(dirname "$0")/WebStore.Web.App" && pwd)
run=$(mktemp -d)
mkdir -p "$site/App_Data"
cat > "$run/nginx.conf" <<CONF
daemon off;
pid $run/nginx.pid;
error_log $run/error.log;
events {}
http {
    access_log off;
    client_max_body_size 10m;
    client_body_temp_path $run;
    fastcgi_temp_path $run;
    server {
        listen 127.0.0.1:8080;
        root $site;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:9000;
        }
    }
}
CONF
fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:9000 &
fastcgi=$!
nginx -c "$run/nginx.conf" &
web=$!
trap "kill $fastcgi $web; rm -rf $run" EXIT
trap exit INT TERM
wait
