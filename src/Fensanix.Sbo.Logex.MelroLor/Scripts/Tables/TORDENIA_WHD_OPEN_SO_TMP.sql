CREATE COLUMN TABLE "TORDENIA_WHD_OPEN_SO_TMP" (
    "ObjType" NVARCHAR(20) NOT NULL,
    "DocEntry" INTEGER NOT NULL,
    "LineNum" INTEGER NOT NULL,
    "CardCode" NVARCHAR(50),
    "DocDueDate" TIMESTAMP,
    "TordeniaWhsCode" NVARCHAR(50) NOT NULL,
    "StockStatus" NCHAR(1) NOT NULL,
    PRIMARY KEY ("ObjType", "DocEntry", "LineNum")
)
