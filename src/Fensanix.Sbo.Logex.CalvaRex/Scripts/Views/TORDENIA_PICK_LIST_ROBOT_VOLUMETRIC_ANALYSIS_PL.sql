-- CalvaRex's pick list robot, volumetric analysis: the open sales pick list proposals (TORDENIA_PLPH, pick object type
-- Sales) that have no picking logistic units (boxes, TORDENIA_PILU of object type TORDENIA_PLPH) yet.
SELECT H."DocEntry"
FROM "TORDENIA_PLPH" H
WHERE H."DocStatus" = 'O' AND H."PickObjType" = 'Sales'
	AND NOT EXISTS (SELECT 1 FROM "TORDENIA_PILU" U WHERE U."ObjectType" = 'TORDENIA_PLPH' AND U."DocEntry" = H."DocEntry")
