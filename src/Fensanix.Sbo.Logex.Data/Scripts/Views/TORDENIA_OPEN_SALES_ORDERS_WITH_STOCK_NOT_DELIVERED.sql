-- The open sales orders screen "with stock": each open sales order per product warehouse of its open lines
-- of managed items (ObjType, DocEntry, DocNum, CardCode, CardName, DocDueDate, TordeniaWhsCode) whose open
-- quantity on every such line the warehouse's stock that no lock holds covers, so that it can be delivered.
SELECT O."ObjType", O."DocEntry", O."DocNum", O."CardCode", O."CardName", O."DocDueDate", O."TordeniaWhsCode"
FROM (
	SELECT H."ObjType", H."DocEntry", H."DocNum", H."CardCode", H."CardName", H."DocDueDate", W."Code" AS "TordeniaWhsCode",
		L."OpenInvQty" AS "OpenQuantity",
		(SELECT COALESCE(SUM(V."Quantity"), 0) FROM "TORDENIA_INVT" V
			INNER JOIN "TORDENIA_OSEL" E ON E."Code" = V."StorLocCode"
			WHERE V."ItemCode" = L."ItemCode" AND E."TordeniaWhsCode" = W."Code")
		- (SELECT COALESCE(SUM(K."Quantity"), 0) FROM "TORDENIA_INLD" K
			WHERE K."ItemCode" = L."ItemCode" AND K."TordeniaWhsCode" = W."Code") AS "FreeQuantity"
	FROM "ORDR" H
	INNER JOIN "RDR1" L ON L."DocEntry" = H."DocEntry"
	INNER JOIN "OITM" I ON I."ItemCode" = L."ItemCode" AND I."U_TORDENIA_IMBP" = 'Y'
	INNER JOIN "TORDENIA_OSWH" W ON W."SboWhsCode" = L."WhsCode"
	WHERE H."DocStatus" = 'O' AND L."LineStatus" = 'O'
) O
GROUP BY O."ObjType", O."DocEntry", O."DocNum", O."CardCode", O."CardName", O."DocDueDate", O."TordeniaWhsCode"
HAVING MAX(CASE WHEN O."OpenQuantity" <= O."FreeQuantity" THEN 0 ELSE 1 END) = 0
