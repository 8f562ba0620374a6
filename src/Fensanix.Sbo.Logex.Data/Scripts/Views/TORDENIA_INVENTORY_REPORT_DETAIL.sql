-- The inventory report's detail rows: each row of the inventory totals (TORDENIA_INVT), its columns in the
-- order the report form's grid reads them by index (the view definition's columns): item (OITM), batch
-- (BatchNumber1, BatchNumber2 the internal batch number, BestBeforeDate, TORDENIA_ITRI), logistic unit (LUID,
-- SSCC, its supplier's id, TORDENIA_LUID), the ERP warehouse of its location (Warehouse, TORDENIA_OSEL/OSWH),
-- quality status, quantities; the receipt's document (DocEntry … CardName) and the master logistic unit are
-- not kept per inventory row and stay empty; IsFullPallet is 1 when the row is the only one on its logistic
-- unit. The older names (BarCode, LogUnitIdentKey, Uom, ItemTransactionalInfoKey) follow for the readers by name.
SELECT T0."ItemCode", I0."CodeBars", I0."ItemName",
	B0."BatchNumber" AS "BatchNumber1", B0."InternalBatchNumber" AS "BatchNumber2", B0."BestBeforeDate",
	T0."ItemTransactionalInfoKey" AS "ItriKey", T0."LogUnitIdentKey" AS "LUID", T0."SSCC", W0."SboWhsCode" AS "Warehouse",
	T0."StorLocCode", L0."Name" AS "StorLocName", T0."QualityStatusCode" AS "QualityStatus",
	T0."Quantity", T0."Uom" AS "InvntryUom", T0."QuantityUom2", T0."Uom2", T0."InternalKey",
	U0."SupplierLogisticUnitID" AS "SupplierLogUnitID",
	CAST(NULL AS INTEGER) AS "DocEntry", CAST(NULL AS INTEGER) AS "DocNum", CAST(NULL AS TIMESTAMP) AS "DocDate",
	CAST(NULL AS NVARCHAR(15)) AS "CardCode", CAST(NULL AS NVARCHAR(100)) AS "CardName",
	L0."TordeniaWhsCode" AS "TordeniaWarehouse", CAST(NULL AS INTEGER) AS "MasterLUID", CAST(NULL AS NVARCHAR(18)) AS "MasterSSCC",
	CASE WHEN T0."LogUnitIdentKey" IS NOT NULL AND NOT EXISTS (SELECT 1 FROM "TORDENIA_INVT" T1
		WHERE T1."LogUnitIdentKey" = T0."LogUnitIdentKey" AND T1."InternalKey" <> T0."InternalKey") THEN 1 ELSE 0 END AS "IsFullPallet",
	I0."ItmsGrpCod", I0."CodeBars" AS "BarCode", T0."LogUnitIdentKey", T0."Uom", T0."ItemTransactionalInfoKey"
FROM "TORDENIA_INVT" T0
INNER JOIN "OITM" I0 ON I0."ItemCode" = T0."ItemCode"
INNER JOIN "TORDENIA_OSEL" L0 ON L0."Code" = T0."StorLocCode"
LEFT OUTER JOIN "TORDENIA_OSWH" W0 ON W0."Code" = L0."TordeniaWhsCode"
LEFT OUTER JOIN "TORDENIA_ITRI" B0 ON B0."InternalKey" = T0."ItemTransactionalInfoKey"
LEFT OUTER JOIN "TORDENIA_LUID" U0 ON U0."InternalKey" = T0."LogUnitIdentKey"
