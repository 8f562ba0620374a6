CREATE PROCEDURE "TORDENIA_SP_GetOpenSalesOrdersWithStockStatus_SOLMEREXRobot" (IN card_code NVARCHAR(50))
LANGUAGE SQLSCRIPT
AS
BEGIN
    -- the open lines of open sales orders (of the customer given, else of all) that no open proposal holds yet, with
    -- the product's warehouse and whether its stock on hand covers the open quantity
    DELETE FROM "TORDENIA_SOLMEREX_OPEN_SO_TMP";
    INSERT INTO "TORDENIA_SOLMEREX_OPEN_SO_TMP" ("ObjType", "DocEntry", "LineNum", "CardCode", "DocDueDate", "TordeniaWhsCode", "StockStatus")
    SELECT T0."ObjType", T0."DocEntry", T1."LineNum", T0."CardCode", T0."DocDueDate", T2."Code",
        CASE WHEN IFNULL(T3."OnHand", 0) >= T1."OpenQty" THEN 'Y' ELSE 'N' END
    FROM "ORDR" T0
    INNER JOIN "RDR1" T1 ON T1."DocEntry" = T0."DocEntry" AND T1."LineStatus" = 'O'
    INNER JOIN "TORDENIA_OSWH" T2 ON T2."SboWhsCode" = T1."WhsCode"
    LEFT JOIN "OITW" T3 ON T3."ItemCode" = T1."ItemCode" AND T3."WhsCode" = T1."WhsCode"
    WHERE T0."DocStatus" = 'O' AND (:card_code IS NULL OR T0."CardCode" = :card_code)
      AND NOT EXISTS (SELECT 1 FROM "TORDENIA_PLPL" PL INNER JOIN "TORDENIA_PLPH" PH ON PH."DocEntry" = PL."DocEntry" AND PH."DocStatus" = 'O'
          WHERE PL."BaseType" = '17' AND PL."BaseEntry" = T1."DocEntry" AND PL."BaseLine" = T1."LineNum");
END
