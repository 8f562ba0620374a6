-- Every item set on a storage location (TORDENIA_SLIT, not canceled), with its warehouse
-- (TordeniaWhsCode, TORDENIA_OSEL) and the location's pick sequence (PickSequence, TORDENIA_OSSL),
-- its minimum, maximum and replenishment multiple (ReplenishQty), the stock on the location
-- (QtyOnStorLoc, TORDENIA_INVT), what open replenishment move orders of type R bring there
-- (QtyOnRepOrder, TORDENIA_MOHE/MOLI) and what open pick-list lines ask from there (OpenQuantity,
-- TORDENIA_PLHE/PLLI).
SELECT S0."ParentCode" AS "StorLocCode", S0."ItemCode", L0."TordeniaWhsCode", COALESCE(L1."Sequence", 0) AS "PickSequence",
	COALESCE(S0."MinNumberOfItems", 0) AS "MinNumberOfItems", COALESCE(S0."MaxNumberOfItems", 0) AS "MaxNumberOfItems",
	COALESCE(S0."NumberOfItemsToReplenish", 0) AS "ReplenishQty",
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
LEFT OUTER JOIN "TORDENIA_OSSL" L1 ON L1."Code" = S0."ParentCode"
WHERE COALESCE(S0."Canceled", 'N') = 'N'
