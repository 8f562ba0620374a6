-- Pick lists AddUpdateData closes: the open sales order pick lists (TORDENIA_PLHE with lines based on sales orders,
-- TORDENIA_PLLI type 17) none of whose sales orders is still open (ORDR), so that nothing is left to pick for them.
SELECT H."DocEntry"
FROM "TORDENIA_PLHE" H
WHERE H."DocStatus" = 'O'
	AND EXISTS (SELECT 1 FROM "TORDENIA_PLLI" L WHERE L."DocEntry" = H."DocEntry" AND L."BaseType" = '17')
	AND NOT EXISTS (SELECT 1 FROM "TORDENIA_PLLI" L
		INNER JOIN "ORDR" O ON O."DocEntry" = L."BaseEntry"
		WHERE L."DocEntry" = H."DocEntry" AND L."BaseType" = '17' AND O."DocStatus" = 'O')
