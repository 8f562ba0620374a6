#!/bin/bash
# Creates (or brings up to date) a company database for the DI API stand-in on this machine's
# PostgreSQL (served as HANA or, with SQL Server's catalogue of mssql.sql, as SQL Server), and builds and registers the HANA ODBC driver stand-in (stubs/HDBODBC) under the HANA
# driver names the direct connection asks for (HDBODBC, HDBODBC32). Safe to run again.
#
#   stubs/db/setup.sh [COMPANY]
#
# COMPANY (default SBOTEST) names the database, the schema holding the company's tables and the
# database role (its password: FENSANIX_DB_PASSWORD, default fensanix). The database login
# FENSANIX_DB_ADMIN (default SYSTEM, same password) reaches every company set up here, as the host's
# database administrator does: in a company's database it works as the company's role. The company's
# first user is FENSANIX_SBO_USER / FENSANIX_SBO_PASSWORD (default manager / manager).
# Needs: postgresql, unixodbc, odbc-postgresql, gcc, unixodbc-dev (Debian packages; gcc and
# unixodbc-dev are installed when missing); run as root.
set -e
COMPANY="${1:-SBOTEST}"
DB_PASSWORD="${FENSANIX_DB_PASSWORD:-fensanix}"
DB_ADMIN="${FENSANIX_DB_ADMIN:-SYSTEM}"
SBO_USER="${FENSANIX_SBO_USER:-manager}"
SBO_PASSWORD="${FENSANIX_SBO_PASSWORD:-manager}"
HERE="$(cd "$(dirname "$0")" && pwd)"

for NAME in "$COMPANY" "$DB_ADMIN"; do
    case "$NAME" in
        *[!A-Za-z0-9_]*|"") echo "setup.sh: the company and login names may hold letters, digits and _ only" >&2; exit 2 ;;
    esac
done

# The server: start the cluster if it is down (create one if there is none).
if ! pg_lsclusters -h 2>/dev/null | grep -q .; then
    pg_createcluster "$(ls /usr/lib/postgresql | sort -n | tail -1)" main >/dev/null
fi
read -r VERSION CLUSTER PORT STATUS _ < <(pg_lsclusters -h | head -1)
if [ "$STATUS" != "online" ]; then
    pg_ctlcluster "$VERSION" "$CLUSTER" start
fi

# Password sign-in over the local socket for the company's role.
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
DO \$\$ BEGIN
    IF NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = '$DB_ADMIN') THEN
        CREATE ROLE "$DB_ADMIN" LOGIN;
    END IF;
END \$\$;
ALTER ROLE "$DB_ADMIN" PASSWORD '$DB_PASSWORD';
SQL
if ! su postgres -c "psql -p $PORT -tAc \"SELECT 1 FROM pg_database WHERE datname = '$COMPANY'\" postgres" | grep -q 1; then
    psql_admin "-d postgres -c 'CREATE DATABASE \"$COMPANY\" OWNER \"$COMPANY\"'"
fi
psql_admin "-d $COMPANY" <<SQL
SET client_min_messages = warning;
CREATE SCHEMA IF NOT EXISTS "$COMPANY" AUTHORIZATION "$COMPANY";
ALTER DATABASE "$COMPANY" SET search_path = "$COMPANY", public, "SYS";
SQL
if [ "$DB_ADMIN" != "$COMPANY" ]; then
    psql_admin "-d $COMPANY" <<SQL
SET client_min_messages = warning;
GRANT "$COMPANY" TO "$DB_ADMIN";
ALTER ROLE "$DB_ADMIN" IN DATABASE "$COMPANY" SET role = '$COMPANY';
SQL
fi

# The ERP's tables and the compatibility objects, loaded as the company's role, and SQL Server's catalogue
# (mssql.sql), which also stands in the database master that the SQL Server endpoint opens for a login that
# names no database.
PGPASSWORD="$DB_PASSWORD" psql -v ON_ERROR_STOP=1 -q -h 127.0.0.1 -p "$PORT" -U "$COMPANY" -d "$COMPANY" \
    -f "$HERE/schema.sql" -f "$HERE/mssql.sql"
if ! su postgres -c "psql -p $PORT -tAc \"SELECT 1 FROM pg_database WHERE datname = 'master'\" postgres" | grep -q 1; then
    psql_admin "-d postgres -c 'CREATE DATABASE master'"
fi
psql_admin "-d master" < "$HERE/mssql.sql"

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
UPDATE "OADM" SET "DfltWhs" = (SELECT MIN("WhsCode") FROM "OWHS") WHERE "DfltWhs" IS NULL;
SQL

# The HANA ODBC driver stand-in, built to a file of this run, tried on the company and then put in
# place when it differs, registered under the names the direct HANA connection uses; one run at a
# time does this (programs load the driver meanwhile). The PostgreSQL driver it loads keeps its
# communication log off (Debian registers it with CommLog=1).
if ! command -v gcc >/dev/null || [ ! -f /usr/include/sql.h ]; then
    apt-get install -y gcc libc6-dev unixodbc-dev >/dev/null 2>&1 || { apt-get update >/dev/null && apt-get install -y gcc libc6-dev unixodbc-dev >/dev/null; }
fi
LIBDIR=/usr/local/lib/fensanix
DRIVER_SO="$LIBDIR/libodbcHDB.so"
mkdir -p "$LIBDIR"
exec 9> "$LIBDIR/.setup.lock"
flock 9
INSTINI="$(odbcinst -j | sed -n 's/^DRIVERS\.*: //p')"
sed '/^\[PostgreSQL Unicode\]/,/^\[/ s/^CommLog=1/CommLog=0/' "$INSTINI" > "$INSTINI.fensanix"
if cmp -s "$INSTINI" "$INSTINI.fensanix"; then rm "$INSTINI.fensanix"; else mv "$INSTINI.fensanix" "$INSTINI"; fi
PSQLODBC="$(ls /usr/lib/*/odbc/psqlodbcw.so /usr/lib/odbc/psqlodbcw.so 2>/dev/null | head -1)"
NEW_SO="$(mktemp "$LIBDIR/libodbcHDB.XXXXXX.so")"
gcc -shared -fPIC -O2 -DFENSANIX_PSQLODBC="\"$PSQLODBC\"" -o "$NEW_SO" \
    "$HERE/../HDBODBC/hdbodbc.c" "$HERE/../HDBODBC/hanasql.c" -ldl
if ! echo 'SELECT TOP 1 "USER_CODE" FROM "OUSR"' | isql -b -k "DRIVER={$NEW_SO};SERVERNODE=127.0.0.1:$PORT;CURRENTSCHEMA=\"$COMPANY\";UID=$DB_ADMIN;PWD=$DB_PASSWORD" | grep -q "$SBO_USER"; then
    rm -f "$NEW_SO"
    echo "setup.sh: the HANA ODBC driver stand-in does not answer on $COMPANY; the registered driver stays" >&2
    exit 1
fi
if cmp -s "$NEW_SO" "$DRIVER_SO"; then rm "$NEW_SO"; else chmod 755 "$NEW_SO" && mv "$NEW_SO" "$DRIVER_SO"; fi
for DRIVER in HDBODBC HDBODBC32; do
    if [ "$(odbcinst -q -d -n "$DRIVER" 2>/dev/null | sed -n 's/^Driver=//p')" != "$DRIVER_SO" ]; then
        awk -v name="[$DRIVER]" '/^\[/ { skip = ($0 == name) } !skip' "$INSTINI" > "$INSTINI.fensanix"
        printf '\n[%s]\nDescription=HANA ODBC driver stand-in on the company database (stubs/HDBODBC)\nDriver=%s\nUsageCount=1\n' \
            "$DRIVER" "$DRIVER_SO" >> "$INSTINI.fensanix"
        mv "$INSTINI.fensanix" "$INSTINI"
    fi
done
exec 9>&-

echo "Company database $COMPANY ready: Server=127.0.0.1:$PORT CompanyDB=$COMPANY DbUserName=$COMPANY (or $DB_ADMIN) DbPassword=<FENSANIX_DB_PASSWORD> UserName=$SBO_USER"
