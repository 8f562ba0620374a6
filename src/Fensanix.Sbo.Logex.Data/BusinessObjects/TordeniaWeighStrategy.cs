/*
 * Enumerates weighing by order (zero, the default) or by item.
 */
using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    [Flags]
    public enum TordeniaWeighStrategy : int
    {
        ByOrder = 0,
        ByItem = 1
    }
}
