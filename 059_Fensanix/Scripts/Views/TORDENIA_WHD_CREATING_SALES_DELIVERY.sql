-- The sales deliveries the delivery program creates: the picked lines (QtyPicked) of the open pick lists picked in full
-- (TORDENIA_PLHE status P) that are based on open sales order lines (TORDENIA_PLLI type 17, RDR1) and not delivered
-- yet (the order line has delivered less than was picked, and no delivery line is linked to them in TORDENIA_DLPL), one row per pick list line with the stock it took
-- (location, logistic unit, quality status, batch key).
-- Made by MelroLor's set-up as written, over its HANA connection (its scripts are preprocessed for HANA).
CREATE OR REPLACE VIEW "TORDENIA_WHD_CREATING_SALES_DELIVERY" AS
SELECT L."DocEntry" AS "PickListDocEntry", L."LineNum" AS "PickListLineNum", L."BaseEntry", L."BaseLine", L."ItemCode",
	L."QtyPicked", L."QtyPickedUom2", L."Uom", L."QuantityPerUom", L."StorLocCode", L."LogUnitIdentKey",
	L."QualityStatusCode", L."ItemTransactionalInfoKey"
FROM "TORDENIA_PLHE" H
INNER JOIN "TORDENIA_PLLI" L ON L."DocEntry" = H."DocEntry"
INNER JOIN "RDR1" R ON R."DocEntry" = L."BaseEntry" AND R."LineNum" = L."BaseLine"
WHERE H."DocStatus" = 'O' AND H."PickListStatus" = 'P' AND L."BaseType" = '17' AND L."QtyPicked" > 0
	AND R."LineStatus" = 'O' AND L."QtyPicked" > R."Quantity" - R."OpenQty"
	AND NOT EXISTS (SELECT 1 FROM "TORDENIA_DLPL" K WHERE K."PickListLineDocEntry" = L."DocEntry" AND K."PickListLineLineNum" = L."LineNum")
