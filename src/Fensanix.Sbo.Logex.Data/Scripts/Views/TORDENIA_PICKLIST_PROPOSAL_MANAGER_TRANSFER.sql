-- The pick-list proposal manager's transfer grid: the open lines of open inventory transfer requests (OWTQ/WTQ1) on items
-- the product manages, with what is still to be put on a pick-list proposal (QuantityToPropose: the
-- line's open quantity less the open quantity of the lines of open proposals made from it,
-- TORDENIA_PLPH/PLPL), when that is more than zero. The manager filters on ItemCode, CardCode,
-- ItmsGrpCod, WhsCode (the warehouse it goes to) and DocDueDate, and opens the document by ObjType and DocEntry.
SELECT T."ObjType", T."DocEntry", T."DocNum", T."LineNum", T."CardCode", T."CardName", T."DocDueDate", T."DocLineShipDate",
	T."ItemCode", T."Dscription", T."ItmsGrpCod", T."FromWhsCod", T."WhsCode", T."OpenQty", T."QuantityOnProposals",
	T."OpenQty" - T."QuantityOnProposals" AS "QuantityToPropose", T."unitMsr"
FROM (
	SELECT H."ObjType", H."DocEntry", H."DocNum", L."LineNum", H."CardCode", H."CardName", H."DocDueDate",
		L."ShipDate" AS "DocLineShipDate", L."ItemCode", L."Dscription", I."ItmsGrpCod", L."WhsCode", L."FromWhsCod", L."OpenQty", L."unitMsr",
		(SELECT COALESCE(SUM(P1."OpenQty"), 0) FROM "TORDENIA_PLPH" P0
			INNER JOIN "TORDENIA_PLPL" P1 ON P1."DocEntry" = P0."DocEntry"
			WHERE P0."DocStatus" = 'O' AND P1."LineStatus" = 'O'
			AND P1."BaseType" = H."ObjType" AND P1."BaseEntry" = H."DocEntry" AND P1."BaseLine" = L."LineNum") AS "QuantityOnProposals"
	FROM "OWTQ" H
	INNER JOIN "WTQ1" L ON L."DocEntry" = H."DocEntry"
	INNER JOIN "OITM" I ON I."ItemCode" = L."ItemCode" AND I."U_TORDENIA_IMBP" = 'Y'
	WHERE H."DocStatus" = 'O' AND L."LineStatus" = 'O'
) T
WHERE T."OpenQty" - T."QuantityOnProposals" > 0
