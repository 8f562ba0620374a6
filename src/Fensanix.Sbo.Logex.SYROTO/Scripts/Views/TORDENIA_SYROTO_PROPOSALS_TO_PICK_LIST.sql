-- Open pick list proposals (not yet made into a pick list, which closes them), one row per proposal and
-- product warehouse of the sales order lines they propose.
-- SQL Server's form: the view's query as SYROTO's set-up hands it to the connection's CreateUpdateView on its SQL Server company.
SELECT DISTINCT
    T0."DocEntry",
    T0."CardCode",
    T3."Code" AS "TordeniaWhsCode"
FROM "TORDENIA_PLPH" T0
INNER JOIN "TORDENIA_PLPL" T1 ON T1."DocEntry" = T0."DocEntry"
INNER JOIN "RDR1" T2 ON T2."DocEntry" = T1."BaseEntry" AND T2."LineNum" = T1."BaseLine" AND T2."ObjType" = T1."BaseType"
INNER JOIN "TORDENIA_OSWH" T3 ON T3."SboWhsCode" = T2."WhsCode"
WHERE T0."DocStatus" = 'O' AND T0."Canceled" = 'N'
