CREATE COLUMN TABLE "TORDENIA_SELNERIO_PUPR" (
    "InternalKey" INTEGER NOT NULL,
    "CardCode" NVARCHAR(15) NOT NULL,
    "Sequence" INTEGER NOT NULL,
    "ItemCode" NVARCHAR(50) NOT NULL,
    "ValidFrom" TIMESTAMP,
    "ValidTo" TIMESTAMP,
    "GrossPurchasePrice" DOUBLE NOT NULL,
    "NetPurchasePrice" DOUBLE NOT NULL,
    "QtyDiscQuantity" DOUBLE NOT NULL,
    "QtyDiscDiscount" DOUBLE NOT NULL,
    "QtyDiscCost" DOUBLE NOT NULL,
    "Transport" DOUBLE NOT NULL,
    "ExtraCosts" DOUBLE NOT NULL,
    "LandedCost" DOUBLE NOT NULL,
    "IsDefault" NCHAR(1) DEFAULT 'N' NOT NULL,
    "ExchangeRate" DOUBLE NOT NULL,
    "Canceled" NCHAR(1) DEFAULT 'N' NOT NULL,
    "UserSign" INTEGER,
    "CreateDateTime" TIMESTAMP NOT NULL,
    "UpdateDateTime" TIMESTAMP,
    "Version" INTEGER NOT NULL,
    PRIMARY KEY ("InternalKey")
)
GO
CREATE SEQUENCE "TORDENIA_SELNERIO_PUPR_S" START WITH 1
