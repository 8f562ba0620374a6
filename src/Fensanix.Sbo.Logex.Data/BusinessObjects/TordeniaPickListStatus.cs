/*
 * Enumerates picklist header states as distinct powers of two from 1 to 2048, so states can be
 * combined and tested with bitwise masks. No state is zero, so an unset value matches none of
 * them.
 */
using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Picklistheader TordeniaStatus
    /// </summary>
    [Flags]
    public enum TordeniaPickListStatus : int
    {
        NotReady = 1,
        Closed = 2,
        PartiallyReady = 4,
        Ready = 8,
        PartiallyPicked = 16,
        Picked = 32,
        PartiallyDelivered = 64,
        PartiallyPacked = 128,
        Packed = 256,
        ForcedClosed = 512,
        PartiallyShipped = 1024,
        Shipped = 2048,
    }
}
