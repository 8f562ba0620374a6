/*
 * Defines the contract for consumption algorithms. Given location, warehouse, item, batch, date,
 * LUID, quality and lock filters plus a quantity, an implementation returns the inventory items to
 * consume and sets an out flag for whether the full quantity was found.
 */
using System;
using System.Collections.ObjectModel;

using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.DataObjects;

using Fensanix.Sbo.Logex.Data.DataObjects;

namespace Fensanix.Sbo.Logex.Data.Algorithms.ConsummationAlgorithms
{
    public interface IConsumptionAlgorithm
    {
        /// <summary>
        /// Write-only, so callers supply the database connection and cannot read it back through
        /// this interface.
        /// </summary>
        TordeniaDbConnection Connection { set; }

        /// <summary>
        /// Returns selected items to be used in actual process consuming them
        /// </summary>
        Collection<InventoryItemInfo> GetItemsToConsume(string storLocCode, string sboWhsCode, string itemCode, Collection<string> batchNumbers, DateTime? bestBeforeDate, int? luid, Collection<string> qualityStatusCodes, DocumentRef lockedByDocRefOrFree, double quantity, bool useStockFromNonTordeniaWarehouse, out bool isFullQuantity);
    }
}
