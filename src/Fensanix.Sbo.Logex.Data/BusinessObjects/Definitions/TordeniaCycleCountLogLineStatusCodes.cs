/*
 * Enumerates cycle count log line states; zero is Invalid, so an unset value reads as Invalid.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
    public enum TordeniaCycleCountLogLineStatusCodes
    {
        Invalid = 0,
        Counted = 1,
        PartiallyProcessed = 2,
        Closed = 3,
        Discarded = 4
    }
}
