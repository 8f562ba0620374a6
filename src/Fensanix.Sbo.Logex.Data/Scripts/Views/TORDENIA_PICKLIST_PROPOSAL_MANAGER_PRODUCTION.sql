-- The pick-list proposal manager's production grid: the released production orders (OWOR, status R)
-- and their component lines (WOR1) on items the product manages, issued manually, with what is still
-- to be put on a pick-list proposal (QuantityToPropose: planned less issued quantity, less the open
-- quantity of the lines of open proposals made from the line, TORDENIA_PLPH/PLPL), when that is more
-- than zero; ProductionLineCode is the order's production line (U_TORDENIA_PLCD), ItemCode the
-- component. The manager filters on ItemCode, CardCode, ItmsGrpCod, WhsCode and DocDueDate.
SELECT T."ObjType", T."DocEntry", T."DocNum", T."LineNum", T."Status", T."CardCode", T."DocDueDate", T."ProductionLineCode",
	T."ProductCode", T."ProdName", T."ItemCode", T."ItmsGrpCod", T."WhsCode", T."OpenQty", T."QuantityOnProposals",
	T."OpenQty" - T."QuantityOnProposals" AS "QuantityToPropose"
FROM (
	SELECT H."ObjType", H."DocEntry", H."DocNum", L."LineNum", H."Status", H."CardCode", H."DueDate" AS "DocDueDate",
		H."U_TORDENIA_PLCD" AS "ProductionLineCode", H."ItemCode" AS "ProductCode", H."ProdName", L."ItemCode", I."ItmsGrpCod",
		L."wareHouse" AS "WhsCode", L."PlannedQty" - COALESCE(L."IssuedQty", 0) AS "OpenQty",
		(SELECT COALESCE(SUM(P1."OpenQty"), 0) FROM "TORDENIA_PLPH" P0
			INNER JOIN "TORDENIA_PLPL" P1 ON P1."DocEntry" = P0."DocEntry"
			WHERE P0."DocStatus" = 'O' AND P1."LineStatus" = 'O'
			AND P1."BaseType" = H."ObjType" AND P1."BaseEntry" = H."DocEntry" AND P1."BaseLine" = L."LineNum") AS "QuantityOnProposals"
	FROM "OWOR" H
	INNER JOIN "WOR1" L ON L."DocEntry" = H."DocEntry"
	INNER JOIN "OITM" I ON I."ItemCode" = L."ItemCode" AND I."U_TORDENIA_IMBP" = 'Y'
	WHERE H."Status" = 'R' AND COALESCE(L."IssueType", 'M') = 'M'
) T
WHERE T."OpenQty" - T."QuantityOnProposals" > 0
