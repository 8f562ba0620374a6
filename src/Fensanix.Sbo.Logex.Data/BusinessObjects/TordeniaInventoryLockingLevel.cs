using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Contains the locking levels for the tordeniaTmpLockedInventory table, which stocks are locked and in what levels for free
    /// </summary>
    [Flags]
    public enum TordeniaInventoryLockingLevel : int
    {
        /// <summary>
        /// Zero means no locking and cannot be tested with HasFlag. The other levels are single
        /// bits and may be combined.
        /// </summary>
        ItemNoLocking = 0,
        ItemQuality = 1,
        ItemBatchNumberBestBeforeDate = 2,
        ItemLUID = 4,
        ItemDetail = 8,
        LockAfterLinedUp = 16,
        Customer = 32,
        ProdOrder = 64
    }
}
