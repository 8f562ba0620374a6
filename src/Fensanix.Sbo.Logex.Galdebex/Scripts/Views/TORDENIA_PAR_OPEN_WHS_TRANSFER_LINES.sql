-- Open lines of open stock transfer requests (OWTQ/WTQ1), one row per line, for Galdebex's pick list robot: the
-- product warehouse (TORDENIA_OSWH) of the line's from-warehouse, where the robot proposes the picking, and the
-- line's to-warehouse.
SELECT H."DocEntry", L."LineNum", H."ObjType", H."CardCode", H."CardName", H."DocDueDate", L."ItemCode",
	W."Code" AS "TordeniaWhsCode", L."WhsCode" AS "ToWhsSAP"
FROM "OWTQ" H
	INNER JOIN "WTQ1" L ON L."DocEntry" = H."DocEntry"
	INNER JOIN "TORDENIA_OSWH" W ON W."SboWhsCode" = L."FromWhsCod"
WHERE H."DocStatus" = 'O' AND L."LineStatus" = 'O'
