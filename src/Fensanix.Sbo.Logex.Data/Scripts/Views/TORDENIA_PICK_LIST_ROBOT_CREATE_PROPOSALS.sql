-- The pick-list robot's sales orders to propose: each open sales order per product warehouse (ObjType, DocEntry,
-- DocDueDate, TordeniaWhsCode, CardCode) whose open lines of managed items the warehouse's stock that no lock holds
-- covers and that no open pick list proposal or pick list holds yet (a pick list line made from a proposal holds
-- the proposal line's order).
SELECT O."ObjType", O."DocEntry", O."DocDueDate", O."TordeniaWhsCode", O."CardCode"
FROM (
	SELECT H."ObjType", H."DocEntry", H."DocDueDate", H."CardCode", W."Code" AS "TordeniaWhsCode",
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
		AND NOT EXISTS (SELECT 1 FROM "TORDENIA_PLPL" P WHERE P."BaseType" = H."ObjType" AND P."BaseEntry" = H."DocEntry" AND P."LineStatus" = 'O')
		AND NOT EXISTS (SELECT 1 FROM "TORDENIA_PLLI" P
			LEFT JOIN "TORDENIA_PLPL" Q ON P."BaseType" = 'TORDENIA_PLPH' AND Q."DocEntry" = P."BaseEntry" AND Q."LineNum" = P."BaseLine"
			WHERE COALESCE(Q."BaseType", P."BaseType") = H."ObjType" AND COALESCE(Q."BaseEntry", P."BaseEntry") = H."DocEntry" AND P."LineStatus" = 'O')
) O
GROUP BY O."ObjType", O."DocEntry", O."DocDueDate", O."TordeniaWhsCode", O."CardCode"
HAVING MAX(CASE WHEN O."OpenQuantity" <= O."FreeQuantity" THEN 0 ELSE 1 END) = 0
