/*
 * Enumerates cycle count log states from New through Discarded. Zero is Invalid, which is what an
 * uninitialized field holds.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
    public enum TordeniaCycleCountLogStatusCodes
    {
        Invalid = 0,
        New = 1,
        PartiallyCounted = 2,
        Counted = 3,
        PartiallyProcessed = 4,
        Closed = 5,
        Removed = 6,
        Discarded = 7
    }
}
