-- Each open sales order per product warehouse of its open lines of managed items with its stock status (0 when the
-- warehouse's stock that no lock holds covers the open quantity of every such line, else 1), in TMP_GOSOWSS_1 for
-- the statement after the CALL (the pick-list robot's proposals, the open sales orders screens).
CREATE PROCEDURE "TORDENIA_SP_GetOpenSalesOrdersWithStockStatusInTmp" ()
LANGUAGE SQLSCRIPT
AS
BEGIN
    DELETE FROM "TMP_GOSOWSS_1";
    INSERT INTO "TMP_GOSOWSS_1" ("ObjType", "DocEntry", "DocNum", "CardCode", "CardName", "DocDueDate", "TordeniaWhsCode", "StockStatus")
    SELECT O."ObjType", O."DocEntry", O."DocNum", O."CardCode", O."CardName", O."DocDueDate", O."TordeniaWhsCode",
    	MAX(CASE WHEN O."OpenQuantity" <= O."FreeQuantity" THEN 0 ELSE 1 END) AS "StockStatus"
    FROM (
    	SELECT H."ObjType", H."DocEntry", H."DocNum", H."CardCode", H."CardName", H."DocDueDate", W."Code" AS "TordeniaWhsCode",
    		L."OpenInvQty" AS "OpenQuantity",
    		(SELECT COALESCE(SUM(V."Quantity"), 0) FROM "TORDENIA_INVT" V
    			INNER JOIN "TORDENIA_OSEL" E ON E."Code" = V."StorLocCode"
    			WHERE V."ItemCode" = L."ItemCode" AND E."TordeniaWhsCode" = W."Code")
    		- (SELECT COALESCE(SUM(K."Quantity"), 0) FROM "TORDENIA_INLD" K
    			WHERE K."ItemCode" = L."ItemCode" AND K."TordeniaWhsCode" = W."Code") AS "FreeQuantity"
    	FROM "ORDR" H
    	INNER JOIN "RDR1" L ON L."DocEntry" = H."DocEntry"
    	INNER JOIN "OITM" I ON I."ItemCode" = L."ItemCode" AND I."U_TORDENIA_IMBP" = 'Y'
    	INNER JOIN "TORDENIA_OSWH" W ON W."SboWhsCode" = L."WhsCode"
    	WHERE H."DocStatus" = 'O' AND L."LineStatus" = 'O'
    ) O
    GROUP BY O."ObjType", O."DocEntry", O."DocNum", O."CardCode", O."CardName", O."DocDueDate", O."TordeniaWhsCode";
END
