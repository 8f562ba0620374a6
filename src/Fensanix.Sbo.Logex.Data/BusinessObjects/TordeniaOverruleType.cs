/*
 * Enumerates weighing overrule choices. The first value is zero, so an unset field reads as
 * SelectDifferentScale.
 */
using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    [Flags]
    public enum TordeniaOverruleType : int
    {
        SelectDifferentScale = 0,
        WeighLess = 1,
        WeighMore = 2,
        SetDefaultScale = 3
    }
}
