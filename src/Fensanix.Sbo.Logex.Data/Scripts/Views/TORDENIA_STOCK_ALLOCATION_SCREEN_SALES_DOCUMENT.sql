-- The stock allocation screen by sales document: each open line of an open sales order of a managed item
-- (ObjType, DocEntry, LineNum) with its customer, ERP warehouse and open quantity, what the line has
-- allocated (locks whose base is the line), what is left to allocate, the item's stock in that warehouse
-- (inventory on the locations of its product warehouses) and what of it no lock holds; the grid keeps the
-- allocated and free quantities twice, to tell the user's changes from the stored ones. No error yet.
SELECT T."ObjType", T."DocEntry", T."LineNum", T."CardCode", T."CardName", T."ItemCode", T."SboWhsCode", T."GroupCode",
	T."OpenQuantity", T."OpenQuantity" - T."AllocatedQuantity" AS "OpenQtyNotAllocated", T."InventoryQuantity",
	T."AllocatedQuantity", T."InventoryQuantity" - T."LockedQuantity" AS "FreeQuantity",
	T."AllocatedQuantity" AS "AllocatedQuantityOriginal", T."InventoryQuantity" - T."LockedQuantity" AS "FreeQuantityOriginal",
	CAST(N'' AS NVARCHAR(254)) AS "ErrorMessage"
FROM (
	SELECT H."ObjType", H."DocEntry", L."LineNum", H."CardCode", H."CardName", L."ItemCode", L."WhsCode" AS "SboWhsCode", C."GroupCode",
		L."OpenQty" AS "OpenQuantity",
		(SELECT COALESCE(SUM(A."Quantity"), 0) FROM "TORDENIA_INLD" A
			WHERE A."BaseType" = H."ObjType" AND A."BaseEntry" = H."DocEntry" AND A."BaseLine" = L."LineNum") AS "AllocatedQuantity",
		(SELECT COALESCE(SUM(V."Quantity"), 0) FROM "TORDENIA_INVT" V
			INNER JOIN "TORDENIA_OSEL" E ON E."Code" = V."StorLocCode"
			INNER JOIN "TORDENIA_OSWH" W ON W."Code" = E."TordeniaWhsCode"
			WHERE V."ItemCode" = L."ItemCode" AND W."SboWhsCode" = L."WhsCode") AS "InventoryQuantity",
		(SELECT COALESCE(SUM(K."Quantity"), 0) FROM "TORDENIA_INLD" K
			INNER JOIN "TORDENIA_OSWH" W ON W."Code" = K."TordeniaWhsCode"
			WHERE K."ItemCode" = L."ItemCode" AND W."SboWhsCode" = L."WhsCode") AS "LockedQuantity"
	FROM "ORDR" H
	INNER JOIN "RDR1" L ON L."DocEntry" = H."DocEntry"
	INNER JOIN "OITM" I ON I."ItemCode" = L."ItemCode" AND I."U_TORDENIA_IMBP" = 'Y'
	LEFT JOIN "OCRD" C ON C."CardCode" = H."CardCode"
	WHERE H."DocStatus" = 'O' AND L."LineStatus" = 'O'
) T
