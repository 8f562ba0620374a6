-- The logistic units to ship: each logistic unit picked for a pick list (PickListEntry, LUID, SSCC: the unit the
-- moves of its picking put the stock on, TORDENIA_LPLM to TORDENIA_MVLI) that is still in stock (its location,
-- StorLocCode), with its master unit where it lies on one (MasterLUID, MasterSSCC), the pick list's customer,
-- ship-to address, route and wave, and the pick list's stop on its route (Sequence: the route line of the pick
-- list, else that of the proposal it was made from, 0 without a route); the loading reads them last stop first.
SELECT DISTINCT H."DocEntry" AS "PickListEntry", U."SSCC", MU."SSCC" AS "MasterSSCC", U."InternalKey" AS "LUID",
	M."MasterLUID", H."CardCode", H."CardName", H."ShipToAddress", H."RouteKey" AS "RouteEntry", H."WaveKey",
	COALESCE((SELECT MAX(R."Sequence") FROM "TORDENIA_RTLI" R WHERE R."BaseType" = H."ObjType" AND R."BaseEntry" = H."DocEntry"),
		(SELECT MAX(R."Sequence") FROM "TORDENIA_RTLI" R INNER JOIN "TORDENIA_PLPH" P ON P."RouteLineDocEntry" = R."DocEntry"
			AND P."RouteLineLineNum" = R."LineNum" WHERE P."DocEntry" = H."PickListProposalEntry"), 0) AS "Sequence",
	V."StorLocCode"
FROM "TORDENIA_PLHE" H
INNER JOIN "TORDENIA_LPLM" K ON K."PickListDocEntry" = H."DocEntry"
INNER JOIN "TORDENIA_MVLI" L ON L."DocEntry" = K."MoveDocEntry" AND L."LineNum" = K."MoveLineNum"
INNER JOIN "TORDENIA_LUID" U ON U."InternalKey" = L."DestLogUnitIdentKey"
INNER JOIN "TORDENIA_INVT" V ON V."LogUnitIdentKey" = U."InternalKey"
LEFT JOIN "TORDENIA_LMLU" M ON M."LUID" = U."InternalKey"
LEFT JOIN "TORDENIA_LUID" MU ON MU."InternalKey" = M."MasterLUID"
