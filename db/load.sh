#!/usr/bin/env bash
# Creates the product's MariaDB databases when missing and loads db/ into them:
#   xlab       <- xlab.sql + xlab_seed.sql + xlab_seed_*.sql (CREATE TABLE IF NOT EXISTS / INSERT IGNORE: loaded
#                                             every time, a second run adds nothing)
#   commonxlab <- commonxlab.sql             (same)
#   portal     <- portal.sql (+ portal_seed.sql if present), only while `portal` has no tables,
#                 since those files insert plainly
# With options only the named loads run, into databases of the caller's choosing; a test makes
# its own database this way and drops it afterwards:
#   db/load.sh --xlab test_menu_1234 [--commonxlab NAME] [--portal NAME]
# Without options the seeded portal client's database cl100 is loaded from portal_client.sql and
# its own rows from portal_cl100.sql too (while it has no tables). Another client's database
# (`cl` + client id, as portal.clients.db_name says) is loaded by whoever creates the client,
# from the template:
#   mariadb -h 127.0.0.1 -u xlab -pxlab -e 'CREATE DATABASE IF NOT EXISTS cl200'
#   mariadb -h 127.0.0.1 -u xlab -pxlab cl200 < db/portal_client.sql
# Server and account: DB_HOST, DB_PORT, DB_USER, DB_PASSWORD (default 127.0.0.1:3306, xlab/xlab).
set -euo pipefail
dir="$(cd "$(dirname "$0")" && pwd)"
sql=(mariadb --default-character-set=utf8 -h "${DB_HOST:-127.0.0.1}" -P "${DB_PORT:-3306}" -u "${DB_USER:-xlab}" "-p${DB_PASSWORD:-xlab}")

xlab=""; common=""; portal=""; client=""
if [ $# -eq 0 ]; then xlab=xlab; common=commonxlab; portal=portal; client=cl100; fi
while [ $# -gt 0 ]; do
    case "$1" in
        --xlab) xlab="$2"; shift 2 ;;
        --commonxlab) common="$2"; shift 2 ;;
        --portal) portal="$2"; shift 2 ;;
        *) echo "usage: $0 [--xlab DB] [--commonxlab DB] [--portal DB]" >&2; exit 2 ;;
    esac
done

load() {  # load DB FILE...
    local db="$1"; shift
    "${sql[@]}" -e "CREATE DATABASE IF NOT EXISTS \`$db\` DEFAULT CHARACTER SET utf8"
    for f in "$@"; do "${sql[@]}" "$db" < "$dir/$f"; done
}

if [ -n "$xlab" ]; then load "$xlab" xlab.sql xlab_seed.sql $(cd "$dir" && ls xlab_seed_*.sql 2>/dev/null); fi
if [ -n "$common" ]; then load "$common" commonxlab.sql; fi
empty() {  # empty DB: true while DB has no tables
    [ "$("${sql[@]}" -N -e "SELECT COUNT(*) FROM information_schema.tables WHERE table_schema = '$1'")" -eq 0 ]
}
if [ -n "$portal" ] && empty "$portal"; then load "$portal" portal.sql; fi
if [ -n "$client" ] && empty "$client"; then load "$client" portal_client.sql portal_cl100.sql; fi
