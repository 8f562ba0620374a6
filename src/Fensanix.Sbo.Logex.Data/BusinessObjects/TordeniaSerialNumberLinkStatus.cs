using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Contains the serial number link status
    /// </summary>
    [Flags]
    public enum TordeniaSerialNumberLinkStatus : int
    {
        /// <summary>
        /// System is 0, so it cannot be tested with HasFlag. The other statuses are single bits.
        /// </summary>
        System = 0,
        NotProcessed = 1,
        Picked = 2,
        Packed = 4,
        Closed = 8,
    }
}
