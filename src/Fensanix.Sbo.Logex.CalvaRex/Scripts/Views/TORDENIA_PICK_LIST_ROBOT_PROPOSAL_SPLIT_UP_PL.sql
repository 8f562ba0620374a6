-- CalvaRex's pick list robot, split-up: the open pick list proposals of the dynamic and Kardex pick list types with their
-- number of picking logistic units (boxes, TORDENIA_PILU of object type TORDENIA_PLPH) and how many of them are
-- envelopes (logistic carrier SmallEnvelope or BigEnvelope); the robot splits those with more boxes than their type
-- takes.
SELECT H."DocEntry", H."PickListType", COUNT(U."DocEntry") AS "NumberOfBoxes",
	SUM(CASE WHEN U."LogisticCarrierCode" IN ('SmallEnvelope', 'BigEnvelope') THEN 1 ELSE 0 END) AS "CountEnvelope"
FROM "TORDENIA_PLPH" H
INNER JOIN "TORDENIA_PILU" U ON U."ObjectType" = 'TORDENIA_PLPH' AND U."DocEntry" = H."DocEntry"
WHERE H."DocStatus" = 'O' AND H."PickListType" IN ('DYNAMIC', 'KARDEX')
GROUP BY H."DocEntry", H."PickListType"
