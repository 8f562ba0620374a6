/*
 * Defines the valid-values table for batch attributes as constants: its table name, description
 * and log table name, and for each column its name, description, field type and, for most columns,
 * a size and subtype. U_BatchAttributeType links each row to a row of the batch attribute type
 * table, and U_Value holds the allowed value text.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    [SboCertificationDocGenColumnDescr(typeof(SboUserTableMasterDataColumns))]
    public class TordeniaBatchAttributeValidValuesTable
    {
        public const string NAME = "@TORDENIA_BAVV";
        public const string DESCR = "Fensanix batch attribute valid values.";
        /// <summary>
        /// The log table name cannot be derived from NAME, so it must be kept in step by hand.
        /// </summary>
        public const string LOG_TABLE_NAME = "@APMX_BVVT";

        public class Columns
        {
            public class BatchAttributeType
            {
                public const string NAME = "U_BatchAttributeType";
                public const string DESCR = "Batch attribute type";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 50;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                /// <summary>
                /// LINKED_TABLE is taken from the type table's NAME constant, so it follows any
                /// rename, and a SIZE of 50 equals that table's Code SIZE, so every type code fits.
                /// </summary>
                public const string LINKED_TABLE = TordeniaBatchAttributeTypeTable.NAME;
            }
            public class Value
            {
                public const string NAME = "U_Value";
                public const string DESCR = "Value";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                /// <summary>
                /// This is 254 so that a valid value fits the AttributeValue column of TORDENIA_ITBA,
                /// which also holds 254.
                /// </summary>
                public const int SIZE = 254;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
            /// <summary>
            /// As in the type table, Code and Name have no SUB_TYPE and Name has no SIZE.
            /// </summary>
            public static class Code
            {
                public const string NAME = "Code";
                public const string DESCR = "Code";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 50;
            }

            public static class Name
            {
                public const string NAME = "Name";
                public const string DESCR = "Name";
                public const SboFieldType TYPE = SboFieldType.Alpha;
            }
        }
    }
}
