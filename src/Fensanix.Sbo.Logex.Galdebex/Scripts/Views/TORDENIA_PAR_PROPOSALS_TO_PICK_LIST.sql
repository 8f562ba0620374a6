-- Open pick list proposals (not yet made into a pick list, which closes them), one row per proposal and product
-- warehouse (TORDENIA_OSWH) of the stock transfer request lines' from-warehouse they propose.
SELECT DISTINCT P."DocEntry", W."Code" AS "TordeniaWhsCode"
FROM "TORDENIA_PLPH" P
	INNER JOIN "TORDENIA_PLPL" L ON L."DocEntry" = P."DocEntry"
	INNER JOIN "WTQ1" R ON R."DocEntry" = L."BaseEntry" AND R."LineNum" = L."BaseLine" AND R."ObjType" = L."BaseType"
	INNER JOIN "TORDENIA_OSWH" W ON W."SboWhsCode" = R."FromWhsCod"
WHERE P."DocStatus" = 'O' AND P."Canceled" = 'N'
