-- CalvaRex's replenishment from consignment stock: the items of the rack pick locations (TORDENIA_SLIT on a TORDENIA_OSSL
-- location of type RACK_PICK, not canceled) whose stock there with what open replenishment move orders bring (open
-- lines of open move orders of type R) is below their minimum, per product warehouse of those locations (TordeniaWhsCode,
-- SboWhsCode of TORDENIA_OSWH), short by Quantity, with another product warehouse that holds stock of the item
-- (SourceTordeniaWhsCode, TORDENIA_INVT; the last by code where there are several), which the generator takes it from.
SELECT X."ItemCode", X."TordeniaWhsCode", X."SboWhsCode", X."Quantity", X."SourceTordeniaWhsCode"
FROM (
	SELECT R."ItemCode", R."TordeniaWhsCode", W."SboWhsCode", SUM(R."Quantity") AS "Quantity",
		(SELECT MAX(E0."TordeniaWhsCode") FROM "TORDENIA_INVT" I0
			INNER JOIN "TORDENIA_OSEL" E0 ON E0."Code" = I0."StorLocCode"
			WHERE I0."ItemCode" = R."ItemCode" AND E0."TordeniaWhsCode" <> R."TordeniaWhsCode" AND I0."Quantity" > 0) AS "SourceTordeniaWhsCode"
	FROM (
		SELECT S0."ItemCode", E."TordeniaWhsCode", COALESCE(S0."MinNumberOfItems", 0)
			- (SELECT COALESCE(SUM(I0."Quantity"), 0) FROM "TORDENIA_INVT" I0
				WHERE I0."StorLocCode" = S0."ParentCode" AND I0."ItemCode" = S0."ItemCode")
			- (SELECT COALESCE(SUM(M1."OpenQty"), 0) FROM "TORDENIA_MOHE" M0
				INNER JOIN "TORDENIA_MOLI" M1 ON M1."DocEntry" = M0."DocEntry"
				WHERE M0."MoveOrderType" = 'R' AND M0."DocStatus" = 'O' AND M1."LineStatus" = 'O'
				AND M1."DestStorLocCode" = S0."ParentCode" AND M1."ItemCode" = S0."ItemCode") AS "Quantity"
		FROM "TORDENIA_SLIT" S0
		INNER JOIN "TORDENIA_OSSL" L0 ON L0."Code" = S0."ParentCode" AND L0."LocationType" = 'RACK_PICK'
		INNER JOIN "TORDENIA_OSEL" E ON E."Code" = S0."ParentCode"
		WHERE COALESCE(S0."Canceled", 'N') = 'N'
	) R
	INNER JOIN "TORDENIA_OSWH" W ON W."Code" = R."TordeniaWhsCode"
	WHERE R."Quantity" > 0
	GROUP BY R."ItemCode", R."TordeniaWhsCode", W."SboWhsCode"
) X
WHERE X."SourceTordeniaWhsCode" IS NOT NULL
