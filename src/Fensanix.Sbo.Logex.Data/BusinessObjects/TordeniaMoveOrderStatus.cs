using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Contains the status of a move
    /// </summary>
    [Flags]
    public enum TordeniaMoveOrderStatus : int
    {
        /// <summary>
        /// Each move status is a separate bit, so statuses can be combined in a filter mask.
        /// </summary>
        NothingMoved = 1,
        Closed = 2,
        PartiallyMoved = 4,
    }
}
