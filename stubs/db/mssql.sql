-- ---------------------------------------------------------------------------------------------------
-- SQL Server's catalogue and the functions of SQL Server that PostgreSQL lacks, for a database served as SQL
-- Server (the DI API stand-in's SQL Server mode and the SQL Server endpoint, whose rules, MsSql.cs, point
-- SQL Server's names at these): schema "INFORMATION_SCHEMA" (SQL Server's, in upper case: PostgreSQL's own
-- information_schema stays) and schema mssql (sys.x, the old sysobjects views, OBJECT_ID …). The database's
-- own schema (the company's, current_schema()) is SQL Server's dbo. setup.sh loads this into every company
-- database and into master. Safe to run again.
-- ---------------------------------------------------------------------------------------------------

SET client_min_messages = warning;
CREATE SCHEMA IF NOT EXISTS mssql;
CREATE SCHEMA IF NOT EXISTS "INFORMATION_SCHEMA";

-- SQL Server's varchar, char and varchar(max) (as CREATE TABLE and ALTER TABLE declare them in SQL Server's
-- form) are PostgreSQL's character types with this collation, which sorts as the database's own does.
DO $do$
BEGIN
    IF NOT EXISTS (SELECT 1 FROM pg_collation WHERE collname = 'varchar' AND collnamespace = 'mssql'::regnamespace) THEN
        EXECUTE format('CREATE COLLATION mssql."varchar" (locale = %L)', (SELECT datcollate FROM pg_database WHERE datname = current_database()));
    END IF;
END
$do$;

-- A column's type by SQL Server's name: PostgreSQL's character types hold Unicode text, as nvarchar/nchar do,
-- unless their collation says varchar/char.
CREATE OR REPLACE FUNCTION mssql.type_name(typ OID, coll OID) RETURNS VARCHAR LANGUAGE sql STABLE AS $$
    SELECT CAST(CASE WHEN t.typname IN ('varchar', 'text', 'bpchar') AND coll = to_regcollation('mssql."varchar"')
                     THEN CASE t.typname WHEN 'bpchar' THEN 'char' ELSE 'varchar' END
                     ELSE CASE t.typname
        WHEN 'varchar' THEN 'nvarchar' WHEN 'text' THEN 'nvarchar' WHEN 'bpchar' THEN 'nchar' WHEN 'int4' THEN 'int'
        WHEN 'int2' THEN 'smallint' WHEN 'int8' THEN 'bigint' WHEN 'numeric' THEN 'numeric' WHEN 'float8' THEN 'float'
        WHEN 'float4' THEN 'real' WHEN 'timestamp' THEN 'datetime' WHEN 'timestamptz' THEN 'datetimeoffset'
        WHEN 'bytea' THEN 'varbinary' WHEN 'bool' THEN 'bit' WHEN 'uuid' THEN 'uniqueidentifier'
        ELSE t.typname END END AS VARCHAR)
    FROM pg_type t WHERE t.oid = (SELECT COALESCE(NULLIF(typbasetype, 0), oid) FROM pg_type WHERE oid = typ)
$$;

-- A column's length in characters as SQL Server gives it (-1: max), or NULL for a type without one.
CREATE OR REPLACE FUNCTION mssql.type_length(typ OID, typmod INTEGER) RETURNS INTEGER LANGUAGE sql STABLE AS $$
    SELECT CASE WHEN t.typname IN ('varchar', 'bpchar') THEN CASE WHEN typmod > 4 THEN typmod - 4 ELSE -1 END
                WHEN t.typname IN ('text', 'bytea') THEN -1 END
    FROM pg_type t WHERE t.oid = (SELECT COALESCE(NULLIF(typbasetype, 0), oid) FROM pg_type WHERE oid = typ)
$$;

-- SQL Server's object ids are the objects' OIDs.
CREATE OR REPLACE VIEW mssql.objects AS
    SELECT CAST(c.relname AS VARCHAR(128)) AS name, CAST(CAST(c.oid AS BIGINT) AS INTEGER) AS object_id, 1 AS schema_id,
           0 AS parent_object_id,
           CAST(CASE c.relkind WHEN 'r' THEN 'U ' WHEN 'p' THEN 'U ' WHEN 'v' THEN 'V ' WHEN 'm' THEN 'V ' ELSE 'SO' END AS CHAR(2)) AS type,
           CAST(CASE c.relkind WHEN 'r' THEN 'USER_TABLE' WHEN 'p' THEN 'USER_TABLE' WHEN 'v' THEN 'VIEW' WHEN 'm' THEN 'VIEW'
                ELSE 'SEQUENCE_OBJECT' END AS VARCHAR(60)) AS type_desc,
           CAST(NULL AS TIMESTAMP) AS create_date, CAST(NULL AS TIMESTAMP) AS modify_date, 0 AS is_ms_shipped
    FROM pg_class c JOIN pg_namespace n ON n.oid = c.relnamespace
    WHERE n.nspname = current_schema() AND c.relkind IN ('r', 'p', 'v', 'm', 'S')
    UNION ALL
    SELECT CAST(p.proname AS VARCHAR(128)), CAST(CAST(p.oid AS BIGINT) AS INTEGER), 1, 0,
           CAST(CASE p.prokind WHEN 'p' THEN 'P ' ELSE 'FN' END AS CHAR(2)),
           CAST(CASE p.prokind WHEN 'p' THEN 'SQL_STORED_PROCEDURE' ELSE 'SQL_SCALAR_FUNCTION' END AS VARCHAR(60)),
           NULL, NULL, 0
    FROM pg_proc p JOIN pg_namespace n ON n.oid = p.pronamespace
    WHERE n.nspname = current_schema()
    UNION ALL
    SELECT CAST(k.conname AS VARCHAR(128)), CAST(CAST(k.oid AS BIGINT) AS INTEGER), 1, CAST(CAST(k.conrelid AS BIGINT) AS INTEGER),
           CAST(CASE k.contype WHEN 'p' THEN 'PK' WHEN 'u' THEN 'UQ' WHEN 'f' THEN 'F ' ELSE 'C ' END AS CHAR(2)),
           CAST(CASE k.contype WHEN 'p' THEN 'PRIMARY_KEY_CONSTRAINT' WHEN 'u' THEN 'UNIQUE_CONSTRAINT'
                WHEN 'f' THEN 'FOREIGN_KEY_CONSTRAINT' ELSE 'CHECK_CONSTRAINT' END AS VARCHAR(60)),
           NULL, NULL, 0
    FROM pg_constraint k JOIN pg_namespace n ON n.oid = k.connamespace
    WHERE n.nspname = current_schema() AND k.contype IN ('p', 'u', 'f', 'c');

-- The tables, and the types a column's can be (SQL Server's ids), as the data layer's column check reads them.
CREATE OR REPLACE VIEW mssql.tables AS
    SELECT name, object_id, schema_id, type, type_desc, create_date, modify_date, is_ms_shipped FROM mssql.objects WHERE type = 'U ';
CREATE OR REPLACE VIEW mssql.types AS
    SELECT CAST(name AS VARCHAR(128)) AS name, id AS system_type_id, id AS user_type_id
    FROM (VALUES ('bigint', 127), ('bit', 104), ('char', 175), ('date', 40), ('datetime', 61), ('datetimeoffset', 43), ('float', 62),
                 ('int', 56), ('nchar', 239), ('numeric', 108), ('nvarchar', 231), ('real', 59), ('smallint', 52), ('time', 41),
                 ('uniqueidentifier', 36), ('varbinary', 165), ('varchar', 167)) AS t(name, id);

-- The columns of the tables and views (with their type, their length in bytes as SQL Server counts it, -1 for max,
-- and whether they take NULL: the column check), and the indexes with their columns, as the data layer's index check reads
-- them (an index's id is its OID; PostgreSQL's indexes are NONCLUSTERED, the included columns after the key's). Ids
-- stay PostgreSQL's oid and attnum, which compare with integers, so that a lookup by OBJECT_ID reads one table's rows.
CREATE OR REPLACE VIEW mssql.columns AS
    SELECT a.attrelid AS object_id, CAST(a.attname AS VARCHAR(128)) AS name, a.attnum AS column_id,
           y.system_type_id, y.user_type_id,
           CAST(CASE WHEN l.length = -1 THEN -1 WHEN y.name IN ('nvarchar', 'nchar') THEN l.length * 2 ELSE COALESCE(l.length, a.attlen) END AS SMALLINT) AS max_length,
           CAST(CASE WHEN y.name = 'numeric' AND a.atttypmod > 4 THEN (a.atttypmod - 4) >> 16 ELSE 0 END AS SMALLINT) AS precision,
           CAST(CASE WHEN y.name = 'numeric' AND a.atttypmod > 4 THEN (a.atttypmod - 4) & 65535 ELSE 0 END AS SMALLINT) AS scale,
           CAST(NOT a.attnotnull AS INTEGER) AS is_nullable
    FROM pg_attribute a JOIN pg_class c ON c.oid = a.attrelid JOIN pg_namespace n ON n.oid = c.relnamespace
    LEFT JOIN mssql.types y ON y.name = mssql.type_name(a.atttypid, a.attcollation)
    CROSS JOIN LATERAL (SELECT mssql.type_length(a.atttypid, a.atttypmod) AS length) l
    WHERE n.nspname = current_schema() AND c.relkind IN ('r', 'p', 'v', 'm') AND a.attnum > 0 AND NOT a.attisdropped;

-- The columns' defaults as default constraints: named as the data layer's table tool names its own (DF_table:column;
-- PostgreSQL names none), their definition as SQL Server keeps it (in parentheses, a number in two, a text on a
-- national text column as N'…'); ids as those of mssql.columns.
CREATE OR REPLACE VIEW mssql.default_constraints AS
    SELECT CAST('DF_' || c.relname || ':' || a.attname AS VARCHAR(128)) AS name, d.oid AS object_id,
           c.oid AS parent_object_id, a.attnum AS parent_column_id,
           CAST('D ' AS CHAR(2)) AS type, CAST('(' || CASE
               WHEN e.value ~ '^''?-?[0-9.]+''?$' AND t.typcategory = 'N' THEN '(' || btrim(e.value, '''') || ')'
               WHEN e.value LIKE '''%' AND mssql.type_name(a.atttypid, a.attcollation) IN ('nvarchar', 'nchar') THEN 'N' || e.value
               ELSE e.value END || ')' AS VARCHAR) AS definition
    FROM pg_attrdef d JOIN pg_class c ON c.oid = d.adrelid JOIN pg_namespace n ON n.oid = c.relnamespace
    JOIN pg_attribute a ON a.attrelid = d.adrelid AND a.attnum = d.adnum JOIN pg_type t ON t.oid = a.atttypid
    CROSS JOIN LATERAL (SELECT regexp_replace(pg_get_expr(d.adbin, d.adrelid), '::[a-z ]+(\([0-9, ]+\))?$', '') AS value) e
    WHERE n.nspname = current_schema() AND NOT a.attisdropped;
CREATE OR REPLACE VIEW mssql.indexes AS
    SELECT x.indrelid AS object_id, x.indexrelid AS index_id,
           CAST(i.relname AS VARCHAR(128)) AS name, CAST(CASE WHEN x.indisclustered THEN 'CLUSTERED' ELSE 'NONCLUSTERED' END AS VARCHAR(60)) AS type_desc,
           CAST(x.indisprimary AS INTEGER) AS is_primary_key, CAST(x.indisunique AS INTEGER) AS is_unique,
           CAST(EXISTS (SELECT 1 FROM pg_constraint k WHERE k.conindid = x.indexrelid AND k.contype = 'u') AS INTEGER) AS is_unique_constraint
    FROM pg_index x JOIN pg_class i ON i.oid = x.indexrelid JOIN pg_namespace n ON n.oid = i.relnamespace
    WHERE n.nspname = current_schema();
CREATE OR REPLACE VIEW mssql.index_columns AS
    SELECT x.indrelid AS object_id, x.indexrelid AS index_id, k.attnum AS column_id,
           CAST(CASE WHEN k.ord <= x.indnkeyatts THEN k.ord ELSE 0 END AS INTEGER) AS key_ordinal,
           CAST(k.ord > x.indnkeyatts AS INTEGER) AS is_included_column
    FROM pg_index x JOIN pg_class i ON i.oid = x.indexrelid JOIN pg_namespace n ON n.oid = i.relnamespace,
         unnest(x.indkey) WITH ORDINALITY AS k(attnum, ord)
    WHERE n.nspname = current_schema();

-- The objects with the system's own (none here).
CREATE OR REPLACE VIEW mssql.all_objects AS SELECT * FROM mssql.objects;

-- The old catalogue view of the same objects.
CREATE OR REPLACE VIEW mssql.sysobjects AS
    SELECT name, object_id AS id, CAST(type AS CHAR(2)) AS xtype, 1 AS uid, parent_object_id AS parent_obj,
           create_date AS crdate, CAST(type AS CHAR(2)) AS type
    FROM mssql.objects;

-- The server's databases: PostgreSQL's.
CREATE OR REPLACE VIEW mssql.databases AS
    SELECT CAST(datname AS VARCHAR(128)) AS name, CAST(CAST(oid AS BIGINT) AS INTEGER) AS database_id,
           CAST(NULL AS TIMESTAMP) AS create_date, 0 AS state, CAST('ONLINE' AS VARCHAR(60)) AS state_desc
    FROM pg_database WHERE NOT datistemplate;

-- SQL Server's OBJECT_ID('[db].[dbo].[name]' [, type]): the object of the database's own schema, its name as
-- written or, as SQL Server compares names, without regard to case; #name is a temporary table.
CREATE OR REPLACE FUNCTION mssql.object_id(name VARCHAR, type VARCHAR DEFAULT NULL) RETURNS INTEGER LANGUAGE sql STABLE AS $$
    WITH parts AS (SELECT regexp_replace(regexp_replace(name, '^.*[.]', ''), '^[\["](.*)[\]"]$', '\1') AS object),
    found AS (
        SELECT o.object_id, o.name = p.object AS exact FROM mssql.objects o, parts p
        WHERE lower(o.name) = lower(p.object) AND (type IS NULL OR trim(o.type) = upper(trim(type)))
        UNION ALL
        SELECT CAST(CAST(c.oid AS BIGINT) AS INTEGER), TRUE FROM pg_class c, parts p
        WHERE p.object LIKE '#%' AND c.oid = to_regclass('pg_temp.' || quote_ident(lower(p.object))))
    SELECT object_id FROM found ORDER BY exact DESC LIMIT 1
$$;

-- SQL Server's OBJECTPROPERTY(id, property) for the properties of a table, view or routine; NULL for others.
CREATE OR REPLACE FUNCTION mssql.objectproperty(id INTEGER, property VARCHAR) RETURNS INTEGER LANGUAGE sql STABLE AS $$
    SELECT CASE lower(property)
        WHEN 'isusertable' THEN CASE WHEN trim(o.type) = 'U' THEN 1 ELSE 0 END
        WHEN 'istable' THEN CASE WHEN trim(o.type) = 'U' THEN 1 ELSE 0 END
        WHEN 'isview' THEN CASE WHEN trim(o.type) = 'V' THEN 1 ELSE 0 END
        WHEN 'isprocedure' THEN CASE WHEN trim(o.type) = 'P' THEN 1 ELSE 0 END
        WHEN 'isscalarfunction' THEN CASE WHEN trim(o.type) = 'FN' THEN 1 ELSE 0 END
        WHEN 'ismsshipped' THEN 0 END
    FROM mssql.objects o WHERE o.object_id = id
$$;

-- COL_NAME(object id, column id) and QUOTENAME(name).
CREATE OR REPLACE FUNCTION mssql.col_name(id OID, column_id INTEGER) RETURNS VARCHAR LANGUAGE sql STABLE AS $$
    SELECT CAST(attname AS VARCHAR) FROM pg_attribute WHERE attrelid = id AND attnum = column_id AND NOT attisdropped
$$;
CREATE OR REPLACE FUNCTION mssql.quotename(name VARCHAR) RETURNS VARCHAR LANGUAGE sql IMMUTABLE AS $$
    SELECT CAST('[' || replace(name, ']', ']]') || ']' AS VARCHAR)
$$;

-- EXEC ( @v ) of a statement that a batch builds at run time, as PostgreSQL runs it: ALTER TABLE t DROP CONSTRAINT [name]
-- of a column's default (the column check of the data layer's table tool drops it so, by its name in
-- sys.default_constraints) drops the column's default; any other statement stays as it is.
CREATE OR REPLACE FUNCTION mssql.statement(sql TEXT) RETURNS TEXT LANGUAGE sql STABLE AS $$
    SELECT COALESCE((SELECT format('ALTER TABLE %s ALTER COLUMN %I DROP DEFAULT', m[1], mssql.col_name(d.parent_object_id, d.parent_column_id))
                     FROM regexp_match(sql, '^\s*ALTER\s+TABLE\s+(.+?)\s+DROP\s+CONSTRAINT\s+\[(.*)\]\s*$', 'i') AS m
                     JOIN mssql.default_constraints d ON d.name = replace(m[2], ']]', ']') AND d.parent_object_id = mssql.object_id(m[1])), sql)
$$;

-- Functions of SQL Server that PostgreSQL has under other names or not at all.
CREATE OR REPLACE FUNCTION mssql.getdate() RETURNS TIMESTAMP LANGUAGE sql STABLE AS 'SELECT LOCALTIMESTAMP';
-- SCOPE_IDENTITY(): the key the session's last insert took (its sequence's, as @@IDENTITY reads it; the company has no triggers)
CREATE OR REPLACE FUNCTION mssql.scope_identity() RETURNS BIGINT LANGUAGE sql VOLATILE AS 'SELECT lastval()';
CREATE OR REPLACE FUNCTION mssql.getutcdate() RETURNS TIMESTAMP LANGUAGE sql STABLE AS $$ SELECT CAST(now() AT TIME ZONE 'UTC' AS TIMESTAMP) $$;
-- HASHBYTES('MD5', text): the hash of the text's bytes (the data layer's check that a row is unchanged since it was read)
CREATE OR REPLACE FUNCTION mssql.hashbytes(algorithm VARCHAR, value TEXT) RETURNS BYTEA LANGUAGE sql IMMUTABLE AS $$
    SELECT CASE upper(algorithm) WHEN 'MD5' THEN decode(md5(convert_to(value, 'UTF8')), 'hex') END
$$;
-- DATEADD, DATEDIFF and DATEPART with the date part as text (the rules quote it): day, month, year, hour …
CREATE OR REPLACE FUNCTION mssql.date_unit(part VARCHAR) RETURNS VARCHAR LANGUAGE sql IMMUTABLE AS $$
    SELECT CASE lower(part) WHEN 'yy' THEN 'year' WHEN 'yyyy' THEN 'year' WHEN 'qq' THEN 'quarter' WHEN 'q' THEN 'quarter'
        WHEN 'mm' THEN 'month' WHEN 'm' THEN 'month' WHEN 'dd' THEN 'day' WHEN 'd' THEN 'day' WHEN 'dy' THEN 'doy'
        WHEN 'dayofyear' THEN 'doy' WHEN 'y' THEN 'doy' WHEN 'wk' THEN 'week' WHEN 'ww' THEN 'week' WHEN 'dw' THEN 'dow'
        WHEN 'weekday' THEN 'dow' WHEN 'hh' THEN 'hour' WHEN 'mi' THEN 'minute' WHEN 'n' THEN 'minute' WHEN 'ss' THEN 'second'
        WHEN 's' THEN 'second' WHEN 'ms' THEN 'millisecond' ELSE lower(part) END
$$;
CREATE OR REPLACE FUNCTION mssql.dateadd(part VARCHAR, amount NUMERIC, day TIMESTAMP) RETURNS TIMESTAMP LANGUAGE sql IMMUTABLE AS $$
    SELECT CASE mssql.date_unit(part) WHEN 'quarter' THEN day + amount * INTERVAL '3 month' WHEN 'doy' THEN day + amount * INTERVAL '1 day'
        WHEN 'dow' THEN day + amount * INTERVAL '1 day' ELSE day + amount * CAST('1 ' || mssql.date_unit(part) AS INTERVAL) END
$$;
CREATE OR REPLACE FUNCTION mssql.datediff(part VARCHAR, first TIMESTAMP, last TIMESTAMP) RETURNS INTEGER LANGUAGE sql IMMUTABLE AS $$
    SELECT CAST(CASE mssql.date_unit(part)
        WHEN 'year' THEN extract(year FROM last) - extract(year FROM first)
        WHEN 'quarter' THEN (extract(year FROM last) - extract(year FROM first)) * 4 + extract(quarter FROM last) - extract(quarter FROM first)
        WHEN 'month' THEN (extract(year FROM last) - extract(year FROM first)) * 12 + extract(month FROM last) - extract(month FROM first)
        WHEN 'week' THEN (CAST(last AS DATE) - extract(dow FROM last)::int - (CAST(first AS DATE) - extract(dow FROM first)::int)) / 7
        WHEN 'hour' THEN floor(extract(epoch FROM date_trunc('hour', last) - date_trunc('hour', first)) / 3600)
        WHEN 'minute' THEN floor(extract(epoch FROM date_trunc('minute', last) - date_trunc('minute', first)) / 60)
        WHEN 'second' THEN floor(extract(epoch FROM date_trunc('second', last) - date_trunc('second', first)))
        WHEN 'millisecond' THEN floor(extract(epoch FROM last - first) * 1000)
        ELSE CAST(last AS DATE) - CAST(first AS DATE) END AS INTEGER)
$$;
CREATE OR REPLACE FUNCTION mssql.datepart(part VARCHAR, day TIMESTAMP) RETURNS INTEGER LANGUAGE sql IMMUTABLE AS $$
    SELECT CAST(CASE mssql.date_unit(part) WHEN 'dow' THEN extract(dow FROM day) + 1 ELSE date_part(mssql.date_unit(part), day) END AS INTEGER)
$$;
-- INDEXPROPERTY(object, index, property): PostgreSQL keeps no statistics as indexes (IsAutoStatistics 0).
CREATE OR REPLACE FUNCTION mssql.indexproperty(id OID, name VARCHAR, property VARCHAR) RETURNS INTEGER LANGUAGE sql STABLE AS $$
    SELECT CASE lower(property) WHEN 'isautostatistics' THEN 0 WHEN 'isstatistics' THEN 0 END
$$;
-- MIDALIN(x), the mean of a group's values (NULL left out): of integers an integer cut towards 0, as SQL Server gives it
CREATE OR REPLACE FUNCTION mssql.midalin_add(state NUMERIC[], value ANYELEMENT) RETURNS NUMERIC[] LANGUAGE sql IMMUTABLE AS $$
    SELECT CASE WHEN value IS NULL THEN state ELSE ARRAY[state[1] + CAST(value AS NUMERIC), state[2] + 1] END
$$;
CREATE OR REPLACE FUNCTION mssql.midalin_mean(state NUMERIC[]) RETURNS NUMERIC LANGUAGE sql IMMUTABLE AS 'SELECT state[1] / NULLIF(state[2], 0)';
CREATE OR REPLACE FUNCTION mssql.midalin_whole(state NUMERIC[]) RETURNS BIGINT LANGUAGE sql IMMUTABLE AS 'SELECT CAST(trunc(state[1] / NULLIF(state[2], 0)) AS BIGINT)';
CREATE OR REPLACE AGGREGATE mssql.midalin(INTEGER) (SFUNC = mssql.midalin_add, STYPE = NUMERIC[], FINALFUNC = mssql.midalin_whole, INITCOND = '{0,0}');
CREATE OR REPLACE AGGREGATE mssql.midalin(BIGINT) (SFUNC = mssql.midalin_add, STYPE = NUMERIC[], FINALFUNC = mssql.midalin_whole, INITCOND = '{0,0}');
CREATE OR REPLACE AGGREGATE mssql.midalin(NUMERIC) (SFUNC = mssql.midalin_add, STYPE = NUMERIC[], FINALFUNC = mssql.midalin_mean, INITCOND = '{0,0}');
CREATE OR REPLACE AGGREGATE mssql.midalin(DOUBLE PRECISION) (SFUNC = mssql.midalin_add, STYPE = NUMERIC[], FINALFUNC = mssql.midalin_mean, INITCOND = '{0,0}');
CREATE OR REPLACE FUNCTION mssql.len(value TEXT) RETURNS INTEGER LANGUAGE sql IMMUTABLE AS 'SELECT length(rtrim(value))';
-- CHARINDEX(find, search [, start]): the position of find in search from start on, 0 when it is not there
CREATE OR REPLACE FUNCTION mssql.charindex(find TEXT, search TEXT, start INTEGER DEFAULT 1) RETURNS INTEGER LANGUAGE sql IMMUTABLE AS $$
    SELECT CASE strpos(substr(search, greatest(start, 1)), find) WHEN 0 THEN 0 ELSE strpos(substr(search, greatest(start, 1)), find) + greatest(start, 1) - 1 END
$$;
CREATE OR REPLACE FUNCTION mssql.db_name() RETURNS VARCHAR LANGUAGE sql STABLE AS 'SELECT CAST(current_database() AS VARCHAR)';
CREATE OR REPLACE FUNCTION mssql.schema_name() RETURNS VARCHAR LANGUAGE sql IMMUTABLE AS $$ SELECT CAST('dbo' AS VARCHAR) $$;
CREATE OR REPLACE FUNCTION mssql.db_id(name VARCHAR DEFAULT NULL) RETURNS INTEGER LANGUAGE sql STABLE AS $$
    SELECT database_id FROM mssql.databases WHERE name = COALESCE($1, current_database())
$$;

-- The catalogue views of INFORMATION_SCHEMA, their columns in SQL Server's upper case; the database's own
-- schema is dbo.
CREATE OR REPLACE VIEW "INFORMATION_SCHEMA"."TABLES" AS
    SELECT CAST(current_database() AS VARCHAR(128)) AS "TABLE_CATALOG", CAST('dbo' AS VARCHAR(128)) AS "TABLE_SCHEMA",
           CAST(c.relname AS VARCHAR(128)) AS "TABLE_NAME",
           CAST(CASE WHEN c.relkind IN ('v', 'm') THEN 'VIEW' ELSE 'BASE TABLE' END AS VARCHAR(10)) AS "TABLE_TYPE"
    FROM pg_class c JOIN pg_namespace n ON n.oid = c.relnamespace
    WHERE n.nspname = current_schema() AND c.relkind IN ('r', 'p', 'v', 'm');

CREATE OR REPLACE VIEW "INFORMATION_SCHEMA"."COLUMNS" AS
    SELECT CAST(current_database() AS VARCHAR(128)) AS "TABLE_CATALOG", CAST('dbo' AS VARCHAR(128)) AS "TABLE_SCHEMA",
           CAST(c.relname AS VARCHAR(128)) AS "TABLE_NAME", CAST(a.attname AS VARCHAR(128)) AS "COLUMN_NAME",
           CAST(a.attnum AS INTEGER) AS "ORDINAL_POSITION",
           CAST('(' || pg_get_expr(d.adbin, d.adrelid) || ')' AS VARCHAR(4000)) AS "COLUMN_DEFAULT",
           CAST(CASE WHEN a.attnotnull THEN 'NO' ELSE 'YES' END AS VARCHAR(3)) AS "IS_NULLABLE",
           mssql.type_name(a.atttypid, a.attcollation) AS "DATA_TYPE",
           mssql.type_length(a.atttypid, a.atttypmod) AS "CHARACTER_MAXIMUM_LENGTH",
           CASE WHEN mssql.type_length(a.atttypid, a.atttypmod) > 0 AND mssql.type_name(a.atttypid, a.attcollation) LIKE 'n%'
                THEN 2 * mssql.type_length(a.atttypid, a.atttypmod) ELSE mssql.type_length(a.atttypid, a.atttypmod) END
               AS "CHARACTER_OCTET_LENGTH",
           CAST(CASE mssql.type_name(a.atttypid, a.attcollation) WHEN 'int' THEN 10 WHEN 'smallint' THEN 5 WHEN 'bigint' THEN 19
                WHEN 'float' THEN 53 WHEN 'real' THEN 24
                WHEN 'numeric' THEN CASE WHEN a.atttypmod > 4 THEN (a.atttypmod - 4) >> 16 END END AS SMALLINT) AS "NUMERIC_PRECISION",
           CAST(CASE WHEN mssql.type_name(a.atttypid, a.attcollation) IN ('int', 'smallint', 'bigint') THEN 0
                WHEN mssql.type_name(a.atttypid, a.attcollation) = 'numeric' AND a.atttypmod > 4 THEN (a.atttypmod - 4) & 65535 END AS INTEGER) AS "NUMERIC_SCALE",
           CAST(CASE WHEN mssql.type_name(a.atttypid, a.attcollation) = 'datetime' THEN 3 END AS SMALLINT) AS "DATETIME_PRECISION"
    FROM pg_class c JOIN pg_namespace n ON n.oid = c.relnamespace
    JOIN pg_attribute a ON a.attrelid = c.oid AND a.attnum > 0 AND NOT a.attisdropped
    LEFT JOIN pg_attrdef d ON d.adrelid = c.oid AND d.adnum = a.attnum
    WHERE n.nspname = current_schema() AND c.relkind IN ('r', 'p', 'v', 'm');

CREATE OR REPLACE VIEW "INFORMATION_SCHEMA"."VIEWS" AS
    SELECT CAST(current_database() AS VARCHAR(128)) AS "TABLE_CATALOG", CAST('dbo' AS VARCHAR(128)) AS "TABLE_SCHEMA",
           CAST(c.relname AS VARCHAR(128)) AS "TABLE_NAME", CAST(pg_get_viewdef(c.oid) AS VARCHAR(4000)) AS "VIEW_DEFINITION",
           CAST('NONE' AS VARCHAR(7)) AS "CHECK_OPTION", CAST('NO' AS VARCHAR(2)) AS "IS_UPDATABLE"
    FROM pg_class c JOIN pg_namespace n ON n.oid = c.relnamespace
    WHERE n.nspname = current_schema() AND c.relkind IN ('v', 'm');

CREATE OR REPLACE VIEW "INFORMATION_SCHEMA"."ROUTINES" AS
    SELECT CAST(current_database() AS VARCHAR(128)) AS "SPECIFIC_CATALOG", CAST('dbo' AS VARCHAR(128)) AS "SPECIFIC_SCHEMA",
           CAST(p.proname AS VARCHAR(128)) AS "SPECIFIC_NAME", CAST(current_database() AS VARCHAR(128)) AS "ROUTINE_CATALOG",
           CAST('dbo' AS VARCHAR(128)) AS "ROUTINE_SCHEMA", CAST(p.proname AS VARCHAR(128)) AS "ROUTINE_NAME",
           CAST(CASE p.prokind WHEN 'p' THEN 'PROCEDURE' ELSE 'FUNCTION' END AS VARCHAR(20)) AS "ROUTINE_TYPE",
           CASE p.prokind WHEN 'p' THEN NULL ELSE mssql.type_name(p.prorettype, 0) END AS "DATA_TYPE",
           CAST(p.prosrc AS VARCHAR(4000)) AS "ROUTINE_DEFINITION",
           CAST(NULL AS TIMESTAMP) AS "CREATED", CAST(NULL AS TIMESTAMP) AS "LAST_ALTERED"
    FROM pg_proc p JOIN pg_namespace n ON n.oid = p.pronamespace
    WHERE n.nspname = current_schema();

GRANT USAGE ON SCHEMA mssql, "INFORMATION_SCHEMA" TO PUBLIC;
GRANT SELECT ON ALL TABLES IN SCHEMA mssql, "INFORMATION_SCHEMA" TO PUBLIC;
