-- CalvaRex's replenishment, before new move orders are made: the open replenishment move orders (type R,
-- TORDENIA_MOHE) nothing of which is moved yet and whose every destination of a rack pick or dynamic location's item
-- (TORDENIA_SLIT) already holds its minimum without them (TORDENIA_INVT), so that they no longer count as on their way.
SELECT M0."DocEntry"
FROM "TORDENIA_MOHE" M0
WHERE M0."MoveOrderType" = 'R' AND M0."DocStatus" = 'O'
	AND EXISTS (SELECT 1 FROM "TORDENIA_MOLI" M1 WHERE M1."DocEntry" = M0."DocEntry" AND M1."LineStatus" = 'O')
	AND NOT EXISTS (SELECT 1 FROM "TORDENIA_MOLI" M1 WHERE M1."DocEntry" = M0."DocEntry" AND M1."OpenQty" < M1."Quantity")
	AND NOT EXISTS (SELECT 1 FROM "TORDENIA_MOLI" M1
		INNER JOIN "TORDENIA_SLIT" S0 ON S0."ParentCode" = M1."DestStorLocCode" AND S0."ItemCode" = M1."ItemCode" AND COALESCE(S0."Canceled", 'N') = 'N'
		INNER JOIN "TORDENIA_OSSL" L0 ON L0."Code" = S0."ParentCode" AND L0."LocationType" IN ('RACK_PICK', 'DYNAMIC')
		WHERE M1."DocEntry" = M0."DocEntry"
		AND (SELECT COALESCE(SUM(I0."Quantity"), 0) FROM "TORDENIA_INVT" I0
			WHERE I0."StorLocCode" = M1."DestStorLocCode" AND I0."ItemCode" = M1."ItemCode") < COALESCE(S0."MinNumberOfItems", 0))
	AND EXISTS (SELECT 1 FROM "TORDENIA_MOLI" M1
		INNER JOIN "TORDENIA_OSSL" L0 ON L0."Code" = M1."DestStorLocCode" AND L0."LocationType" IN ('RACK_PICK', 'DYNAMIC')
		WHERE M1."DocEntry" = M0."DocEntry")
