/*
 * Describes the user table "@TORDENIA_LUMT", which pairs a GS1 unit-of-measure code with a GS1
 * measure-type code, together with its log table name and the full field definitions of its three
 * U_ columns. The attribute names SboUserTableMasterDataColumns, the same type that Columns
 * inherits from. The standard master-data columns therefore come from that base, and only the user
 * fields are declared here.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    [SboCertificationDocGenColumnDescr(typeof(SboUserTableMasterDataColumns))]
    public static class TordeniaLinkGS1UomMeasureTypeTable
    {
        public const string NAME = "@TORDENIA_LUMT";
        public const string DESCR = "Links between 'GS1 units of measurement.' and 'GS1 Measure types.'.";
        public const string LOG_TABLE_NAME = "@APMX_LUMT";

        public class Columns : SboUserTableMasterDataColumns
        {
            public Columns()
            {
            }

            public static class ApplicationIdentifier
            {
                public const string NAME = "U_AI";
                public const string DESCR = "Appl. Identifier";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 4;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// Both reference columns are Alpha with SIZE 8, so a code in the referenced tables
            /// longer than 8 characters would not fit here. The two sizes have to grow together
            /// with those codes.
            /// </summary>
            public static class GS1MeasureTypeCode
            {
                public const string NAME = "U_GS1MeasureTypeCode";
                public const string DESCR = "The GS1 Measure type code. Reference to @TORDENIA_GSMT.Code";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 8;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            public static class GS1UomCode
            {
                public const string NAME = "U_GS1UomCode";
                public const string DESCR = "The GS1 UOM code. Reference to @TORDENIA_GSUM.Code";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 8;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
        }
    }
}
