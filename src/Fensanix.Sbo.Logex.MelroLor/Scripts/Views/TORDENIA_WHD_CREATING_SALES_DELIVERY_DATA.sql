-- The delivery program's lines (TordeniaCreatingSalesDeliveriesWHD): one row per picked unit that
-- TORDENIA_WHD_CREATING_SALES_DELIVERY lists (read from the same tables: a view that another reads cannot be dropped and
-- made again by the set-up on every database), grouped by the sales order (DocEntry) into one delivery, with the order's
-- header (ORDR), the order line it delivers (BaseType 17, RDR1: the base of the proposal line, TORDENIA_PLPL, that a
-- pick list line made from a proposal names, else the pick list line's own; description, warehouse, price), the
-- quantity the picking's move put on the unit (TORDENIA_LPLM, in the pick list line's unit) while the unit still holds
-- the item's stock there (TORDENIA_INVT, as TORDENIA_SHIPPING_LUID lists a unit; without a unit, the location), so that a
-- second run delivers nothing again (where no move is linked: the line's picked quantity less what the order line has
-- delivered already), and the stock as the product's line fields, where the move put it (TORDENIA_MVLI: location,
-- best-before date as yyyyMMdd, batch numbers of TORDENIA_ITRI, quality status, logistic unit and its SSCC), and for catch-weight items
-- (OITM) the picked weight in their second unit.
-- Made by MelroLor's set-up as written, over its HANA connection (its scripts are preprocessed for HANA).
CREATE OR REPLACE VIEW "TORDENIA_WHD_CREATING_SALES_DELIVERY_DATA" AS
SELECT O."DocEntry", O."DocDueDate", O."NumAtCard", O."CardCode", O."CardName", O."ShipToCode", O."PayToCode",
	17 AS "BaseType", R."DocEntry" AS "BaseEntry", R."LineNum" AS "BaseLine", P."ItemCode", R."Dscription", R."WhsCode",
	COALESCE(M."DestStorLocCode", P."StorLocCode") AS "U_TORDENIA_LOCO", TO_VARCHAR(B."BestBeforeDate", 'YYYYMMDD') AS "U_TORDENIA_BBDT",
	B."BatchNumber" AS "U_TORDENIA_BATC", B."InternalBatchNumber" AS "U_TORDENIA_BAT2",
	COALESCE(M."DestQualityStatusCode", P."QualityStatusCode") AS "U_TORDENIA_QYSC",
	COALESCE(M."DestLogUnitIdentKey", P."LogUnitIdentKey") AS "U_TORDENIA_LUID", U."SSCC" AS "U_TORDENIA_SSCC",
	P."Uom" AS "UomCode", COALESCE(K."Quantity" / P."QuantityPerUom", P."QtyPicked" - (R."Quantity" - R."OpenQty")) AS "Quantity",
	P."QuantityPerUom" AS "NumPerMsr", R."Price",
	I."U_TORDENIA_ICAW", CASE WHEN K."InternalKey" IS NULL THEN P."QtyPickedUom2" ELSE K."QuantityUom2" END AS "WeightToDeliver", I."U_TORDENIA_UOM2"
FROM "TORDENIA_PLHE" H
INNER JOIN "TORDENIA_PLLI" P ON P."DocEntry" = H."DocEntry"
LEFT JOIN "TORDENIA_PLPL" Q ON P."BaseType" = 'TORDENIA_PLPH' AND Q."DocEntry" = P."BaseEntry" AND Q."LineNum" = P."BaseLine"
INNER JOIN "RDR1" R ON R."DocEntry" = COALESCE(Q."BaseEntry", P."BaseEntry") AND R."LineNum" = COALESCE(Q."BaseLine", P."BaseLine")
INNER JOIN "ORDR" O ON O."DocEntry" = R."DocEntry"
INNER JOIN "OITM" I ON I."ItemCode" = P."ItemCode"
LEFT JOIN "TORDENIA_LPLM" K ON K."PickListDocEntry" = P."DocEntry" AND K."PickListLineNum" = P."LineNum"
LEFT JOIN "TORDENIA_MVLI" M ON M."DocEntry" = K."MoveDocEntry" AND M."LineNum" = K."MoveLineNum"
LEFT JOIN "TORDENIA_ITRI" B ON B."InternalKey" = COALESCE(M."ItemTransactionalInfoKey", P."ItemTransactionalInfoKey")
LEFT JOIN "TORDENIA_LUID" U ON U."InternalKey" = COALESCE(M."DestLogUnitIdentKey", P."LogUnitIdentKey")
WHERE H."DocStatus" = 'O' AND H."PickListStatus" IN ('P', 'T', 'K', 'E') AND COALESCE(Q."BaseType", P."BaseType") = '17' AND P."QtyPicked" > 0
	AND R."LineStatus" = 'O' AND (K."InternalKey" IS NULL AND P."QtyPicked" > R."Quantity" - R."OpenQty" OR EXISTS (SELECT 1 FROM "TORDENIA_INVT" V
		WHERE V."ItemCode" = P."ItemCode" AND V."StorLocCode" = M."DestStorLocCode" AND (V."LogUnitIdentKey" = M."DestLogUnitIdentKey" OR M."DestLogUnitIdentKey" IS NULL)))
	AND NOT EXISTS (SELECT 1 FROM "TORDENIA_DLPL" D WHERE D."PickListLineDocEntry" = P."DocEntry" AND D."PickListLineLineNum" = P."LineNum")
