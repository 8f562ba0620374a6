/*
 * Codes for whether sales deliveries are grouped: "Y", "N", or "C" to defer to the company
 * setting. The letters match those of the returnable-items check option, so both columns share one
 * encoding.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public static class TordeniaGroupSalesDeliveryTypeColumnValues
    {
        public static class DoNotGroupDelivery
        {
            public const string VALUE = "N";
            public const string DESCR = "Do not group delivery";
        }
        public static class GroupDelivery
        {
            public const string VALUE = "Y";
            public const string DESCR = "Group delivery";
        }
        public static class TakeSettingFromCompany
        {
            public const string VALUE = "C";
            public const string DESCR = "Take setting from company";
        }
    }
}
