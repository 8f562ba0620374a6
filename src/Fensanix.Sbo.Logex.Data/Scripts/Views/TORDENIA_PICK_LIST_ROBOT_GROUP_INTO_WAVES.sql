-- The pick-list robot's pick lists to group into waves: each open pick list not picked yet (DocEntry, its status
-- PickListStatus and its wave WaveKey), grouped (Grouping) by the product warehouse of its destination
-- (TordeniaWhsCode), with its customer (CardCode).
SELECT H."DocEntry", H."WaveKey", H."PickListStatus", E."TordeniaWhsCode" AS "Grouping", E."TordeniaWhsCode", H."CardCode"
FROM "TORDENIA_PLHE" H
INNER JOIN "TORDENIA_OSEL" E ON E."Code" = H."DestStorLocCode"
WHERE H."DocStatus" = 'O' AND H."PickListStatus" IN ('N', 'A', 'R') AND H."WaveKey" IS NOT NULL
