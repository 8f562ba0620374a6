-- the tables BelriLor's jobs keep their own rows in, made once: the SSCC double check (TORDENIA_SOLMEREX_DCSS and its
-- key sequence, TordeniaDoubleCheckSSCCProvider), the item master interface's status of what the
-- warehouse automation was sent (TORDENIA_SOLMEREX_WAIS), the pick list robot's open sales order lines with their
-- stock status (TORDENIA_SOLMEREX_OPEN_SO_TMP, filled by TORDENIA_SP_GetOpenSalesOrdersWithStockStatus_SOLMEREXRobot)
CREATE PROCEDURE "TORDENIA_SP_BelriLorCreateTables" ()
LANGUAGE SQLSCRIPT
AS
BEGIN
    DECLARE tableCount INTEGER;
    SELECT COUNT(*) INTO tableCount FROM "SYS"."TABLES" WHERE "SCHEMA_NAME" = CURRENT_SCHEMA AND "TABLE_NAME" = 'TORDENIA_SOLMEREX_DCSS';
    IF :tableCount = 0 THEN
        CREATE COLUMN TABLE "TORDENIA_SOLMEREX_DCSS" (
            "InternalKey" INTEGER NOT NULL PRIMARY KEY,
            "Canceled" NCHAR(1) DEFAULT 'N',
            "UserSign" INTEGER,
            "CreateDateTime" TIMESTAMP,
            "UpdateDateTime" TIMESTAMP,
            "Version" INTEGER,
            "SSCC" NVARCHAR(20),
            "IsShipped" NCHAR(1),
            "BaseType" NVARCHAR(20),
            "BaseEntry" INTEGER,
            "LUID" INTEGER,
            "BaseDocNum" INTEGER
        );
        CREATE SEQUENCE "TORDENIA_SOLMEREX_DCSS_S" START WITH 1;
    END IF;
    SELECT COUNT(*) INTO tableCount FROM "SYS"."TABLES" WHERE "SCHEMA_NAME" = CURRENT_SCHEMA AND "TABLE_NAME" = 'TORDENIA_SOLMEREX_WAIS';
    IF :tableCount = 0 THEN
        CREATE COLUMN TABLE "TORDENIA_SOLMEREX_WAIS" (
            "ItemCode" NVARCHAR(50) NOT NULL,
            "WALCode" NVARCHAR(50),
            "TORDENIA_BTIT_Code" NVARCHAR(50),
            "ContainerType" NVARCHAR(254),
            "DividerType" NVARCHAR(254),
            "Action" NVARCHAR(1),
            "LastTxTime" TIMESTAMP
        );
    END IF;
    SELECT COUNT(*) INTO tableCount FROM "SYS"."TABLES" WHERE "SCHEMA_NAME" = CURRENT_SCHEMA AND "TABLE_NAME" = 'TORDENIA_SOLMEREX_OPEN_SO_TMP';
    IF :tableCount = 0 THEN
        CREATE COLUMN TABLE "TORDENIA_SOLMEREX_OPEN_SO_TMP" (
            "ObjType" NVARCHAR(20) NOT NULL,
            "DocEntry" INTEGER NOT NULL,
            "LineNum" INTEGER NOT NULL,
            "CardCode" NVARCHAR(50),
            "DocDueDate" TIMESTAMP,
            "TordeniaWhsCode" NVARCHAR(50) NOT NULL,
            "StockStatus" NCHAR(1) NOT NULL,
            PRIMARY KEY ("ObjType", "DocEntry", "LineNum")
        );
    END IF;
END
