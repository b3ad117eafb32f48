#!/usr/bin/env bash
# Builds the solution, starts the local servers (servidores.sh), lays out the data server's site in
# run/ServidorDados and serves it on http://127.0.0.1:8080 through fastcgi-mono-server4 behind nginx.
# "bash start.sh stop" stops the site.
set -euo pipefail
cd "$(dirname "$0")"
raiz=$PWD
run=$raiz/run
parar() {
  [ -f "$run/nginx.pid" ] && kill "$(cat "$run/nginx.pid")" 2>/dev/null || true
  [ -f "$run/fastcgi.pid" ] && kill "$(cat "$run/fastcgi.pid")" 2>/dev/null || true
  rm -f "$run/nginx.pid" "$run/fastcgi.pid"
}
parar
[ "${1:-}" = stop ] && exit 0

faltam=""
command -v mono > /dev/null || faltam="$faltam mono-complete"
command -v fastcgi-mono-server4 > /dev/null || faltam="$faltam mono-fastcgi-server4"
command -v nginx > /dev/null || faltam="$faltam nginx"
command -v curl > /dev/null || faltam="$faltam curl"
if [ -n "$faltam" ]; then
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $faltam
fi

dotnet build Enterprise.sln -nologo -v q -clp:ErrorsOnly
bash servidores.sh

site=$run/ServidorDados
rm -rf "$site"
mkdir -p "$site/bin" "$run/logs"
cp 058_ServidorDados/src/Global.asax 058_ServidorDados/src/Web.config "$site/"
cp -r 058_ServidorDados/src/Views "$site/"
# a plugin goes to bin/ only when it and every part it references build whole (no left-out files)
python3 - "$site/bin" <<'PY'
import glob, os, re, shutil, sys
partes = {}
for projeto in glob.glob('[0-9][0-9][0-9]_*/*.csproj') + glob.glob('stubs/*/*.csproj'):
    texto = open(projeto).read()
    partes[os.path.normpath(projeto)] = (
        re.search(r'<AssemblyName>(.*)</AssemblyName>', texto).group(1),
        'Left out for now' in texto,
        [os.path.normpath(os.path.join(os.path.dirname(projeto), r))
         for r in re.findall(r'<ProjectReference Include="([^"]+)"', texto)])
def inteira(projeto, vistos=()):
    nome, faltam, refs = partes[projeto]
    return not faltam and all(inteira(r, vistos + (projeto,)) for r in refs if r not in vistos)
prontas = [p for p in partes if inteira(p)]
for projeto in prontas:
    for dll in glob.glob(os.path.join(os.path.dirname(projeto), 'bin/Debug/*.dll')):
        destino = os.path.join(sys.argv[1], os.path.basename(dll))
        if not os.path.exists(destino):
            shutil.copy(dll, destino)
# the host itself always goes, without the files it leaves out
prontas.append(os.path.normpath('058_ServidorDados/ServidorDados.csproj'))
for projeto in prontas:
    propria = os.path.join(os.path.dirname(projeto), 'bin/Debug', partes[projeto][0] + '.dll')
    shutil.copy(propria, sys.argv[1])
PY

cat > "$run/nginx.conf" <<NGINX
worker_processes 1;
pid $run/nginx.pid;
error_log $run/logs/nginx-error.log;
events { worker_connections 64; }
http {
  access_log $run/logs/nginx-access.log;
  client_body_temp_path $run/nginx-body;
  fastcgi_temp_path $run/nginx-fastcgi;
  proxy_temp_path $run/nginx-proxy;
  uwsgi_temp_path $run/nginx-uwsgi;
  scgi_temp_path $run/nginx-scgi;
  server {
    listen 127.0.0.1:8080;
    root $site;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_pass 127.0.0.1:9000;
    }
  }
}
NGINX

MONO_IOMAP=all nohup fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:9000 \
  /logfile="$run/logs/fastcgi.log" /loglevels=Standard > "$run/logs/fastcgi.out" 2>&1 &
echo $! > "$run/fastcgi.pid"
nginx -c "$run/nginx.conf"
for i in $(seq 1 60); do
  (echo > /dev/tcp/127.0.0.1/9000) 2> /dev/null && break
  sleep 1
done
echo "ServidorDados: http://127.0.0.1:8080/"
