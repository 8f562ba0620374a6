-- CalvaRex's pick list robot, Kardex picking request: the open pick lists of the Kardex pick list type made ready
-- (PickListStatus R) with lines not yet sent to the warehouse automation (TORDENIA_PLLI.SentToWAS).
SELECT H."DocEntry"
FROM "TORDENIA_PLHE" H
WHERE H."DocStatus" = 'O' AND H."PickListType" = 'KARDEX' AND H."PickListStatus" = 'R'
	AND EXISTS (SELECT 1 FROM "TORDENIA_PLLI" L WHERE L."DocEntry" = H."DocEntry" AND COALESCE(L."SentToWAS", 'N') <> 'Y')
