#!/usr/bin/env bash
# Installs and starts MariaDB (the stand-in for the original server), creates the database and
# the user that WELVAVEX_CONEXION names, and loads db/schema.sql. Run it as root.
set -eu
cd "$(dirname "$0")"
CONEXION=${WELVAVEX_CONEXION:-"Server=localhost;Database=welvavex;User ID=welvavex;Password=welvavex"}
Campo() { echo "$CONEXION" | tr ';' '\n' | sed -n "s/^ *$1 *= *//Ip"; }
BASE=$(Campo Database) USUARIO=$(Campo "User ID") CLAVE=$(Campo Password)
if ! command -v mariadbd >/dev/null; then
    apt-get update -q && DEBIAN_FRONTEND=noninteractive apt-get install -y -q mariadb-server
fi
if ! mariadb-admin ping --silent >/dev/null 2>&1; then
    service mariadb start
fi
mariadb <<SQL
CREATE DATABASE IF NOT EXISTS \`$BASE\`;
CREATE USER IF NOT EXISTS '$USUARIO'@'localhost' IDENTIFIED BY '$CLAVE';
GRANT ALL ON \`$BASE\`.* TO '$USUARIO'@'localhost';
SQL
mariadb "$BASE" < schema.sql
