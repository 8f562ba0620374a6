-- The pick list robot's production step: the released production orders that no open proposal or pick list holds yet,
-- with the product warehouse of their warehouse and their production line, which the robot groups them by.
SELECT T0."ObjType", T0."DocEntry", W."Code" AS "TordeniaWhsCode", T0."U_TORDENIA_PLCD" AS "ProductionLine", T0."DueDate"
FROM "OWOR" T0
INNER JOIN "TORDENIA_OSWH" W ON W."SboWhsCode" = T0."Warehouse"
WHERE T0."Status" = 'R'
  AND NOT EXISTS (SELECT 1 FROM "TORDENIA_PLPL" PL INNER JOIN "TORDENIA_PLPH" PH ON PH."DocEntry" = PL."DocEntry" AND PH."DocStatus" = 'O'
      WHERE PL."BaseType" = '202' AND PL."BaseEntry" = T0."DocEntry")
