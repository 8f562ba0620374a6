using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Contains the serialnumber management method
    /// </summary>
    [Flags]
    public enum TordeniaSerialNumberManagementMethod : int
    {
        /// <summary>
        /// None (0) means serial numbers are not managed by a pool.
        /// </summary>
        None = 0,
        Pool = 1,
    }
}
