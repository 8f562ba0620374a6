/*
 * Three-way rule for moving something in one go: can, cannot, or must. The codes are the chars
 * 'Y', 'N' and 'M', so 'M' is the only value beyond a yes/no pair.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public static class TordeniaMoveInOneTimeColumnValues
    {
        public static class CanBeInOneTime
        {
            public const char VALUE = 'Y';
            public const string DESCR = "Can be moved in one time";
        }
        public static class CannotBeMovedInOneTime
        {
            public const char VALUE = 'N';
            public const string DESCR = "Cannot be move in one time";
        }
        public static class MustBeMovedInOneTime
        {
            public const char VALUE = 'M';
            public const string DESCR = "Must be moved in one time";
        }
    }
}
