-- The tables a history configuration can be made for: the product's tables and the company's user tables.
SELECT T0."TABLE_NAME" AS "TableName", T0."TABLE_NAME" AS "TableDescription"
FROM "SYS"."TABLES" T0
WHERE T0."SCHEMA_NAME" = CURRENT_SCHEMA AND T0."IS_USER_DEFINED_TYPE" = 'FALSE' AND T0."TABLE_NAME" LIKE 'TORDENIA!_%' ESCAPE '!'
UNION ALL
SELECT '@' || T1."TableName" AS "TableName", T1."Descr" AS "TableDescription"
FROM "OUTB" T1
