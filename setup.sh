#!/usr/bin/env bash
# Installs the Debian packages the build, the programs and the tests need (when missing), starts
# MariaDB on 127.0.0.1 with the settings the product expects, creates its user and loads db/.
set -euo pipefail
cd "$(dirname "$0")"
sudo=""; [ "$(id -u)" -ne 0 ] && sudo="sudo"

packages="mono-complete xvfb xauth python3-pyftpdlib mariadb-server mariadb-client ghostscript catdoc libsqlite3-0 fontconfig fonts-dejavu-core chromium cups-daemon cups-client poppler-utils"
missing=""
for p in $packages; do
    dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"
done
if [ -n "$missing" ]; then
    $sudo apt-get update -qq
    DEBIAN_FRONTEND=noninteractive $sudo apt-get install -y -qq $missing >/dev/null
fi

# MariaDB: table names as the code spells them in any case, the lenient SQL mode of the servers
# the product was written for, loopback only.
conf=/etc/mysql/mariadb.conf.d/60-xlab.cnf
if [ ! -f "$conf" ]; then
    printf '[mysqld]\nbind-address = 127.0.0.1\nlower_case_table_names = 1\nsql_mode = NO_ENGINE_SUBSTITUTION\nmax_allowed_packet = 64M\n' | $sudo tee "$conf" >/dev/null
    $sudo service mariadb restart >/dev/null 2>&1 || true
fi
$sudo service mariadb status >/dev/null 2>&1 || $sudo service mariadb start >/dev/null
for i in $(seq 30); do $sudo mariadb -e "select 1" >/dev/null 2>&1 && break; sleep 1; done

# The product's user (db/xQueryClient.xml names it) and its databases.
$sudo mariadb -e "CREATE USER IF NOT EXISTS 'xlab'@'localhost' IDENTIFIED BY 'xlab';
  CREATE USER IF NOT EXISTS 'xlab'@'127.0.0.1' IDENTIFIED BY 'xlab';
  GRANT ALL PRIVILEGES ON *.* TO 'xlab'@'localhost' WITH GRANT OPTION;
  GRANT ALL PRIVILEGES ON *.* TO 'xlab'@'127.0.0.1' WITH GRANT OPTION;"
if [ -x db/load.sh ]; then db/load.sh; fi

# The product's data folder under CommonApplicationData (/usr/share under Mono).
# On Windows TORSALOR and TorsaLor are one folder; the code spells it both ways.
$sudo mkdir -p /usr/share/TorsaLor
[ -e /usr/share/TORSALOR ] || $sudo ln -s TorsaLor /usr/share/TORSALOR
# The web portal client database's script, which the portal's install leaves for xLab's Web Portal
# screen (it makes each new client's database from it).
$sudo mkdir -p /usr/share/TorsaLor/xPortalWeb
$sudo cp db/portal_client.sql /usr/share/TorsaLor/xPortalWeb/WpClientDefault.sql
