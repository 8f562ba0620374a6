/*
 * Names and field types for the freight charges definitions user table and its LOG_TABLE_NAME.
 * Each definition has a Code and a Name, a numeric freight code and shipping type code, and two
 * price-typed amounts: a cost and a minimum document price.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    [SboCertificationDocGenColumnDescrAttribute(typeof(SboUserTableMasterDataColumns))]
    public static class TordeniaFreightChargesDefinitionTable
    {
        public const string NAME = "@TORDENIA_FCDE";
        public const string DESCR = "Freight charges definitions";
        public const string LOG_TABLE_NAME = "@APMX_FCDE";

        public static class Columns
        {
            public static class Code
            {
                public const string NAME = "Code";
                public const string DESCR = "Freight charges definition code";
                public const SboFieldType TYPE = SboFieldType.Alpha;
            }

            /// <summary>
            /// Cost and MinDocPrice are Float with SUB_TYPE Price and SIZE 0. By contrast, the
            /// U_TORDENIA_ alpha fields in the event action table use SIZE 50.
            /// </summary>
            public static class Cost
            {
                public const string NAME = "U_TORDENIA_COST";
                public const string DESCR = "Cost";
                public const SboFieldType TYPE = SboFieldType.Float;
                public const int SIZE = 0;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.Price;
            }

            public static class FreightCode
            {
                public const string NAME = "U_TORDENIA_FCDE";
                public const string DESCR = "Freight Code";
                public const SboFieldType TYPE = SboFieldType.Numeric;
            }

            public static class MinDocPrice
            {
                public const string NAME = "U_TORDENIA_MDPR";
                public const string DESCR = "Min. document price";
                public const SboFieldType TYPE = SboFieldType.Float;
                public const int SIZE = 0;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.Price;
            }

            public static class Name
            {
                public const string NAME = "Name";
                public const string DESCR = "Freight charges definition name";
                public const SboFieldType TYPE = SboFieldType.Alpha;
            }

            public static class ShippingTypeCode
            {
                public const string NAME = "U_TORDENIA_SHTY";
                public const string DESCR = "Shipping type code";
                public const SboFieldType TYPE = SboFieldType.Numeric;
            }
        }
    }
}
