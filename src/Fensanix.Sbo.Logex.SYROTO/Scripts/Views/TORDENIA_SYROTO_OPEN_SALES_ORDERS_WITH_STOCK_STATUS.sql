-- Open sales orders, one row per order, with the product's warehouse of their open lines and whether the
-- warehouses hold the open quantity of every open line ('Y') or not ('N'). The pick list robot makes a
-- proposal for each.
-- SQL Server's form: the view's query as SYROTO's set-up hands it to the connection's CreateUpdateView on its SQL Server company.
SELECT
    T0."DocEntry",
    T0."ObjType",
    T0."CardCode",
    T0."DocDueDate",
    MIN(T2."Code") AS "TordeniaWhsCode",
    CASE WHEN MIN(CASE WHEN ISNULL(T3."OnHand", 0) >= T1."OpenQty" THEN 1 ELSE 0 END) = 1 THEN 'Y' ELSE 'N' END AS "StockStatus"
FROM "ORDR" T0
INNER JOIN "RDR1" T1 ON T1."DocEntry" = T0."DocEntry" AND T1."LineStatus" = 'O'
INNER JOIN "TORDENIA_OSWH" T2 ON T2."SboWhsCode" = T1."WhsCode"
LEFT JOIN "OITW" T3 ON T3."ItemCode" = T1."ItemCode" AND T3."WhsCode" = T1."WhsCode"
WHERE T0."DocStatus" = 'O'
GROUP BY T0."DocEntry", T0."ObjType", T0."CardCode", T0."DocDueDate"
