-- The inventory report's detail rows: each row of the inventory totals (TORDENIA_INVT) with its item
-- (ItemName, ItmsGrpCod, its bar code as BarCode and CodeBars, OITM), its batch (BatchNumber1, BatchNumber2
-- the internal batch number, BestBeforeDate, TORDENIA_ITRI), the ERP warehouse of its location (Warehouse,
-- TORDENIA_OSEL/OSWH), its logistic unit (SSCC) and quality status (QualityStatus); IsFullPallet is 1 when
-- the row is the only one on its logistic unit.
SELECT T0."InternalKey", T0."ItemCode", I0."ItemName", I0."ItmsGrpCod", I0."CodeBars" AS "BarCode", I0."CodeBars",
	B0."BatchNumber" AS "BatchNumber1", B0."InternalBatchNumber" AS "BatchNumber2", B0."BestBeforeDate",
	T0."LogUnitIdentKey", T0."SSCC", T0."StorLocCode", W0."SboWhsCode" AS "Warehouse", T0."QualityStatusCode" AS "QualityStatus",
	T0."Quantity", T0."Uom", T0."QuantityUom2", T0."Uom2", T0."ItemTransactionalInfoKey",
	CASE WHEN T0."LogUnitIdentKey" IS NOT NULL AND NOT EXISTS (SELECT 1 FROM "TORDENIA_INVT" T1
		WHERE T1."LogUnitIdentKey" = T0."LogUnitIdentKey" AND T1."InternalKey" <> T0."InternalKey") THEN 1 ELSE 0 END AS "IsFullPallet"
FROM "TORDENIA_INVT" T0
INNER JOIN "OITM" I0 ON I0."ItemCode" = T0."ItemCode"
INNER JOIN "TORDENIA_OSEL" L0 ON L0."Code" = T0."StorLocCode"
LEFT OUTER JOIN "TORDENIA_OSWH" W0 ON W0."Code" = L0."TordeniaWhsCode"
LEFT OUTER JOIN "TORDENIA_ITRI" B0 ON B0."InternalKey" = T0."ItemTransactionalInfoKey"
