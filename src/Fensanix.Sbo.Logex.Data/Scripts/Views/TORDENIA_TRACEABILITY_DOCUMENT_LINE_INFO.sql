-- What the traceability screen shows of a product document line beside its stock movement: the reason of each
-- move line that has one (ObjType of the move, DocEntry, LineNum, ReasonName).
SELECT H."ObjType", L."DocEntry", L."LineNum", R."Name" AS "ReasonName"
FROM "TORDENIA_MVLI" L
INNER JOIN "TORDENIA_MVHE" H ON H."DocEntry" = L."DocEntry"
INNER JOIN "TORDENIA_REAS" R ON R."Code" = L."ReasonCode"
