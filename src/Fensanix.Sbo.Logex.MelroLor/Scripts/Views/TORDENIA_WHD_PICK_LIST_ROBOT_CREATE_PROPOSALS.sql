-- The pick list robot's proposal step: the open sales orders whose stock is there (stock status 0), one row per
-- order and product warehouse (no line: LineNum NULL), as the
-- product's TORDENIA_SP_GetOpenSalesOrdersWithStockStatusInTmp left them in TMP_GOSOWSS_1 (the robot calls it just
-- before it reads this view).
-- Made by MelroLor's set-up as written, over its HANA connection (its scripts are preprocessed for HANA).
CREATE OR REPLACE VIEW "TORDENIA_WHD_PICK_LIST_ROBOT_CREATE_PROPOSALS" AS
SELECT "ObjType", "DocEntry", CAST(NULL AS INTEGER) AS "LineNum", "CardCode", "DocDueDate", "TordeniaWhsCode"
FROM "TMP_GOSOWSS_1"
WHERE "StockStatus" = 0
