/*
 * Enumerates interface monitor processing states with power-of-two values, so states can be
 * combined.
 */
using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    [Flags]
    public enum TordeniaInterfaceMonitorProcessType : int
    {
        New = 1,
        Reprocessing = 2,
        Error = 4,
        Processed = 8,
    }
}
