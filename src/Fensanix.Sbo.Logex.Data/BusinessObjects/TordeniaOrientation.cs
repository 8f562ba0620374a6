using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Contains the print report orientation
    /// </summary>
    [Flags]
    public enum TordeniaOrientation : int
    {
        /// <summary>
        /// Page orientation passed to the report printer.
        /// </summary>
        Portrait = 1,
        Landscape = 2
    }
}
