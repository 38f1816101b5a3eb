#!/usr/bin/env bash
# Stand-in for the Dalnenix ERP's Firebird server: installs Debian's firebird3.0-server, sets the
# SYSDBA password of Program.cs, starts the server and creates DALNENIX.FDB with table EMPRESAS
# (the columns EmpresaConfiguration maps; no rows). Safe to run again.
set -euo pipefail
SENHA=YOUR_DB_PASSWORD
DADOS=/var/lib/firebird/3.0/data
comofb() { runuser -u firebird -- "$@"; }
porta_aberta() { (exec 3<>/dev/tcp/127.0.0.1/3050) 2>/dev/null; }

if ! dpkg -s firebird3.0-server >/dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y firebird3.0-server
fi
grep -q '^DALNENIX.FDB' /etc/firebird/3.0/databases.conf ||
    echo "DALNENIX.FDB = $DADOS/DALNENIX.FDB" >> /etc/firebird/3.0/databases.conf

if ! porta_aberta; then
    mkdir -p /run/firebird3.0 && chown firebird:firebird /run/firebird3.0
    echo "alter user SYSDBA password '$SENHA'; commit;" | comofb isql-fb -q -user SYSDBA security.db
    comofb /usr/sbin/fbguard -daemon -forever
    for i in $(seq 60); do porta_aberta && break; sleep 1; done
    porta_aberta
fi

if [ ! -f "$DADOS/DALNENIX.FDB" ]; then
    comofb isql-fb -q -user SYSDBA -password "$SENHA" <<SQL
create database 'localhost:DALNENIX.FDB' default character set UTF8;
create table EMPRESAS (EMPRESA integer not null primary key, NOME varchar(100), FANTASIA varchar(100));
commit;
SQL
fi
