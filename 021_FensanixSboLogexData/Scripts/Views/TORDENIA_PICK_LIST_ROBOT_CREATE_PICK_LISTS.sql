-- The pick-list robot's proposals to make pick lists of: each open pick list proposal (DocEntry) that no pick list
-- was made of yet, with the product warehouse of its destination (TordeniaWhsCode) and its customer (CardCode).
SELECT H."DocEntry", E."TordeniaWhsCode", H."CardCode"
FROM "TORDENIA_PLPH" H
LEFT JOIN "TORDENIA_OSEL" E ON E."Code" = H."DestStorLocCode"
WHERE H."DocStatus" = 'O'
	AND NOT EXISTS (SELECT 1 FROM "TORDENIA_PLHE" P WHERE P."PickListProposalEntry" = H."DocEntry")
