using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Contains if the picklist proposal stock items are calculated from freestock (TordeniaTmpLockedInventory) or not
    /// </summary>
    [Flags]
    public enum TordeniaPickListProposalStockStatus : int
    {
        /// <summary>
        /// None (0) means no proposal stock was taken from free stock. Partially and All are
        /// exclusive codes.
        /// </summary>
        None = 0,
        Partially = 1,
        All = 2,
    }
}
