-- The free stock: each row of the inventory totals (TORDENIA_INVT, all its columns) with the quantity
-- in stock and the quantity locked (TORDENIA_INLD, by its locking level) at four levels, and what is
-- free at each: Detail (the row itself: item, location, LUID, batch and quality status; level D),
-- LUID (the item on the row's logistic unit; level L), Batch (the item's batch; level B) and Item (the
-- item in the row's quality status; level Q). ActualFreeQuantity is the least of the four free
-- quantities, never below zero.
SELECT T."InternalKey", T."ItemCode", T."StorLocCode", T."SerialNum", T."LogUnitIdentKey", T."Quantity", T."SSCC",
	T."QualityStatusCode", T."QuantityUom2", T."Uom2", T."Uom", T."ItemTransactionalInfoKey",
	T."InventoryQuantityDetail", T."InventoryQuantityLUID", T."InventoryQuantityBatch", T."InventoryQuantityItem",
	T."LockedQuantityDetail", T."LockedQuantityLUID", T."LockedQuantityBatch", T."LockedQuantityItem",
	T."InventoryQuantityDetail" - T."LockedQuantityDetail" AS "FreeQuantityDetail",
	T."InventoryQuantityLUID" - T."LockedQuantityLUID" AS "FreeQuantityLUID",
	T."InventoryQuantityBatch" - T."LockedQuantityBatch" AS "FreeQuantityBatch",
	T."InventoryQuantityItem" - T."LockedQuantityItem" AS "FreeQuantityItem",
	GREATEST(0, LEAST(T."InventoryQuantityDetail" - T."LockedQuantityDetail", T."InventoryQuantityLUID" - T."LockedQuantityLUID",
		T."InventoryQuantityBatch" - T."LockedQuantityBatch", T."InventoryQuantityItem" - T."LockedQuantityItem")) AS "ActualFreeQuantity"
FROM (
	SELECT I0.*,
		I0."Quantity" AS "InventoryQuantityDetail",
		CASE WHEN I0."LogUnitIdentKey" IS NULL THEN I0."Quantity" ELSE (SELECT SUM(I1."Quantity") FROM "TORDENIA_INVT" I1
			WHERE I1."ItemCode" = I0."ItemCode" AND I1."LogUnitIdentKey" = I0."LogUnitIdentKey") END AS "InventoryQuantityLUID",
		CASE WHEN I0."ItemTransactionalInfoKey" IS NULL THEN I0."Quantity" ELSE (SELECT SUM(I2."Quantity") FROM "TORDENIA_INVT" I2
			WHERE I2."ItemCode" = I0."ItemCode" AND I2."ItemTransactionalInfoKey" = I0."ItemTransactionalInfoKey") END AS "InventoryQuantityBatch",
		(SELECT SUM(I3."Quantity") FROM "TORDENIA_INVT" I3
			WHERE I3."ItemCode" = I0."ItemCode" AND I3."QualityStatusCode" = I0."QualityStatusCode") AS "InventoryQuantityItem",
		(SELECT COALESCE(SUM(L0."Quantity"), 0) FROM "TORDENIA_INLD" L0
			WHERE L0."InvLockLevel" = 'D' AND L0."ItemCode" = I0."ItemCode" AND L0."StorLocCode" = I0."StorLocCode"
			AND COALESCE(L0."LogUnitIdentKey", -1) = COALESCE(I0."LogUnitIdentKey", -1)
			AND COALESCE(L0."ItemTransactionalInfoKey", -1) = COALESCE(I0."ItemTransactionalInfoKey", -1)
			AND COALESCE(L0."SerialNum", N'') = COALESCE(I0."SerialNum", N'')
			AND L0."QualityStatusCode" = I0."QualityStatusCode") AS "LockedQuantityDetail",
		(SELECT COALESCE(SUM(L1."Quantity"), 0) FROM "TORDENIA_INLD" L1
			WHERE L1."InvLockLevel" = 'L' AND L1."ItemCode" = I0."ItemCode" AND L1."LogUnitIdentKey" = I0."LogUnitIdentKey") AS "LockedQuantityLUID",
		(SELECT COALESCE(SUM(L2."Quantity"), 0) FROM "TORDENIA_INLD" L2
			WHERE L2."InvLockLevel" = 'B' AND L2."ItemCode" = I0."ItemCode" AND L2."ItemTransactionalInfoKey" = I0."ItemTransactionalInfoKey") AS "LockedQuantityBatch",
		(SELECT COALESCE(SUM(L3."Quantity"), 0) FROM "TORDENIA_INLD" L3
			WHERE L3."InvLockLevel" = 'Q' AND L3."ItemCode" = I0."ItemCode" AND L3."QualityStatusCode" = I0."QualityStatusCode") AS "LockedQuantityItem"
	FROM "TORDENIA_INVT" I0
) T
