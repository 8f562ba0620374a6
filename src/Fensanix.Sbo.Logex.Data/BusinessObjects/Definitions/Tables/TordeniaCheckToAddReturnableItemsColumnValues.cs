/*
 * Fixed codes and captions for a yes/no option with a third choice that defers to the company-wide
 * setting. Each nested class pairs the one-letter VALUE that is stored with the DESCR text that is
 * shown for it.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public static class TordeniaCheckToAddReturnableItemsColumnValues
    {
        public static class No
        {
            public const string VALUE = "N";
            public const string DESCR = "No";
        }
        public static class TakeSettingFromCompany
        {
            public const string VALUE = "C";
            public const string DESCR = "Take setting from company";
        }
        public static class Yes
        {
            public const string VALUE = "Y";
            public const string DESCR = "Yes";
        }
    }
}
