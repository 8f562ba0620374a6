-- The pick list robot's proposal step: the open sales order lines whose stock is there, one row per line, as
-- TORDENIA_SP_GetOpenSalesOrdersWithStockStatusInTmp left them (the robot calls it just before).
SELECT "ObjType", "DocEntry", "LineNum", "CardCode", "DocDueDate", "TordeniaWhsCode"
FROM "TORDENIA_WHD_OPEN_SO_TMP"
WHERE "StockStatus" = 'Y'
