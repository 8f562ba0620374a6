-- CalvaRex's replenishment, rack pick to dynamic pick: the items set on the locations of type DYNAMIC (TORDENIA_SLIT on a
-- TORDENIA_OSSL location of that type, not canceled, with a replenishment multiple ReplenishQty) whose stock there
-- (QtyOnStorLoc, TORDENIA_INVT) with what open replenishment move orders bring there (QtyOnMovOrder: open quantity of the
-- open lines of open move orders of type R, TORDENIA_MOHE/MOLI) is below their minimum.
SELECT R."ItemCode", R."StorLocCode", R."MinNumberOfItems", R."ReplenishQty", R."QtyOnStorLoc", R."QtyOnMovOrder"
FROM (
	SELECT S0."ItemCode", S0."ParentCode" AS "StorLocCode", COALESCE(S0."MinNumberOfItems", 0) AS "MinNumberOfItems",
		S0."NumberOfItemsToReplenish" AS "ReplenishQty",
		(SELECT COALESCE(SUM(I0."Quantity"), 0) FROM "TORDENIA_INVT" I0
			WHERE I0."StorLocCode" = S0."ParentCode" AND I0."ItemCode" = S0."ItemCode") AS "QtyOnStorLoc",
		(SELECT COALESCE(SUM(M1."OpenQty"), 0) FROM "TORDENIA_MOHE" M0
			INNER JOIN "TORDENIA_MOLI" M1 ON M1."DocEntry" = M0."DocEntry"
			WHERE M0."MoveOrderType" = 'R' AND M0."DocStatus" = 'O' AND M1."LineStatus" = 'O'
			AND M1."DestStorLocCode" = S0."ParentCode" AND M1."ItemCode" = S0."ItemCode") AS "QtyOnMovOrder"
	FROM "TORDENIA_SLIT" S0
	INNER JOIN "TORDENIA_OSSL" L0 ON L0."Code" = S0."ParentCode" AND L0."LocationType" = 'DYNAMIC'
	WHERE COALESCE(S0."Canceled", 'N') = 'N' AND S0."NumberOfItemsToReplenish" > 0
) R
WHERE R."QtyOnStorLoc" + R."QtyOnMovOrder" < R."MinNumberOfItems"
