using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Contains the status of a container
    /// </summary>
    [Flags]
    public enum TordeniaContainerStatus : int
    {
        /// <summary>
        /// Each status has its own bit, so a set of statuses can be passed as one mask.
        /// </summary>
        Open = 1,
        InTransit = 2,
        Delivered = 4,
        Closed = 8
    }
}
