/*
 * Holds the string codes for the three cycle count kinds: lost-and-found, registration and direct.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
    public static class TordeniaCycleCountTypeCodes
    {
        public const string LOST_AND_FOUND = "LostAndFound";
        public const string REGISTRATION = "Registration";
        public const string DIRECT = "Direct";
    }
}
