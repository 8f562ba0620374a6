CREATE COLUMN TABLE "TORDENIA_LL_UPSN" (
    "InternalKey" INTEGER NOT NULL,
    "UPSTrackingNumber" NVARCHAR(100) NOT NULL,
    "SalesDeliveryDocEntry" INTEGER NOT NULL,
    "Canceled" NCHAR(1) DEFAULT 'N' NOT NULL,
    "UserSign" INTEGER,
    "CreateDateTime" TIMESTAMP NOT NULL,
    "UpdateDateTime" TIMESTAMP,
    "Version" INTEGER NOT NULL,
    PRIMARY KEY ("InternalKey")
)
GO
CREATE SEQUENCE "TORDENIA_LL_UPSN_S" START WITH 1
