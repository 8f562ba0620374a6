-- The free stock's locked quantities per location (Detail) that TordeniaInventoryProvider.GetFreeStock leaves on HANA for its
-- combined query (SboCommands.GetFreeStockPreQueries_HANA: DELETE, then INSERT of the SELECT of
-- BuildCombinedFreeStockLockedFromPart, whose columns these are in their order; the session's own rows).
CREATE GLOBAL TEMPORARY TABLE "TMP_TN_GetFreeStockLockedDetail" ("LockedQuantity" DECIMAL(19,6), "LockedQuantityUom2" DECIMAL(19,6), "ItemCode" NVARCHAR(50), "QualityStatus" NVARCHAR(8), "TordeniaWhsCode" NVARCHAR(50), "LocationCode" NVARCHAR(50), "LUID" INTEGER, "BatchNumber" NVARCHAR(36), "BatchNumber2" NVARCHAR(36), "BBD" TIMESTAMP, "ItriKey" INTEGER) ON COMMIT PRESERVE ROWS
