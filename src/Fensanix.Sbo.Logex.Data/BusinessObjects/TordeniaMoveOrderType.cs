using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Contains the type of a move
    /// </summary>
    [Flags]
    public enum TordeniaMoveOrderType : int
    {
        /// <summary>
        /// Move order types are single bits. The one exception is noted on PutAwayProduction.
        /// </summary>
        Move = 1,
        PutAway = 2,
        Replenish = 4,
        WarehouseTransfer = 8,
        /// <summary>
        /// 12 is PutAway (4) combined with WarehouseTransfer (8), so HasFlag for either of them is
        /// also true here.
        /// </summary>
        PutAwayProduction = 12
    }
}
