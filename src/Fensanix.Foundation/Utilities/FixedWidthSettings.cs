using System;

namespace Fensanix.Foundation.Utilities
{
    /// <summary>
    /// Fixed width characters offset mode.
    /// </summary>
    [Flags]
    public enum FixedWidthSettings
    {
        /// <summary>
        /// Under Flags, zero and both bits together are also representable.
        /// </summary>
        OffsetIsZeroBased = 0x0001,
        OffsetIsOneBased = 0x0002
    }
}
