using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Contains the SSCC generation type of a logistics unit
    /// </summary>
    [Flags]
    public enum TordeniaLogisticUnitSsccType : int
    {
        /// <summary>
        /// None is 1, not 0, so a default(int) value matches no member.
        /// </summary>
        None = 1,
        Sscc = 2,
    }
}
