using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Contains the status of an interface monitor entry
    /// </summary>
    [Flags]
    public enum TordeniaInterfaceMonitorStatus : int
    {
        /// <summary>
        /// Status of one interface monitor entry. The codes are stored, so keep the values.
        /// </summary>
        New = 1,
        Processed = 2,
        Error = 4
    }
}
