-- The free stock's inventory per location (Detail) that TordeniaInventoryProvider.GetFreeStock leaves on HANA for its combined
-- query (SboCommands.GetFreeStockPreQueries_HANA: DELETE, then INSERT of the SELECT of BuildCombinedFreeStockInventoryFromPart,
-- whose columns these are in their order; the session's own rows).
-- (with PrioritizeByPickLocations the statement gives IsPickLoc before ItriKey, which this table has no column for).
CREATE GLOBAL TEMPORARY TABLE "TMP_TN_GetFreeStockInventoryDetail" ("InventoryQuantity" DECIMAL(19,6), "InventoryQuantityUom2" DECIMAL(19,6), "ItemCode" NVARCHAR(50), "QualityStatus" NVARCHAR(8), "TordeniaWhsCode" NVARCHAR(50), "LocationCode" NVARCHAR(50), "LocationType" NVARCHAR(50), "InternalKey" INTEGER, "LUID" INTEGER, "MasterLUID" INTEGER, "ItriKey" INTEGER) ON COMMIT PRESERVE ROWS
