-- The sales deliveries the delivery program creates: the picked lines (QtyPicked) of the open pick lists whose picking
-- is done (TORDENIA_PLHE status P, T, K or E, as the pick list provider's IsPickListPicked counts them: picked, partly
-- or wholly packed, partly delivered) that stand for open sales order lines (RDR1: the base of the proposal line,
-- TORDENIA_PLPL, that a pick list line made from a proposal names, else the pick list line's own, type 17) and are not
-- delivered yet (no delivery line is linked to them in TORDENIA_DLPL), one row per unit the picking put the stock on
-- (the moves of TORDENIA_LPLM to TORDENIA_MVLI: their quantity in the pick list line's unit, destination location,
-- logistic unit, quality status and batch key) while that unit still holds the item's stock there (TORDENIA_INVT, as
-- TORDENIA_SHIPPING_LUID lists a unit; without a unit, the location), so a delivered unit is not listed again; a line
-- no move is linked to (no stock was moved) with its own, while its order line has delivered less than was picked.
-- Made by MelroLor's set-up as written, over its HANA connection (its scripts are preprocessed for HANA).
CREATE OR REPLACE VIEW "TORDENIA_WHD_CREATING_SALES_DELIVERY" AS
SELECT L."DocEntry" AS "PickListDocEntry", L."LineNum" AS "PickListLineNum", R."DocEntry" AS "BaseEntry", R."LineNum" AS "BaseLine", L."ItemCode",
	CAST(COALESCE(K."Quantity" / L."QuantityPerUom", L."QtyPicked") AS DECIMAL(19, 6)) AS "QtyPicked",
	CASE WHEN K."InternalKey" IS NULL THEN L."QtyPickedUom2" ELSE K."QuantityUom2" END AS "QtyPickedUom2", L."Uom", L."QuantityPerUom",
	COALESCE(M."DestStorLocCode", L."StorLocCode") AS "StorLocCode", COALESCE(M."DestLogUnitIdentKey", L."LogUnitIdentKey") AS "LogUnitIdentKey",
	COALESCE(M."DestQualityStatusCode", L."QualityStatusCode") AS "QualityStatusCode",
	COALESCE(M."ItemTransactionalInfoKey", L."ItemTransactionalInfoKey") AS "ItemTransactionalInfoKey"
FROM "TORDENIA_PLHE" H
INNER JOIN "TORDENIA_PLLI" L ON L."DocEntry" = H."DocEntry"
LEFT JOIN "TORDENIA_PLPL" Q ON L."BaseType" = 'TORDENIA_PLPH' AND Q."DocEntry" = L."BaseEntry" AND Q."LineNum" = L."BaseLine"
INNER JOIN "RDR1" R ON R."DocEntry" = COALESCE(Q."BaseEntry", L."BaseEntry") AND R."LineNum" = COALESCE(Q."BaseLine", L."BaseLine")
LEFT JOIN "TORDENIA_LPLM" K ON K."PickListDocEntry" = L."DocEntry" AND K."PickListLineNum" = L."LineNum"
LEFT JOIN "TORDENIA_MVLI" M ON M."DocEntry" = K."MoveDocEntry" AND M."LineNum" = K."MoveLineNum"
WHERE H."DocStatus" = 'O' AND H."PickListStatus" IN ('P', 'T', 'K', 'E') AND COALESCE(Q."BaseType", L."BaseType") = '17' AND L."QtyPicked" > 0
	AND R."LineStatus" = 'O' AND (K."InternalKey" IS NULL AND L."QtyPicked" > R."Quantity" - R."OpenQty" OR EXISTS (SELECT 1 FROM "TORDENIA_INVT" V
		WHERE V."ItemCode" = L."ItemCode" AND V."StorLocCode" = M."DestStorLocCode" AND (V."LogUnitIdentKey" = M."DestLogUnitIdentKey" OR M."DestLogUnitIdentKey" IS NULL)))
	AND NOT EXISTS (SELECT 1 FROM "TORDENIA_DLPL" D WHERE D."PickListLineDocEntry" = L."DocEntry" AND D."PickListLineLineNum" = L."LineNum")
