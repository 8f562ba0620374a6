-- CalvaRex's replenishment, rack pick to production: per released production order (OWOR status R) on a production
-- line (U_TORDENIA_PLCD, TORDENIA_OSPL), the components still to issue (WOR1 PlannedQty less IssuedQty) less what is
-- already at the line's pick-to location (DockCode, TORDENIA_INVT there), in the product warehouse of the component's
-- warehouse (TORDENIA_OSWH); the generator takes it from the main warehouse's rack pick locations.
SELECT R."ItemCode", R."Quantity", R."TordeniaWhsCode", R."SboWhsCode", R."DockCode"
FROM (
	SELECT C."ItemCode", W."Code" AS "TordeniaWhsCode", C."wareHouse" AS "SboWhsCode", P."PickToLocationCode" AS "DockCode",
		SUM(C."PlannedQty" - COALESCE(C."IssuedQty", 0))
			- (SELECT COALESCE(SUM(I0."Quantity"), 0) FROM "TORDENIA_INVT" I0
				WHERE I0."StorLocCode" = P."PickToLocationCode" AND I0."ItemCode" = C."ItemCode") AS "Quantity"
	FROM "OWOR" O
	INNER JOIN "WOR1" C ON C."DocEntry" = O."DocEntry"
	INNER JOIN "TORDENIA_OSPL" P ON P."Code" = O."U_TORDENIA_PLCD"
	INNER JOIN "TORDENIA_OSWH" W ON W."SboWhsCode" = C."wareHouse"
	INNER JOIN "TORDENIA_OITM_MANAGED_BY_TORDENIA" I ON I."ItemCode" = C."ItemCode"
	WHERE O."Status" = 'R' AND P."PickToLocationCode" IS NOT NULL
	GROUP BY C."ItemCode", W."Code", C."wareHouse", P."PickToLocationCode"
) R
WHERE R."Quantity" > 0
