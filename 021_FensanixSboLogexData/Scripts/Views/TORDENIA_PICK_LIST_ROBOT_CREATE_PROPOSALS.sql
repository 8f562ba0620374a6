-- The pick-list robot's sales order lines to propose: each open line of a managed item (ObjType, DocEntry, LineNum)
-- of an open sales order, with the order's due date and customer and the line's product warehouse (TordeniaWhsCode),
-- when the warehouse's stock that no lock holds covers the open quantity of every such line of the order there and
-- no open pick list proposal or pick list holds the line yet.
SELECT O."ObjType", O."DocEntry", O."LineNum", O."DocDueDate", O."TordeniaWhsCode", O."CardCode"
FROM (
	SELECT H."ObjType", H."DocEntry", L."LineNum", H."DocDueDate", H."CardCode", W."Code" AS "TordeniaWhsCode",
		L."OpenInvQty" AS "OpenQuantity",
		(SELECT COALESCE(SUM(V."Quantity"), 0) FROM "TORDENIA_INVT" V
			INNER JOIN "TORDENIA_OSEL" E ON E."Code" = V."StorLocCode"
			WHERE V."ItemCode" = L."ItemCode" AND E."TordeniaWhsCode" = W."Code")
		- (SELECT COALESCE(SUM(K."Quantity"), 0) FROM "TORDENIA_INLD" K
			WHERE K."ItemCode" = L."ItemCode" AND K."TordeniaWhsCode" = W."Code") AS "FreeQuantity",
		CASE WHEN EXISTS (SELECT 1 FROM "TORDENIA_PLPL" P WHERE P."BaseType" = H."ObjType" AND P."BaseEntry" = H."DocEntry" AND P."BaseLine" = L."LineNum" AND P."LineStatus" = 'O')
			OR EXISTS (SELECT 1 FROM "TORDENIA_PLLI" P WHERE P."BaseType" = H."ObjType" AND P."BaseEntry" = H."DocEntry" AND P."BaseLine" = L."LineNum" AND P."LineStatus" = 'O')
			THEN 1 ELSE 0 END AS "Proposed"
	FROM "ORDR" H
	INNER JOIN "RDR1" L ON L."DocEntry" = H."DocEntry"
	INNER JOIN "OITM" I ON I."ItemCode" = L."ItemCode" AND I."U_TORDENIA_IMBP" = 'Y'
	INNER JOIN "TORDENIA_OSWH" W ON W."SboWhsCode" = L."WhsCode"
	WHERE H."DocStatus" = 'O' AND L."LineStatus" = 'O'
) O
WHERE O."Proposed" = 0
	AND NOT EXISTS (SELECT 1 FROM "ORDR" H2 INNER JOIN "RDR1" L2 ON L2."DocEntry" = H2."DocEntry"
		INNER JOIN "OITM" I2 ON I2."ItemCode" = L2."ItemCode" AND I2."U_TORDENIA_IMBP" = 'Y'
		INNER JOIN "TORDENIA_OSWH" W2 ON W2."SboWhsCode" = L2."WhsCode"
		WHERE H2."DocEntry" = O."DocEntry" AND W2."Code" = O."TordeniaWhsCode" AND L2."LineStatus" = 'O'
			AND L2."OpenInvQty" > (SELECT COALESCE(SUM(V."Quantity"), 0) FROM "TORDENIA_INVT" V
					INNER JOIN "TORDENIA_OSEL" E ON E."Code" = V."StorLocCode"
					WHERE V."ItemCode" = L2."ItemCode" AND E."TordeniaWhsCode" = W2."Code")
				- (SELECT COALESCE(SUM(K."Quantity"), 0) FROM "TORDENIA_INLD" K
					WHERE K."ItemCode" = L2."ItemCode" AND K."TordeniaWhsCode" = W2."Code"))
