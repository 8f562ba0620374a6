-- The pick-list robot's proposals to make pick lists of: each open pick list proposal (DocEntry) with a line not yet
-- turned into a pick list (a quantity, no pick list quantity), with the product warehouse of its destination
-- (TordeniaWhsCode) and its customer (CardCode).
SELECT H."DocEntry", E."TordeniaWhsCode", H."CardCode"
FROM "TORDENIA_PLPH" H
LEFT JOIN "TORDENIA_OSEL" E ON E."Code" = H."DestStorLocCode"
WHERE H."DocStatus" = 'O'
	AND EXISTS (SELECT 1 FROM "TORDENIA_PLPL" L WHERE L."DocEntry" = H."DocEntry" AND L."Quantity" > 0 AND COALESCE(L."PickListQuantity", 0) = 0)
