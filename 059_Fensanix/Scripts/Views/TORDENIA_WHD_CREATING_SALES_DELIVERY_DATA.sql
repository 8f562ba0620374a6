-- The delivery program's lines (TordeniaCreatingSalesDeliveriesWHD): one row per picked line that
-- TORDENIA_WHD_CREATING_SALES_DELIVERY lists (read from the same tables: a view that another reads cannot be dropped and
-- made again by the set-up on every database), grouped by the sales order (DocEntry) into one delivery, with the order's
-- header (ORDR), the order line it delivers (BaseType 17, RDR1: description, warehouse, price), the picked quantity in
-- the pick list line's unit less what the order line has delivered already (so that a second run delivers nothing again) and the stock it took as the product's line fields (location, best-before date as
-- yyyyMMdd, batch numbers of TORDENIA_ITRI, quality status, logistic unit and its SSCC), and for catch-weight items
-- (OITM) the picked weight in their second unit.
-- Made by MelroLor's set-up as written, over its HANA connection (its scripts are preprocessed for HANA).
CREATE OR REPLACE VIEW "TORDENIA_WHD_CREATING_SALES_DELIVERY_DATA" AS
SELECT O."DocEntry", O."DocDueDate", O."NumAtCard", O."CardCode", O."CardName", O."ShipToCode", O."PayToCode",
	17 AS "BaseType", P."BaseEntry", P."BaseLine", P."ItemCode", R."Dscription", R."WhsCode",
	P."StorLocCode" AS "U_TORDENIA_LOCO", TO_VARCHAR(B."BestBeforeDate", 'YYYYMMDD') AS "U_TORDENIA_BBDT",
	B."BatchNumber" AS "U_TORDENIA_BATC", B."InternalBatchNumber" AS "U_TORDENIA_BAT2",
	P."QualityStatusCode" AS "U_TORDENIA_QYSC", P."LogUnitIdentKey" AS "U_TORDENIA_LUID", U."SSCC" AS "U_TORDENIA_SSCC",
	P."Uom" AS "UomCode", P."QtyPicked" - (R."Quantity" - R."OpenQty") AS "Quantity", P."QuantityPerUom" AS "NumPerMsr", R."Price",
	I."U_TORDENIA_ICAW", P."QtyPickedUom2" AS "WeightToDeliver", I."U_TORDENIA_UOM2"
FROM "TORDENIA_PLHE" H
INNER JOIN "TORDENIA_PLLI" P ON P."DocEntry" = H."DocEntry"
INNER JOIN "ORDR" O ON O."DocEntry" = P."BaseEntry"
INNER JOIN "RDR1" R ON R."DocEntry" = P."BaseEntry" AND R."LineNum" = P."BaseLine"
INNER JOIN "OITM" I ON I."ItemCode" = P."ItemCode"
LEFT JOIN "TORDENIA_ITRI" B ON B."InternalKey" = P."ItemTransactionalInfoKey"
LEFT JOIN "TORDENIA_LUID" U ON U."InternalKey" = P."LogUnitIdentKey"
WHERE H."DocStatus" = 'O' AND H."PickListStatus" = 'P' AND P."BaseType" = '17' AND P."QtyPicked" > 0
	AND R."LineStatus" = 'O' AND P."QtyPicked" > R."Quantity" - R."OpenQty"
	AND NOT EXISTS (SELECT 1 FROM "TORDENIA_DLPL" K WHERE K."PickListLineDocEntry" = P."DocEntry" AND K."PickListLineLineNum" = P."LineNum")
