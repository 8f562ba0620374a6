-- The pick list robot's wave step: the open sales order pick lists not picked yet, one row per pick list, with what
-- the robot groups them by (customer, ship-to, pick list type, product warehouse of their locations, the items' pick
-- list types, address) and their wave (-1 for none).
SELECT H."DocEntry", H."CardCode", H."CardName", H."ShipToCode", H."ShipToAddress", H."PickListType",
    IFNULL(H."WaveKey", -1) AS "WaveKey",
    MAX(E."TordeniaWhsCode") AS "TordeniaWhsCode",
    MAX(I."U_TORDENIA_PITY") AS "U_TORDENIA_PITY",
    MAX(I."U_TORDENIA_PTY2") AS "U_TORDENIA_PTY2"
FROM "TORDENIA_PLHE" H
INNER JOIN "TORDENIA_PLLI" L ON L."DocEntry" = H."DocEntry" AND L."BaseType" = '17'
LEFT JOIN "TORDENIA_OSEL" E ON E."Code" = L."StorLocCode"
LEFT JOIN "OITM" I ON I."ItemCode" = L."ItemCode"
WHERE H."DocStatus" = 'O' AND H."PickListStatus" IN ('N', 'A', 'R')
GROUP BY H."DocEntry", H."CardCode", H."CardName", H."ShipToCode", H."ShipToAddress", H."PickListType", H."WaveKey"
