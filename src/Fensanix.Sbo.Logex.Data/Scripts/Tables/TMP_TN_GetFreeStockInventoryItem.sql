-- The free stock's inventory per item and quality status (Item) that TordeniaInventoryProvider.GetFreeStock leaves on HANA for its combined
-- query (SboCommands.GetFreeStockPreQueries_HANA: DELETE, then INSERT of the SELECT of BuildCombinedFreeStockInventoryFromPart,
-- whose columns these are in their order; the session's own rows).
CREATE GLOBAL TEMPORARY TABLE "TMP_TN_GetFreeStockInventoryItem" ("InventoryQuantity" DECIMAL(19,6), "InventoryQuantityUom2" DECIMAL(19,6), "ItemCode" NVARCHAR(50), "QualityStatus" NVARCHAR(8), "TordeniaWhsCode" NVARCHAR(50)) ON COMMIT PRESERVE ROWS
