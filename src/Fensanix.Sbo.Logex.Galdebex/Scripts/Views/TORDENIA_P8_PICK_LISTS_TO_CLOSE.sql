-- Pick lists AddUpdateData closes: the open sales order pick lists (TORDENIA_PLHE with lines based on sales orders:
-- the base of the proposal line, TORDENIA_PLPL, that a pick list line made from a proposal names, else the pick list
-- line's own, type 17) none of whose sales orders is still open (ORDR), so that nothing is left to pick for them.
SELECT H."DocEntry"
FROM "TORDENIA_PLHE" H
WHERE H."DocStatus" = 'O'
	AND EXISTS (SELECT 1 FROM "TORDENIA_PLLI" L
		LEFT JOIN "TORDENIA_PLPL" Q ON L."BaseType" = 'TORDENIA_PLPH' AND Q."DocEntry" = L."BaseEntry" AND Q."LineNum" = L."BaseLine"
		WHERE L."DocEntry" = H."DocEntry" AND COALESCE(Q."BaseType", L."BaseType") = '17')
	AND NOT EXISTS (SELECT 1 FROM "TORDENIA_PLLI" L
		LEFT JOIN "TORDENIA_PLPL" Q ON L."BaseType" = 'TORDENIA_PLPH' AND Q."DocEntry" = L."BaseEntry" AND Q."LineNum" = L."BaseLine"
		INNER JOIN "ORDR" O ON O."DocEntry" = COALESCE(Q."BaseEntry", L."BaseEntry")
		WHERE L."DocEntry" = H."DocEntry" AND COALESCE(Q."BaseType", L."BaseType") = '17' AND O."DocStatus" = 'O')
