-- CalvaRex's pick list robot, pick lists: the open sales pick list proposals whose items are all in stock
-- (FullStockStatus A) and that have their picking logistic units (TORDENIA_PILU of object type TORDENIA_PLPH), one pick
-- list each.
SELECT H."DocEntry"
FROM "TORDENIA_PLPH" H
WHERE H."DocStatus" = 'O' AND H."PickObjType" = 'Sales' AND H."FullStockStatus" = 'A'
	AND EXISTS (SELECT 1 FROM "TORDENIA_PILU" U WHERE U."ObjectType" = 'TORDENIA_PLPH' AND U."DocEntry" = H."DocEntry")
