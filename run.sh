#!/usr/bin/env bash
# Installs what the site needs, builds it, and starts MariaDB (a fresh database from src/schema.sql),
# the WeChat API stand-in, fastcgi-mono-server4 and nginx on 127.0.0.1:80.
#   bash run.sh start   keeps them running until Ctrl+C
#   bash run.sh test    runs the tests against them, then stops them
set -eu
mode=${1:-start}
root=$(cd "$(dirname "$0")" && pwd)
data=$root/.data
cfg() { sed -n "s/.*key=\"$1\" value=\"\([^\"]*\)\".*/\1/p" "$root/src/app.config"; }

missing=""
for p in mono-devel mono-fastcgi-server4 nginx-light mariadb-server libgdiplus; do
  dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"
done
if [ -n "$missing" ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing >/dev/null
fi

dotnet build "$root/src/WebApp.csproj" -nologo -v q

pids=""
stop() { for p in $pids; do kill "$p" 2>/dev/null || true; done; wait 2>/dev/null || true; }
trap stop EXIT
for p in mariadbd fastcgi-mono-server4 nginx; do pkill -f "$p.*$root" 2>/dev/null || true; done
pkill -f "$root/stubs/weixin_stub.py" 2>/dev/null || true
sleep 1

# MariaDB on a fresh data folder
rm -rf "$data"; mkdir -p "$data/tmp"
mariadb-install-db --user=root --datadir="$data/mysql" --auth-root-authentication-method=socket >/dev/null
mariadbd --user=root --datadir="$data/mysql" --socket="$data/mysql.sock" --pid-file="$data/mysql.pid" \
  --bind-address=127.0.0.1 --port=3306 --skip-log-bin --log-error="$data/mysql.err" &
pids="$pids $!"
for i in $(seq 60); do [ -S "$data/mysql.sock" ] && break; sleep 0.5; done
db() { mariadb --socket="$data/mysql.sock" -uroot "$@"; }
db -e "CREATE DATABASE \`$(cfg db.name)\` CHARACTER SET utf8mb4;
  CREATE USER '$(cfg db.username)'@'127.0.0.1' IDENTIFIED BY '$(cfg db.password)';
  GRANT ALL ON \`$(cfg db.name)\`.* TO '$(cfg db.username)'@'127.0.0.1';"
db "$(cfg db.name)" < "$root/src/schema.sql"

# the WeChat API and geocoder stand-in, with the one app id and secret that it accepts
python3 "$root/stubs/weixin_stub.py" 8081 wx_test_appid:wx_test_secret &
pids="$pids $!"

# the site
MONO_IOMAP=all fastcgi-mono-server4 /applications=/:"$root/src" /socket=tcp:127.0.0.1:9000 \
  /logfile="$data/fastcgi.log" /loglevels=Standard >/dev/null 2>&1 &
pids="$pids $!"
cat > "$data/nginx.conf" <<NGINX
daemon off;
pid $data/nginx.pid;
error_log $data/nginx.err;
events {}
http {
  access_log off;
  client_body_temp_path $data/tmp;
  client_max_body_size 100m;
  server {
    listen 127.0.0.1:80;
    root $root/src;
    index Default.aspx;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_pass 127.0.0.1:9000;
    }
  }
}
NGINX
nginx -c "$data/nginx.conf" -p "$data" &
pids="$pids $!"
for i in $(seq 120); do curl -s -o /dev/null "http://127.0.0.1/WeiXin.aspx" && break; sleep 1; done

if [ "$mode" = test ]; then
  dotnet test "$root/tests/WebApp.Tests.csproj" -nologo
else
  echo "Site on http://127.0.0.1/ (portal: /searchportal/Login.aspx). Ctrl+C stops it."
  wait
fi
