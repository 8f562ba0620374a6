using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Contains the serialnumber status
    /// </summary>
    [Flags]
    public enum TordeniaSerialNumberStatus : int
    {
        /// <summary>
        /// Free (0) is the default state of a new serial number.
        /// </summary>
        Free = 0,
        Reserved = 1,
        Used = 2
    }
}
