-- The free stock's locked quantities per item and quality status (Item) that TordeniaInventoryProvider.GetFreeStock leaves on HANA for its
-- combined query (SboCommands.GetFreeStockPreQueries_HANA: DELETE, then INSERT of the SELECT of
-- BuildCombinedFreeStockLockedFromPart, whose columns these are in their order; the session's own rows).
CREATE GLOBAL TEMPORARY TABLE "TMP_TN_GetFreeStockLockedItem" ("LockedQuantity" DECIMAL(19,6), "LockedQuantityUom2" DECIMAL(19,6), "ItemCode" NVARCHAR(50), "QualityStatus" NVARCHAR(8), "TordeniaWhsCode" NVARCHAR(50)) ON COMMIT PRESERVE ROWS
