-- The storage elements as the structure editor's tree shows them: each element (Code, Name, ParentCode) with
-- its type's business object, designer and icon types, how many elements it holds (NUMBER_OF_LEAVES), the
-- stock on it (Quantity), whether it is active (a storage location's own flag, else Y) and whether it is a
-- storage location.
SELECT E."Code", E."Name", E."ParentCode", T."BusinessObjectType", T."DesignerType", T."IconType",
	(SELECT COUNT(*) FROM "TORDENIA_OSEL" C WHERE C."ParentCode" = E."Code") AS "NUMBER_OF_LEAVES",
	(SELECT COALESCE(SUM(V."Quantity"), 0) FROM "TORDENIA_INVT" V WHERE V."StorLocCode" = E."Code") AS "Quantity",
	COALESCE(S."IsActive", 'Y') AS "IsActive", E."IsStorageLocation"
FROM "TORDENIA_OSEL" E
INNER JOIN "TORDENIA_OSET" T ON T."Code" = E."TypeCode"
LEFT JOIN "TORDENIA_OSSL" S ON S."Code" = E."Code"
