#!/usr/bin/env bash
# Builds the solution, starts the local servers (servidores.sh), lays out the data server's site in
# run/ServidorDados and serves it on http://127.0.0.1:8080 through fastcgi-mono-server4 behind nginx.
# "bash start.sh stop" stops the site.
# "bash start.sh <Area>" (Autenticador, CadastroFormas, Controle, EditorRD, Setores or SetoresShape) starts, after
# the data server, that area's own web application on http://127.0.0.1:808N; "bash start.sh <Area> stop" stops it.
set -euo pipefail
cd "$(dirname "$0")"
raiz=$PWD
run=$raiz/run
# site-wide resources: the .resx beside each Designer that reads "Resources.<Name>" from the App_GlobalResources
# assembly, built into <bin>/App_GlobalResources.dll as ASP.NET builds an App_GlobalResources folder (Mono builds
# that folder treating warnings as errors, and a DLL of bin, System.Threading.Tasks.Extensions, repeats a type of
# mscorlib: CS1685)
recursos_globais() {  # <bin> <source folder>...
  local bin=$1 temp designer resx
  shift
  temp=$(mktemp -d)
  for designer in $(grep -l 'Assembly.Load(@\?"App_GlobalResources")' $(find "$@" -name '*.Designer.cs')); do
    resx=${designer%.Designer.cs}.resx
    if [ -f "$resx" ]; then resgen "$resx" "$temp/Resources.$(basename "$resx" .resx).resources" > /dev/null; fi
  done
  if ls "$temp"/*.resources > /dev/null 2>&1; then
    (cd "$temp" && al -nologo -target:lib -out:"$bin/App_GlobalResources.dll" $(printf -- '-embed:%s ' *.resources))
  fi
  rm -rf "$temp"
}
if [ -n "${1:-}" ] && [ "$1" != stop ]; then
  # area: port number, project, folder of its Global.asax, Web.config and Views
  case "$1" in
    Autenticador) n=1; projeto=Area.Autenticador/Area.Autenticador.csproj; fonte=Area.Autenticador/src ;;
    CadastroFormas) n=2; projeto=Area.CadastroFormas/Area.CadastroFormas.csproj; fonte=Area.CadastroFormas/src ;;
    Controle) n=3; projeto=Area.Controle/Area.Controle.csproj; fonte=Area.Controle/src/Area/Controle ;;
    EditorRD) n=4; projeto=Area.EditorRD/Area.EditorRD.csproj; fonte=Area.EditorRD/src ;;
    Setores) n=5; projeto=Area.Setores/Area.Setores.csproj; fonte=Area.Setores/src ;;
    SetoresShape) n=6; projeto=Area.SetoresShape/Area.SetoresShape.csproj; fonte=Area.SetoresShape/src ;;
    *) echo "área desconhecida: $1" >&2; exit 1 ;;
  esac
  area=$1
  [ -f "$run/$area-nginx.pid" ] && kill "$(cat "$run/$area-nginx.pid")" 2>/dev/null || true
  [ -f "$run/$area-fastcgi.pid" ] && kill "$(cat "$run/$area-fastcgi.pid")" 2>/dev/null || true
  rm -f "$run/$area-nginx.pid" "$run/$area-fastcgi.pid"
  [ "${2:-}" = stop ] && exit 0

  dotnet build "$projeto" -nologo -v q -clp:ErrorsOnly
  dotnet build stubs/EntityFramework.Firebird/EntityFramework.Firebird.csproj -nologo -v q -clp:ErrorsOnly
  bash servidores.sh
  site=$run/$area
  rm -rf "$site"
  mkdir -p "$site/bin" "$run/logs" "$run/nginx-$area"
  cp "$fonte/Global.asax" "$fonte/Web.config" "$site/"
  cp -r "$fonte/Views" "$site/"
  if [ "$area" = Autenticador ]; then
    # its site-wide resources, compiled by ASP.NET into the App_GlobalResources assembly its Designer reads
    mkdir -p "$site/App_GlobalResources"
    cp Area.Autenticador/src/Resources/Autenticador.resx "$site/App_GlobalResources/"
  fi
  # the files its actions open: ~/Content and ~/Sounds
  for pasta in Content Sounds; do
    if [ -d "$fonte/$pasta" ]; then cp -r "$fonte/$pasta" "$site/"; fi
  done
  # the area's DLL and every DLL it references, when it and every part it references build whole
  python3 - "$projeto" "$site/bin" <<'PY'
import glob, os, re, shutil, sys
def partes(projeto, vistos):
    if projeto not in vistos:
        vistos.append(projeto)
        for r in re.findall(r'<ProjectReference Include="([^"]+)"', open(projeto).read()):
            partes(os.path.normpath(os.path.join(os.path.dirname(projeto), r)), vistos)
    return vistos
projetos = partes(os.path.normpath(sys.argv[1]), [])
if any('Left out for now' in open(p).read() for p in projetos):
    sys.exit(sys.argv[1] + ': it or a part it references does not build whole yet')
for projeto in projetos + ['stubs/EntityFramework.Firebird/EntityFramework.Firebird.csproj']:
    for dll in glob.glob(os.path.join(os.path.dirname(projeto), 'bin/Debug/*.dll')):
        if not os.path.exists(os.path.join(sys.argv[2], os.path.basename(dll))):
            shutil.copy(dll, sys.argv[2])
PY
  if [ "$area" != Autenticador ]; then recursos_globais "$site/bin" "$fonte"; fi
  cat > "$run/nginx-$area.conf" <<NGINX
worker_processes 1;
pid $run/$area-nginx.pid;
error_log $run/logs/nginx-$area-error.log;
events { worker_connections 64; }
http {
  access_log $run/logs/nginx-$area-access.log;
  client_body_temp_path $run/nginx-$area/body;
  fastcgi_temp_path $run/nginx-$area/fastcgi;
  proxy_temp_path $run/nginx-$area/proxy;
  uwsgi_temp_path $run/nginx-$area/uwsgi;
  scgi_temp_path $run/nginx-$area/scgi;
  server {
    listen 127.0.0.1:808$n;
    root $site;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_pass 127.0.0.1:900$n;
    }
  }
}
NGINX
  MONO_IOMAP=all MONO_EVENTLOG_TYPE=local:"$run/logs/eventlog" nohup fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:900$n \
    /logfile="$run/logs/fastcgi-$area.log" /loglevels=Standard > "$run/logs/fastcgi-$area.out" 2>&1 &
  echo $! > "$run/$area-fastcgi.pid"
  nginx -c "$run/nginx-$area.conf"
  for i in $(seq 1 60); do
    (echo > "/dev/tcp/127.0.0.1/900$n") 2> /dev/null && break
    sleep 1
  done
  echo "$area: http://127.0.0.1:808$n/"
  exit 0
fi
parar() {
  [ -f "$run/nginx.pid" ] && kill "$(cat "$run/nginx.pid")" 2>/dev/null || true
  [ -f "$run/fastcgi.pid" ] && kill "$(cat "$run/fastcgi.pid")" 2>/dev/null || true
  [ -f "$run/servidor-bus.pid" ] && kill "$(cat "$run/servidor-bus.pid")" 2>/dev/null || true
  [ -f "$run/cyravan.pid" ] && kill "$(cat "$run/cyravan.pid")" 2>/dev/null || true
  [ -f "$run/servidor-smtp.pid" ] && kill "$(cat "$run/servidor-smtp.pid")" 2>/dev/null || true
  [ -f "$run/geocode.pid" ] && kill "$(cat "$run/geocode.pid")" 2>/dev/null || true
  rm -f "$run/nginx.pid" "$run/fastcgi.pid" "$run/servidor-bus.pid" "$run/cyravan.pid" "$run/servidor-smtp.pid" "$run/geocode.pid"
}
parar
[ "${1:-}" = stop ] && exit 0

faltam=""
command -v mono > /dev/null || faltam="$faltam mono-complete"
command -v fastcgi-mono-server4 > /dev/null || faltam="$faltam mono-fastcgi-server4"
command -v nginx > /dev/null || faltam="$faltam nginx"
command -v curl > /dev/null || faltam="$faltam curl"
command -v openssl > /dev/null || faltam="$faltam openssl"
if [ -n "$faltam" ]; then
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $faltam
fi

dotnet build Enterprise.sln -nologo -v q -clp:ErrorsOnly
bash servidores.sh

site=$run/ServidorDados
rm -rf "$site"
mkdir -p "$site/bin" "$run/logs" "$run/arquivos/convocacoes" "$run/arquivos/logos" "$run/arquivos/apk"

# stand-ins of the outside tracking servers: the Delphi bus (RemObjects) and the CyraVan line service (WCF)
MONO_IOMAP=all nohup mono stubs/ServidorBusRemObjects/bin/Debug/ServidorBusRemObjects.exe http://127.0.0.1:10151/ \
  > "$run/logs/servidor-bus.log" 2>&1 &
echo $! > "$run/servidor-bus.pid"
MONO_IOMAP=all nohup mono stubs/ServicoLinhasCyraVan/bin/Debug/ServicoLinhasCyraVan.exe http://127.0.0.1:10101/ServicoLinhas \
  > "$run/logs/cyravan.log" 2>&1 &
echo $! > "$run/cyravan.pid"
# stand-in of the mail server (SMTP with STARTTLS on 10025, each message kept in run/logs/smtp); its
# certificate is made once and trusted only by the site, through the Mono store under run/smtp
if [ ! -f "$run/smtp/localhost.pfx" ]; then
  mkdir -p "$run/smtp"
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=localhost -addext subjectAltName=DNS:localhost \
    -keyout "$run/smtp/localhost.key" -out "$run/smtp/localhost.crt" 2> /dev/null
  openssl pkcs12 -export -passout pass: -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1 \
    -inkey "$run/smtp/localhost.key" -in "$run/smtp/localhost.crt" -out "$run/smtp/localhost.pfx"
  XDG_CONFIG_HOME="$run/smtp" cert-sync --quiet --user "$run/smtp/localhost.crt"
fi
MONO_IOMAP=all nohup mono stubs/ServidorSmtp/bin/Debug/ServidorSmtp.exe 10025 "$run/logs/smtp" "$run/smtp/localhost.pfx" \
  > "$run/logs/servidor-smtp.log" 2>&1 &
echo $! > "$run/servidor-smtp.pid"
# and of the geocoding service the address, city and route look-ups call
MONO_IOMAP=all nohup mono stubs/ServicoGeocode/bin/Debug/ServicoGeocode.exe http://127.0.0.1:10161/ \
  > "$run/logs/geocode.log" 2>&1 &
echo $! > "$run/geocode.pid"
for porta in 10151 10101 10025 10161; do
  for i in $(seq 1 60); do (echo > "/dev/tcp/127.0.0.1/$porta") 2> /dev/null && break; sleep 1; done
done
cp ServidorDados/src/Global.asax ServidorDados/src/Web.config "$site/"
cp -r ServidorDados/src/Views "$site/"
# each part's views where MVC looks for them: an area with a registration in Areas/<Area>/Views (with the
# Views/Web.config Razor needs), the controllers of the root route (Controle's Configuracao, EditorRD, Comum,
# AssistenteDeOperacao) in Views/
for parte in Area.Autenticador/src:Autenticador Area.CadastroFormas/src:CadastroFormas \
    Area.DemandaTarefa/src:DemandaTarefa Area.EditorLinhas/src/Area/EditorLinhas:EditorLinhas \
    Area.EditorRotas/src:EditorRotas Area.Operacao/src:Operacao Area.Setores/src:Setores \
    Area.SetoresShape/src:SetoresShape Area.Veiculos/src/Area/Veiculos:Veiculos Area.VeiculosGenerico/src:VeiculosGenerico \
    Area.QuadroConvocacoes/src:QuadroConvocacoes Area.Terminais/src:Terminais; do
  if [ -d "${parte%%:*}/Views" ]; then
    mkdir -p "$site/Areas/${parte##*:}"
    cp -r "${parte%%:*}/Views" "$site/Areas/${parte##*:}/"
    cp -n ServidorDados/src/Views/Web.config "$site/Areas/${parte##*:}/Views/"
  fi
  # the files its actions open: ~/Content (with the {0}/Content{1} image paths of its resources, {1} being /<Area>
  # while the Plugins setting is there) and ~/Sounds
  for pasta in Content Sounds; do
    if [ -d "${parte%%:*}/$pasta" ]; then cp -rn "${parte%%:*}/$pasta" "$site/"; fi
  done
done
for fonte in Area.Comum/src Area.Controle/src/Area/Controle Area.Controle/src/AssistenteDeOperacao Area.EditorRD/src; do
  if [ -d "$fonte/Views" ]; then cp -rn "$fonte/Views/." "$site/Views/"; fi
done
# a plugin goes to bin/ only when it and every part it references build whole (no left-out files)
python3 - "$site/bin" <<'PY'
import glob, os, re, shutil, sys
partes = {}
for projeto in [p for p in glob.glob('*/*.csproj') if not p.startswith('tests/')] + glob.glob('stubs/*/*.csproj'):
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
prontas.append(os.path.normpath('ServidorDados/ServidorDados.csproj'))
for projeto in prontas:
    propria = os.path.join(os.path.dirname(projeto), 'bin/Debug', partes[projeto][0] + '.dll')
    if os.path.exists(propria):
        shutil.copy(propria, sys.argv[1])
PY

recursos_globais "$site/bin" */src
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

XDG_CONFIG_HOME="$run/smtp" MONO_IOMAP=all MONO_EVENTLOG_TYPE=local:"$run/logs/eventlog" nohup fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:9000 \
  /logfile="$run/logs/fastcgi.log" /loglevels=Standard > "$run/logs/fastcgi.out" 2>&1 &
echo $! > "$run/fastcgi.pid"
nginx -c "$run/nginx.conf"
for i in $(seq 1 60); do
  (echo > /dev/tcp/127.0.0.1/9000) 2> /dev/null && break
  sleep 1
done
echo "ServidorDados: http://127.0.0.1:8080/"
