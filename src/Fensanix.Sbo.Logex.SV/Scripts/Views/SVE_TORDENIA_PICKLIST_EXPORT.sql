-- Pick lists the storage system handler exports (ASRSHandlerSolbeTor, per storage location): the open pick lists
-- (TORDENIA_PLHE/PLLI) with open lines on the location of an active warehouse automation (TORDENIA_OSWA, whose
-- code the controller compares with each line's location), one row per pick list and location.
SELECT DISTINCT H."DocEntry", L."StorLocCode"
FROM "TORDENIA_PLHE" H
	INNER JOIN "TORDENIA_PLLI" L ON L."DocEntry" = H."DocEntry"
	INNER JOIN "TORDENIA_OSWA" W ON W."Code" = L."StorLocCode"
	INNER JOIN "TORDENIA_OSSL" S ON S."Code" = W."Code"
WHERE H."DocStatus" = 'O' AND L."LineStatus" = 'O' AND S."IsActive" = 'Y'
