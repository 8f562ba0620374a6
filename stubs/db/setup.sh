#!/bin/bash
# Creates (or brings up to date) a company database for the DI API stand-in on this machine's
# PostgreSQL, and registers the PostgreSQL ODBC driver under the HANA driver names the direct
# connection asks for. Safe to run again.
#
#   stubs/db/setup.sh [COMPANY]
#
# COMPANY (default SBOTEST) names the database, the schema holding the company's tables and the
# database role (its password: FENSANIX_DB_PASSWORD, default fensanix). The role is named as the
# database because the ODBC driver, given a HANA connection string, connects with libpq's defaults:
# this machine's socket and the database named as the user. The company's first user is
# FENSANIX_SBO_USER / FENSANIX_SBO_PASSWORD (default manager / manager).
# Needs: postgresql, unixodbc, odbc-postgresql (Debian packages); run as root.
set -e
COMPANY="${1:-SBOTEST}"
DB_PASSWORD="${FENSANIX_DB_PASSWORD:-fensanix}"
SBO_USER="${FENSANIX_SBO_USER:-manager}"
SBO_PASSWORD="${FENSANIX_SBO_PASSWORD:-manager}"
HERE="$(cd "$(dirname "$0")" && pwd)"

case "$COMPANY" in
    *[!A-Za-z0-9_]*|"") echo "setup.sh: the company name may hold letters, digits and _ only" >&2; exit 2 ;;
esac

# The server: start the cluster if it is down (create one if there is none).
if ! pg_lsclusters -h 2>/dev/null | grep -q .; then
    pg_createcluster "$(ls /usr/lib/postgresql | sort -n | tail -1)" main >/dev/null
fi
read -r VERSION CLUSTER PORT STATUS _ < <(pg_lsclusters -h | head -1)
if [ "$STATUS" != "online" ]; then
    pg_ctlcluster "$VERSION" "$CLUSTER" start
fi

# Password sign-in over the local socket for the company's role (the ODBC path connects there).
HBA="/etc/postgresql/$VERSION/$CLUSTER/pg_hba.conf"
LINE="local   $COMPANY   $COMPANY   scram-sha-256"
if ! grep -qxF "$LINE" "$HBA"; then
    sed -i "0,/^local/s//$LINE\n&/" "$HBA"
    pg_ctlcluster "$VERSION" "$CLUSTER" reload
fi

psql_admin() { su postgres -c "psql -v ON_ERROR_STOP=1 -q -p $PORT $*"; }

# Role and database, the company's schema first in the database's search path (CURRENT_SCHEMA).
psql_admin "-d postgres" <<SQL
DO \$\$ BEGIN
    IF NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = '$COMPANY') THEN
        CREATE ROLE "$COMPANY" LOGIN;
    END IF;
END \$\$;
ALTER ROLE "$COMPANY" PASSWORD '$DB_PASSWORD';
SQL
if ! su postgres -c "psql -p $PORT -tAc \"SELECT 1 FROM pg_database WHERE datname = '$COMPANY'\" postgres" | grep -q 1; then
    psql_admin "-d postgres -c 'CREATE DATABASE \"$COMPANY\" OWNER \"$COMPANY\"'"
fi
psql_admin "-d $COMPANY" <<SQL
SET client_min_messages = warning;
CREATE SCHEMA IF NOT EXISTS "$COMPANY" AUTHORIZATION "$COMPANY";
ALTER DATABASE "$COMPANY" SET search_path = "$COMPANY", public;
SQL

# The ERP's tables and the compatibility objects, loaded as the company's role.
PGPASSWORD="$DB_PASSWORD" psql -v ON_ERROR_STOP=1 -q -h 127.0.0.1 -p "$PORT" -U "$COMPANY" -d "$COMPANY" \
    -f "$HERE/schema.sql"

# The company's settings, first user and main warehouse, when they are not there yet.
PGPASSWORD="$DB_PASSWORD" psql -v ON_ERROR_STOP=1 -q -h 127.0.0.1 -p "$PORT" -U "$COMPANY" -d "$COMPANY" \
    -v company="$COMPANY" -v user="$SBO_USER" -v password="$SBO_PASSWORD" <<'SQL'
INSERT INTO "OADM" ("CompnyName", "MainCurncy", "SysCurrncy", "DecSep", "ThousSep", "DateSep", "DateFormat",
    "TimeFormat", "CurOnRight", "QtyDec", "PriceDec", "SumDec", "RateDec", "PercentDec", "MeasureDec", "QueryDec",
    "ContInvnt", "Version")
SELECT :'company', 'EUR', 'EUR', ',', '.', '.', '1', '0', 'N', 3, 2, 2, 4, 2, 2, 2, 'N', 1000000
WHERE NOT EXISTS (SELECT 1 FROM "OADM");
INSERT INTO "OUSR" ("INTERNAL_K", "USERID", "USER_CODE", "U_NAME", "PASSWORD", "SUPERUSER", "Language")
SELECT COALESCE(MAX("INTERNAL_K"), 0) + 1, COALESCE(MAX("INTERNAL_K"), 0) + 1, :'user', :'user', md5(:'password'), 'Y', 3
FROM "OUSR" HAVING NOT EXISTS (SELECT 1 FROM "OUSR" WHERE "USER_CODE" = :'user');
INSERT INTO "OWHS" ("WhsCode", "WhsName", "Inactive") SELECT '01', 'General Warehouse', 'N'
WHERE NOT EXISTS (SELECT 1 FROM "OWHS");
SQL

# The PostgreSQL ODBC driver under the names the direct HANA connection uses.
for DRIVER in HDBODBC HDBODBC32; do
    if ! odbcinst -q -d -n "$DRIVER" >/dev/null 2>&1; then
        printf '[%s]\nDescription=PostgreSQL ODBC driver for the company database (stubs/db/setup.sh)\nDriver=psqlodbcw.so\nSetup=libodbcpsqlS.so\n' "$DRIVER" > /tmp/fensanix-odbc-driver.ini
        odbcinst -i -d -f /tmp/fensanix-odbc-driver.ini >/dev/null
        rm -f /tmp/fensanix-odbc-driver.ini
    fi
done

echo "Company database $COMPANY ready: Server=127.0.0.1:$PORT CompanyDB=$COMPANY DbUserName=$COMPANY DbPassword=<FENSANIX_DB_PASSWORD> UserName=$SBO_USER"
