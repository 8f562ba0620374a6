-- The stock allocation screen by customer: per customer, managed item and ERP warehouse of open sales
-- order lines, the open quantity, what the customer has allocated of the item there (locks with the
-- customer's code), what is left to allocate, the item's stock in that warehouse and what of it no lock
-- holds; no document columns (ObjType, DocEntry, LineNum stay empty). The grid keeps the allocated and free
-- quantities twice, to tell the user's changes from the stored ones. No error yet.
SELECT T."ObjType", T."DocEntry", T."LineNum", T."CardCode", T."CardName", T."ItemCode", T."SboWhsCode", T."GroupCode",
	T."OpenQuantity", T."OpenQuantity" - T."AllocatedQuantity" AS "OpenQtyNotAllocated", T."InventoryQuantity",
	T."AllocatedQuantity", T."InventoryQuantity" - T."LockedQuantity" AS "FreeQuantity",
	T."AllocatedQuantity" AS "AllocatedQuantityOriginal", T."InventoryQuantity" - T."LockedQuantity" AS "FreeQuantityOriginal",
	CAST(N'' AS NVARCHAR(254)) AS "ErrorMessage"
FROM (
	SELECT CAST(NULL AS NVARCHAR(20)) AS "ObjType", CAST(NULL AS INTEGER) AS "DocEntry", CAST(NULL AS INTEGER) AS "LineNum",
		O."CardCode", O."CardName", O."ItemCode", O."SboWhsCode", O."GroupCode", O."OpenQuantity",
		(SELECT COALESCE(SUM(A."Quantity"), 0) FROM "TORDENIA_INLD" A
			INNER JOIN "TORDENIA_OSWH" W ON W."Code" = A."TordeniaWhsCode"
			WHERE A."CardCode" = O."CardCode" AND A."ItemCode" = O."ItemCode" AND W."SboWhsCode" = O."SboWhsCode") AS "AllocatedQuantity",
		(SELECT COALESCE(SUM(V."Quantity"), 0) FROM "TORDENIA_INVT" V
			INNER JOIN "TORDENIA_OSEL" E ON E."Code" = V."StorLocCode"
			INNER JOIN "TORDENIA_OSWH" W ON W."Code" = E."TordeniaWhsCode"
			WHERE V."ItemCode" = O."ItemCode" AND W."SboWhsCode" = O."SboWhsCode") AS "InventoryQuantity",
		(SELECT COALESCE(SUM(K."Quantity"), 0) FROM "TORDENIA_INLD" K
			INNER JOIN "TORDENIA_OSWH" W ON W."Code" = K."TordeniaWhsCode"
			WHERE K."ItemCode" = O."ItemCode" AND W."SboWhsCode" = O."SboWhsCode") AS "LockedQuantity"
	FROM (
		SELECT H."CardCode", MAX(H."CardName") AS "CardName", L."ItemCode", L."WhsCode" AS "SboWhsCode", MAX(C."GroupCode") AS "GroupCode",
			SUM(L."OpenQty") AS "OpenQuantity"
		FROM "ORDR" H
		INNER JOIN "RDR1" L ON L."DocEntry" = H."DocEntry"
		INNER JOIN "OITM" I ON I."ItemCode" = L."ItemCode" AND I."U_TORDENIA_IMBP" = 'Y'
		LEFT JOIN "OCRD" C ON C."CardCode" = H."CardCode"
		WHERE H."DocStatus" = 'O' AND L."LineStatus" = 'O'
		GROUP BY H."CardCode", L."ItemCode", L."WhsCode"
	) O
) T
