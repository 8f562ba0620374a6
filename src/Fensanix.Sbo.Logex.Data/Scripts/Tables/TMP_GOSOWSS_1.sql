-- The open sales orders with their stock status that TORDENIA_SP_GetOpenSalesOrdersWithStockStatusInTmp leaves for
-- the statement after its CALL (the session's own rows): the columns of TORDENIA_OPEN_SALES_ORDERS_WITH_STOCK_STATUS.
CREATE GLOBAL TEMPORARY TABLE "TMP_GOSOWSS_1" ("ObjType" NVARCHAR(20), "DocEntry" INTEGER NOT NULL, "DocNum" INTEGER,
	"CardCode" NVARCHAR(15), "CardName" NVARCHAR(100), "DocDueDate" TIMESTAMP, "TordeniaWhsCode" NVARCHAR(50), "StockStatus" INTEGER)
	ON COMMIT PRESERVE ROWS
