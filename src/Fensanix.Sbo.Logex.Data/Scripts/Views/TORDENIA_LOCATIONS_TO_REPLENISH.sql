-- The pick locations to replenish: each item set on a storage location (TORDENIA_SLIT, not canceled)
-- whose stock there (QtyOnStorLoc, TORDENIA_INVT) with what open replenishment move orders bring there
-- (QtyOnRepOrder: open quantity of the open lines of open move orders of type R, TORDENIA_MOHE/MOLI) is
-- below its minimum, or below what the open pick-list lines ask from there (PickListQuantity,
-- TORDENIA_PLHE/PLLI). QtyToReplenish fills it up to its maximum; QtyToReplenishPickList covers the
-- pick lists; ReplenishQty is the item's replenishment multiple on the location.
SELECT R."StorLocCode", R."ItemCode", R."MinNumberOfItems", R."MaxNumberOfItems", R."ReplenishQty",
	R."QtyOnStorLoc", R."QtyOnRepOrder", R."PickListQuantity",
	R."MaxNumberOfItems" - R."QtyOnStorLoc" - R."QtyOnRepOrder" AS "QtyToReplenish",
	R."PickListQuantity" - R."QtyOnStorLoc" - R."QtyOnRepOrder" AS "QtyToReplenishPickList"
FROM (
	SELECT S0."ParentCode" AS "StorLocCode", S0."ItemCode",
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
			AND P1."StorLocCode" = S0."ParentCode" AND P1."ItemCode" = S0."ItemCode") AS "PickListQuantity"
	FROM "TORDENIA_SLIT" S0
	WHERE COALESCE(S0."Canceled", 'N') = 'N'
) R
WHERE R."QtyOnStorLoc" + R."QtyOnRepOrder" < R."MinNumberOfItems"
	OR R."QtyOnStorLoc" + R."QtyOnRepOrder" < R."PickListQuantity"
