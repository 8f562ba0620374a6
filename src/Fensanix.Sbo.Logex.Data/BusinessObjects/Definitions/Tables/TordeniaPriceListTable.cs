/*
 * Extends the base price list table definition with constants for the fields added to price lists.
 * The derived Columns class inherits the base column classes, so TordeniaPriceListTable.Columns
 * reaches both the standard and the added columns. The two sales flags default to N, and the four
 * UDF columns are 20-character text fields with no default.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public class TordeniaPriceListTable : SboPriceListTable
    {
        public TordeniaPriceListTable()
            : base()
        {
        }
        
        /// <summary>
        /// The new modifier hides the base Columns type under this name. Deriving from it keeps the
        /// base's nested column classes reachable through this one.
        /// </summary>
        public new class Columns : SboPriceListTable.Columns
        {
            public Columns()
            {
            }

            /// <summary>
            /// Single-character flag with default N, like SalesDocVisible below.
            /// </summary>
            public static class SalesDocDefault
            {
                public const string NAME = "U_TORDENIA_SALDOC_DEF";
                public const string DESCR = "Default in Sales Line Detail Form";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }

            public static class SalesDocVisible
            {
                public const string NAME = "U_TORDENIA_SALDOC_VIS";
                public const string DESCR = "Visible in Sales Line Detail Form";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }

            public static class Uom2PriceUDF
            {
                /// <summary>
                /// Stored as Alpha of SIZE 20 and described as naming a UDF, so the value is text
                /// of at most 20 characters, not a numeric price.
                /// </summary>
                public const string NAME = "U_TORDENIA_UOM2PRICEUDF";
                public const string DESCR = "UOM2 Item Price UDF";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 20;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            public static class Uom2PrudUDF
            {
                public const string NAME = "U_TORDENIA_UOM2PRUD_UDF";
                /// <summary>
                /// Although DESCR mentions an update date, the column is Alpha, not Date, so it
                /// holds up to 20 characters of text.
                /// </summary>
                public const string DESCR = "UOM2 Item Price update date UDF";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 20;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            public static class ValidFromUDF
            {
                /// <summary>
                /// Same Alpha SIZE 20 layout as the UOM2 fields; neither this nor ValidTillUDF has
                /// a default.
                /// </summary>
                public const string NAME = "U_TORDENIA_VALIDFROM_UDF";
                public const string DESCR = "Pricelist valid from UDF";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 20;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            public static class ValidTillUDF
            {
                public const string NAME = "U_TORDENIA_VALIDTILL_UDF";
                public const string DESCR = "Pricelist valid till UDF";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 20;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
        }
    }
}
