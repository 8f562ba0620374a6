/*
 * Enumerates registration line states; zero is Open, the default for an unassigned value.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
    public enum TordeniaCycleCountRegistrationLineStatusCodes
    {
        Open = 0,
        RecountNeeded = 1,
        Closed = 2
    }
}
