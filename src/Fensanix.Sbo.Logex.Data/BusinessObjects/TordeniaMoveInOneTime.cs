/*
 * Enumerates whether stock cannot, can, or must be moved in one go. Zero is Invalid, the default
 * of an unset value.
 */
using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Contains the MoveInOneTime
    /// </summary>
    [Flags]
    public enum TordeniaMoveInOneTime : int
    {
        Invalid = 0,
        CannotBeMovedInOneTime = 1,
        CanBeInOneTime = 2,
        MustBeMovedInOneTime = 4,
    }
}
