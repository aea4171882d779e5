#!/bin/bash
# Starts the web host that stands in for IIS and SQL Server: PostgreSQL (creating the employees
# database of 001 from its SQL file when it is missing), one fastcgi-mono-server4 serving the web
# apps, and nginx on port 80 of localhost passing every request to it. Does nothing when the host
# already answers.
set -e
cd "$(dirname "$0")"
ROOT=$PWD
RUN=/tmp/enterprise-host
mkdir -p $RUN

# PostgreSQL and the 001 database
read -r PGVERSION PGCLUSTER _ < <(pg_lsclusters -h | head -1)
pg_ctlcluster "$PGVERSION" "$PGCLUSTER" start 2>/dev/null || true
until su postgres -c "pg_isready -q"; do sleep 1; done
if ! su postgres -c "psql -tAc \"SELECT 1 FROM pg_database WHERE datname = 'employees'\"" | grep -q 1; then
	su postgres -c "psql -qc \"CREATE ROLE concurrency LOGIN PASSWORD 'concurrency'\"" 2>/dev/null || true
	su postgres -c "createdb -O concurrency employees"
	PGPASSWORD=concurrency psql -q -h localhost -U concurrency -d employees -f 001_ConcurrencyADONet2/db/employees.sql
fi

if curl -sf -o /dev/null http://localhost/ConcurrencyADONet2/EmployeeList.aspx 2>/dev/null && [ -f $RUN/fastcgi.pid ]; then
	exit 0
fi

# the web apps, each rooted at its part's src/ folder
APPS=/ConcurrencyADONet2:$ROOT/001_ConcurrencyADONet2/src,/InterviewWebApp:$ROOT/007_InterviewWebApp/src,/CandidateSchedulingApp:$ROOT/002_CandidateSchedulingApp/src,/HwsService:$ROOT/stubs/HwsService
[ -f $RUN/fastcgi.pid ] && kill "$(cat $RUN/fastcgi.pid)" 2>/dev/null || true
rm -f $RUN/fastcgi.sock
MONO_IOMAP=all nohup fastcgi-mono-server4 --applications=$APPS --socket=unix:$RUN/fastcgi.sock \
	--filename=$RUN/fastcgi.sock >$RUN/fastcgi.log 2>&1 &
echo $! >$RUN/fastcgi.pid
until [ -S $RUN/fastcgi.sock ]; do kill -0 "$(cat $RUN/fastcgi.pid)" || { cat $RUN/fastcgi.log; exit 1; }; sleep 0.2; done
chmod 666 $RUN/fastcgi.sock

cat >$RUN/nginx.conf <<CONF
worker_processes 1;
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events { worker_connections 64; }
http {
	access_log off;
	client_body_temp_path $RUN/body;
	fastcgi_temp_path $RUN/fastcgi-temp;
	server {
		listen 127.0.0.1:80;
		listen [::1]:80;
		server_name localhost;
		location / {
			include /etc/nginx/fastcgi_params;
			fastcgi_param PATH_INFO "";
			fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
			fastcgi_pass unix:$RUN/fastcgi.sock;
		}
	}
}
CONF
# a Debian nginx started by its package would hold port 80
nginx -s stop 2>/dev/null || true
[ -f $RUN/nginx.pid ] && nginx -c $RUN/nginx.conf -s stop 2>/dev/null || true
sleep 0.5
nginx -c $RUN/nginx.conf
