-- The pick list robot's production step when its parameter SOLMEREX_OPPO names no view: the released production orders
-- (OWOR status R) that no open pick list proposal holds yet (TORDENIA_PLPL type 202 on an open TORDENIA_PLPH), with the
-- product warehouse of their warehouse (TORDENIA_OSWH) and their production line, by which the robot groups them.
SELECT T0."ObjType", T0."DocEntry", W."Code" AS "TordeniaWhsCode", T0."U_TORDENIA_PLCD" AS "ProductionLine"
FROM "OWOR" T0
INNER JOIN "TORDENIA_OSWH" W ON W."SboWhsCode" = T0."Warehouse"
WHERE T0."Status" = 'R'
  AND NOT EXISTS (SELECT 1 FROM "TORDENIA_PLPL" PL INNER JOIN "TORDENIA_PLPH" PH ON PH."DocEntry" = PL."DocEntry" AND PH."DocStatus" = 'O'
      WHERE PL."BaseType" = '202' AND PL."BaseEntry" = T0."DocEntry")
