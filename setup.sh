#!/usr/bin/env bash
# Readies a fresh Debian machine, as root: packages, MariaDB, the database, its user and schema. Safe to run twice.
set -euo pipefail
cd "$(dirname "$0")"
apt-get update -qq
DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-devel libmono-system-web-mvc3.0-cil mariadb-server \
  mono-fastcgi-server4 nginx-light >/dev/null
service mariadb start
mariadb -e "SET GLOBAL old_mode='NO_NULL_COLLATION_IDS'; CREATE DATABASE IF NOT EXISTS twitter;
  CREATE USER IF NOT EXISTS twitter@localhost IDENTIFIED BY 'twitter'; GRANT ALL ON twitter.* TO twitter@localhost;"
mariadb twitter < src/twitter/App_Data/schema.sql
