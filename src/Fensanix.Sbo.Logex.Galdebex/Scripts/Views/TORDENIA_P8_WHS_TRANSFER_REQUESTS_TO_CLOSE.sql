-- Stock transfer requests AddUpdateData closes: the open requests (OWTQ) with nothing left open on their lines (WTQ1),
-- each with its open pick list (TORDENIA_PLHE/PLLI on the request, type 1250000001) or else its open pick list proposal
-- (TORDENIA_PLPH/PLPL), which it closes first; both are null where there is none.
SELECT R."DocEntry" AS "TransferDocEntry",
	(SELECT MAX(H."DocEntry") FROM "TORDENIA_PLHE" H INNER JOIN "TORDENIA_PLLI" L ON L."DocEntry" = H."DocEntry"
		WHERE H."DocStatus" = 'O' AND L."BaseType" = '1250000001' AND L."BaseEntry" = R."DocEntry") AS "PicklistDocEntry",
	(SELECT MAX(P."DocEntry") FROM "TORDENIA_PLPH" P INNER JOIN "TORDENIA_PLPL" L ON L."DocEntry" = P."DocEntry"
		WHERE P."DocStatus" = 'O' AND L."BaseType" = '1250000001' AND L."BaseEntry" = R."DocEntry") AS "PicklistProposalDocEntry"
FROM "OWTQ" R
WHERE R."DocStatus" = 'O'
	AND NOT EXISTS (SELECT 1 FROM "WTQ1" Q WHERE Q."DocEntry" = R."DocEntry" AND Q."OpenQty" > 0)
