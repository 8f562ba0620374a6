-- The items to replenish per product warehouse (TordeniaWhsCode, TORDENIA_OSEL of the pick locations): each
-- item set on the warehouse's storage locations (TORDENIA_SLIT, not canceled) with the sum of their maximums
-- (MaximumQuantityOnPickLocations), the stock on them (QuantityOnPickLocation, TORDENIA_INVT), what open
-- replenishment move orders of type R bring there (QuantityOnOrder, TORDENIA_MOHE/MOLI), what open pick-list
-- lines ask from them (OpenQuantityOnPickList, TORDENIA_PLHE/PLLI) and its sales of the last 30 days from the
-- ERP warehouses of the product warehouse (EstimatedSalesQuantityByMonth, delivered quantities, ODLN/DLN1).
SELECT R."ItemCode", R."TordeniaWhsCode", SUM(R."MaxNumberOfItems") AS "MaximumQuantityOnPickLocations",
	SUM(R."QtyOnStorLoc") AS "QuantityOnPickLocation", SUM(R."QtyOnRepOrder") AS "QuantityOnOrder",
	SUM(R."OpenQuantity") AS "OpenQuantityOnPickList",
	(SELECT COALESCE(SUM(D1."Quantity"), 0) FROM "ODLN" D0
		INNER JOIN "DLN1" D1 ON D1."DocEntry" = D0."DocEntry"
		INNER JOIN "TORDENIA_OSWH" W0 ON W0."SboWhsCode" = D1."WhsCode"
		WHERE D1."ItemCode" = R."ItemCode" AND W0."Code" = R."TordeniaWhsCode"
		AND D0."DocDate" >= ADD_DAYS(CURRENT_DATE, -30)) AS "EstimatedSalesQuantityByMonth"
FROM (
	SELECT S0."ItemCode", L0."TordeniaWhsCode", COALESCE(S0."MaxNumberOfItems", 0) AS "MaxNumberOfItems",
		(SELECT COALESCE(SUM(I0."Quantity"), 0) FROM "TORDENIA_INVT" I0
			WHERE I0."StorLocCode" = S0."ParentCode" AND I0."ItemCode" = S0."ItemCode") AS "QtyOnStorLoc",
		(SELECT COALESCE(SUM(M1."OpenQty"), 0) FROM "TORDENIA_MOHE" M0
			INNER JOIN "TORDENIA_MOLI" M1 ON M1."DocEntry" = M0."DocEntry"
			WHERE M0."MoveOrderType" = 'R' AND M0."DocStatus" = 'O' AND M1."LineStatus" = 'O'
			AND M1."DestStorLocCode" = S0."ParentCode" AND M1."ItemCode" = S0."ItemCode") AS "QtyOnRepOrder",
		(SELECT COALESCE(SUM(P1."OpenQty"), 0) FROM "TORDENIA_PLHE" P0
			INNER JOIN "TORDENIA_PLLI" P1 ON P1."DocEntry" = P0."DocEntry"
			WHERE P0."DocStatus" = 'O' AND P1."LineStatus" = 'O'
			AND P1."StorLocCode" = S0."ParentCode" AND P1."ItemCode" = S0."ItemCode") AS "OpenQuantity"
	FROM "TORDENIA_SLIT" S0
	INNER JOIN "TORDENIA_OSEL" L0 ON L0."Code" = S0."ParentCode"
	WHERE COALESCE(S0."Canceled", 'N') = 'N'
) R
GROUP BY R."ItemCode", R."TordeniaWhsCode"
