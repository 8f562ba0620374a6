-- The logistic units to ship: each logistic unit picked on a pick list (PickListEntry, LUID, SSCC) that is
-- still in stock (its location, StorLocCode), with its master unit where it lies on one (MasterLUID,
-- MasterSSCC), the pick list's customer, ship-to address, route and wave, and the pick list's stop on its route
-- (Sequence, 0 without a route); the loading reads them last stop first.
SELECT DISTINCT H."DocEntry" AS "PickListEntry", U."SSCC", MU."SSCC" AS "MasterSSCC", U."InternalKey" AS "LUID",
	M."MasterLUID", H."CardCode", H."CardName", H."ShipToAddress", H."RouteKey" AS "RouteEntry", H."WaveKey",
	COALESCE((SELECT MAX(R."Sequence") FROM "TORDENIA_RTLI" R WHERE R."BaseType" = H."ObjType" AND R."BaseEntry" = H."DocEntry"), 0) AS "Sequence",
	V."StorLocCode"
FROM "TORDENIA_PLHE" H
INNER JOIN "TORDENIA_PLLI" L ON L."DocEntry" = H."DocEntry" AND L."QtyPicked" > 0
INNER JOIN "TORDENIA_LUID" U ON U."InternalKey" = L."LogUnitIdentKey"
INNER JOIN "TORDENIA_INVT" V ON V."LogUnitIdentKey" = U."InternalKey"
LEFT JOIN "TORDENIA_LMLU" M ON M."LUID" = U."InternalKey"
LEFT JOIN "TORDENIA_LUID" MU ON MU."InternalKey" = M."MasterLUID"
