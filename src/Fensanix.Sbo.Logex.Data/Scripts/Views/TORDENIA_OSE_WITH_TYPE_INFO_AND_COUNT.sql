-- The organisation structure as its tree and the company copy read it: each element (TORDENIA_OSEL)
-- with its type's business object, designer and icon (TORDENIA_OSET), the number of elements right
-- under it, the stock on it (TORDENIA_INVT) and whether it is active (a storage location's own flag;
-- other elements always are).
SELECT T0."Code", T0."Name", T0."ParentCode", T1."BusinessObjectType", T1."DesignerType", T1."IconType",
	(SELECT COUNT(*) FROM "TORDENIA_OSEL" C WHERE C."ParentCode" = T0."Code") AS "NUMBER_OF_LEAVES",
	COALESCE((SELECT SUM(I."Quantity") FROM "TORDENIA_INVT" I WHERE I."StorLocCode" = T0."Code"), 0) AS "Quantity",
	COALESCE(T2."IsActive", 'Y') AS "IsActive", T0."IsStorageLocation"
FROM "TORDENIA_OSEL" T0
INNER JOIN "TORDENIA_OSET" T1 ON T1."Code" = T0."TypeCode"
LEFT JOIN "TORDENIA_OSSL" T2 ON T2."Code" = T0."Code"
