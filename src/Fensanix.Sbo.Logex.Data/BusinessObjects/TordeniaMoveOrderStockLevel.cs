using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Contains the StockLevel of a move order
    /// </summary>
    [Flags]
    public enum TordeniaMoveOrderStockLevel : int
    {
        /// <summary>
        /// Level at which stock is moved: detail line, whole item or master logistic unit.
        /// </summary>
        Detail = 1,
        Item = 2,
        MasterLuid = 4,
    }
}
