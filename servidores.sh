#!/usr/bin/env bash
# Installs (apt-get, where missing) and starts on 127.0.0.1 the local servers the program talks to:
# Firebird 3 with the database made from ServidorDados/src/App_Data/Schema.sql, Redis, RabbitMQ
# and ActiveMQ (with STOMP). "bash servidores.sh firebird redis" starts only those.
set -euo pipefail
cd "$(dirname "$0")"
raiz=$PWD
BANCO=/var/lib/firebird/3.0/data/enterprise.fdb
ESQUEMA=$raiz/ServidorDados/src/App_Data/Schema.sql

aberta() { (echo > "/dev/tcp/127.0.0.1/$1") 2> /dev/null; }
esperar() {
  for i in $(seq 1 90); do aberta "$1" && return 0; sleep 1; done
  echo "a porta $1 não abriu" >&2
  return 1
}
instalar() {
  local faltam=""
  for pacote in "$@"; do dpkg -s "$pacote" > /dev/null 2>&1 || faltam="$faltam $pacote"; done
  if [ -n "$faltam" ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $faltam > /dev/null
  fi
}

firebird() {
  instalar firebird3.0-server
  if ! aberta 3050; then
    echo "create or alter user SYSDBA password 'masterkey';" | isql-fb -q -user SYSDBA /var/lib/firebird/3.0/system/security3.fdb
    mkdir -p /var/run/firebird3.0 /tmp/firebird
    chown -R firebird:firebird /var/lib/firebird/3.0 /var/run/firebird3.0 /tmp/firebird
    runuser -u firebird -- /usr/sbin/fbguard -daemon -forever -pidfile /var/run/firebird3.0/firebird.pid
    esperar 3050
  fi
  # the database is made anew whenever the schema changes
  local soma
  soma=$(sha1sum "$ESQUEMA" | cut -d' ' -f1)
  if [ ! -f "$BANCO" ] || [ "$(cat "$BANCO.esquema" 2> /dev/null)" != "$soma" ]; then
    if [ -f "$BANCO" ]; then
      echo "DROP DATABASE;" | isql-fb -q -user SYSDBA -password masterkey "127.0.0.1:$BANCO"
    fi
    echo "CREATE DATABASE '127.0.0.1:$BANCO' USER 'SYSDBA' PASSWORD 'masterkey' PAGE_SIZE 16384 DEFAULT CHARACTER SET UTF8;" | isql-fb -q
    isql-fb -q -user SYSDBA -password masterkey -i "$ESQUEMA" "127.0.0.1:$BANCO"
    echo "$soma" > "$BANCO.esquema"
  fi
}

redis() {
  instalar redis-server
  aberta 6379 || redis-server --bind 127.0.0.1 --port 6379 --daemonize yes > /dev/null
  esperar 6379
}

rabbitmq() {
  instalar rabbitmq-server
  if ! aberta 5672; then
    export RABBITMQ_NODE_IP_ADDRESS=127.0.0.1 RABBITMQ_NODENAME=rabbit@localhost ERL_EPMD_ADDRESS=127.0.0.1 \
      RABBITMQ_SERVER_ADDITIONAL_ERL_ARGS="-kernel inet_dist_use_interface {127,0,0,1}"
    rabbitmq-server -detached
    rabbitmqctl -n rabbit@localhost wait --timeout 90 /var/lib/rabbitmq/mnesia/rabbit@localhost.pid > /dev/null
  fi
  esperar 5672
}

activemq() {
  instalar activemq
  if ! aberta 61613; then
    local base=$raiz/run/activemq
    mkdir -p "$base"
    (cd "$base" && ACTIVEMQ_USER=$(id -un) ACTIVEMQ_BASE=$base ACTIVEMQ_CONF=$base ACTIVEMQ_DATA=$base/data \
      ACTIVEMQ_PIDFILE=$base/activemq.pid \
      /usr/bin/activemq start "'broker:(tcp://127.0.0.1:61616,stomp://127.0.0.1:61613)?useJmx=false&persistent=false'" > "$base/start.log" 2>&1)
  fi
  esperar 61613
}

for servidor in ${*:-firebird redis rabbitmq activemq}; do
  "$servidor"
done
