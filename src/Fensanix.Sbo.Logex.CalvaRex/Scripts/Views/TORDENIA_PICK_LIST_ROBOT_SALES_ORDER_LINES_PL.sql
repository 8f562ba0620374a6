-- CalvaRex's pick list robot, first step: the open lines of open sales orders (ORDR/RDR1, open quantity left) of the
-- product's items in a product warehouse (TORDENIA_OSWH on the line's warehouse) that no open pick list proposal or
-- open pick list holds yet (TORDENIA_PLPL/PLPH, TORDENIA_PLLI/PLHE on the line), grouped into one proposal per
-- warehouse, customer and ship-to address.
SELECT CONCAT(CONCAT(CONCAT(CONCAT(W."Code", '|'), O."CardCode"), '|'), COALESCE(O."ShipToCode", '')) AS "Grouping", O."DocEntry", R."LineNum",
	W."Code" AS "TordeniaWhsCode", R."ShipDate"
FROM "ORDR" O
INNER JOIN "RDR1" R ON R."DocEntry" = O."DocEntry"
INNER JOIN "TORDENIA_OITM_MANAGED_BY_TORDENIA" I ON I."ItemCode" = R."ItemCode"
INNER JOIN "TORDENIA_OSWH" W ON W."SboWhsCode" = R."WhsCode"
WHERE O."DocStatus" = 'O' AND R."LineStatus" = 'O' AND R."OpenQty" > 0
	AND NOT EXISTS (SELECT 1 FROM "TORDENIA_PLPL" PL INNER JOIN "TORDENIA_PLPH" PH ON PH."DocEntry" = PL."DocEntry"
		WHERE PH."DocStatus" = 'O' AND PL."BaseType" = '17' AND PL."BaseEntry" = R."DocEntry" AND PL."BaseLine" = R."LineNum")
	AND NOT EXISTS (SELECT 1 FROM "TORDENIA_PLLI" LL INNER JOIN "TORDENIA_PLHE" LH ON LH."DocEntry" = LL."DocEntry"
		WHERE LH."DocStatus" = 'O' AND LL."BaseType" = '17' AND LL."BaseEntry" = R."DocEntry" AND LL."BaseLine" = R."LineNum")
