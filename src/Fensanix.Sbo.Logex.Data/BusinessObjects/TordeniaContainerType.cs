using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Contains the type of a container
    /// </summary>
    [Flags]
    public enum TordeniaContainerType : int
    {
        /// <summary>
        /// Route (3) has the same bits as Sales combined with Purchase, so compare by equality, not
        /// HasFlag.
        /// </summary>
        Sales = 1,
        Purchase = 2,
        Route = 3,
    }
}
