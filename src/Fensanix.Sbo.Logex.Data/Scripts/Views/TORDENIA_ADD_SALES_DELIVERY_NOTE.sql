-- The picked stock to deliver: each link of a pick list line to what was picked for it (TORDENIA_DLPL,
-- DLPLKey, with its quantities) and to the move that took it (MoveDocEntry, MoveLineNum: where it lies now,
-- StorLocCode and its ERP warehouse SboWhsCode, on which logistic unit, LogUnitIdentKey, and master unit,
-- MasterLUID, with its batch, ItriKey, and quality status), with the sales order or invoice line the pick list
-- line stands for (SalesDocType, SalesDocEntry, SalesDocLineNum: the base of the proposal line, TORDENIA_PLPL, that
-- a pick list line made from a proposal names, else the pick list line's own; its VisOrder and UnitPrice), the
-- pick list's customer and the warehouse it moves the stock to (MoveToWarehouse, its location and ERP
-- warehouse), the delivery, sales shipping and stock transfer lines the link is already on (null while open)
-- and, for a component of a sales item (a sales bill of materials), the sales item's line (SalesItem*, its
-- TreeType S) and the component's quantity (ComponentQuantity).
SELECT K."InternalKey" AS "DLPLKey", K."PickListLineDocEntry", K."PickListLineLineNum",
	K."MoveLineDocEntry" AS "MoveDocEntry", K."MoveLineLineNum" AS "MoveLineNum",
	K."SalesDeliveryNoteLineDocEntry", K."SalesDeliveryNoteLineLineNum",
	K."TordeniaSalesShippingDocEntry", K."TordeniaSalesShippingLineNum",
	K."StockTransferDocEntry", K."StockTransferLineNum",
	K."Quantity", K."QuantityPerUom", K."QuantityUom2",
	P."ItemCode", P."Dscription" AS "ItemDescription", P."Uom", I."InvntItem" AS "IsInventoryItem",
	COALESCE(M."DestStorLocCode", P."StorLocCode") AS "StorLocCode", W."SboWhsCode",
	COALESCE(M."DestLogUnitIdentKey", P."LogUnitIdentKey") AS "LogUnitIdentKey",
	COALESCE(M."MasterLUID", (SELECT MAX(U."MasterLUID") FROM "TORDENIA_LMLU" U
		WHERE U."LUID" = COALESCE(M."DestLogUnitIdentKey", P."LogUnitIdentKey"))) AS "MasterLUID",
	COALESCE(M."DestQualityStatusCode", P."QualityStatusCode") AS "QualityStatusCode",
	COALESCE(M."ItemTransactionalInfoKey", P."ItemTransactionalInfoKey") AS "ItriKey",
	B."BatchNumber" AS "BatchNumber1", B."InternalBatchNumber" AS "BatchNumber2", B."BestBeforeDate",
	COALESCE(Q."BaseType", P."BaseType") AS "SalesDocType", COALESCE(Q."BaseEntry", P."BaseEntry") AS "SalesDocEntry",
	COALESCE(Q."BaseLine", P."BaseLine") AS "SalesDocLineNum",
	D."VisOrder" AS "SalesDocLineVisOrder", D."Price" AS "UnitPrice", H."CardCode",
	H."MoveToWarehouse", H."MoveToLocationCode", MW."SboWhsCode" AS "MoveToSboWarehouse",
	S."ItemCode" AS "SalesItemItemCode", S."Dscription" AS "SalesItemItemDescription", S."LineNum" AS "SalesItemLineNum",
	S."WhsCode" AS "SalesItemSboWhsCode", S."Quantity" AS "SalesItemQuantity", S."TreeType" AS "SalesItemTreeType",
	CASE WHEN S."LineNum" IS NULL THEN NULL ELSE D."Quantity" END AS "ComponentQuantity"
FROM "TORDENIA_DLPL" K
INNER JOIN "TORDENIA_PLLI" P ON P."DocEntry" = K."PickListLineDocEntry" AND P."LineNum" = K."PickListLineLineNum"
INNER JOIN "TORDENIA_PLHE" H ON H."DocEntry" = P."DocEntry"
INNER JOIN "OITM" I ON I."ItemCode" = P."ItemCode"
LEFT JOIN "TORDENIA_PLPL" Q ON P."BaseType" = 'TORDENIA_PLPH' AND Q."DocEntry" = P."BaseEntry" AND Q."LineNum" = P."BaseLine"
LEFT JOIN "TORDENIA_MVLI" M ON M."DocEntry" = K."MoveLineDocEntry" AND M."LineNum" = K."MoveLineLineNum"
LEFT JOIN "TORDENIA_OSEL" E ON E."Code" = COALESCE(M."DestStorLocCode", P."StorLocCode")
LEFT JOIN "TORDENIA_OSWH" W ON W."Code" = E."TordeniaWhsCode"
LEFT JOIN "TORDENIA_OSWH" MW ON MW."Code" = H."MoveToWarehouse"
LEFT JOIN "TORDENIA_ITRI" B ON B."InternalKey" = COALESCE(M."ItemTransactionalInfoKey", P."ItemTransactionalInfoKey")
LEFT JOIN (
	SELECT "ObjType", "DocEntry", "LineNum", "VisOrder", "Price", "TreeType", "Quantity" FROM "RDR1"
	UNION ALL
	SELECT "ObjType", "DocEntry", "LineNum", "VisOrder", "Price", "TreeType", "Quantity" FROM "INV1"
) D ON D."ObjType" = COALESCE(Q."BaseType", P."BaseType") AND D."DocEntry" = COALESCE(Q."BaseEntry", P."BaseEntry")
	AND D."LineNum" = COALESCE(Q."BaseLine", P."BaseLine")
LEFT JOIN (
	SELECT "ObjType", "DocEntry", "LineNum", "VisOrder", "TreeType", "Quantity", "ItemCode", "Dscription", "WhsCode" FROM "RDR1"
	UNION ALL
	SELECT "ObjType", "DocEntry", "LineNum", "VisOrder", "TreeType", "Quantity", "ItemCode", "Dscription", "WhsCode" FROM "INV1"
) S ON D."TreeType" = 'I' AND S."ObjType" = D."ObjType" AND S."DocEntry" = D."DocEntry" AND S."TreeType" = 'S'
	AND S."VisOrder" = (SELECT MAX(X."VisOrder") FROM (
			SELECT "ObjType", "DocEntry", "VisOrder", "TreeType" FROM "RDR1"
			UNION ALL
			SELECT "ObjType", "DocEntry", "VisOrder", "TreeType" FROM "INV1") X
		WHERE X."ObjType" = D."ObjType" AND X."DocEntry" = D."DocEntry" AND X."VisOrder" < D."VisOrder" AND X."TreeType" <> 'I')
