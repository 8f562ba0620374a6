/*
 * Defines the batch attribute type table as constants only: its table name, description and log
 * table name, and for each column its name, description, field type and, for most columns, a size
 * and subtype. The U_ columns are non-static nested classes holding five or six constants each,
 * while Code and Name are static classes with fewer. Other code reads these constants by name. The
 * valid-values table links to this table through NAME.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    [SboCertificationDocGenColumnDescr(typeof(SboUserTableMasterDataColumns))]
    public class TordeniaBatchAttributeTypeTable
    {
        /// <summary>
        /// TordeniaBatchAttributeValidValuesTable uses this constant as its LINKED_TABLE, so
        /// renaming it changes that link too.
        /// </summary>
        public const string NAME = "@TORDENIA_BATT";
        public const string DESCR = "Fensanix batch attribute types.";
        /// <summary>
        /// The log table name shares neither prefix nor suffix with NAME, so it cannot be derived
        /// from NAME and must be kept in step by hand.
        /// </summary>
        public const string LOG_TABLE_NAME = "@APMX_BATT";

        public class Columns
        {
            public class Convertor
            {
                /// <summary>
                /// User columns carry the U_ prefix, unlike the Code and Name columns further down.
                /// </summary>
                public const string NAME = "U_Convertor";
                public const string DESCR = "Convertor";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                /// <summary>
                /// The size is 8 because the convertor code is stored in TORDENIA_ITBA.ValueConvertor,
                /// which has a length of 8.
                /// </summary>
                public const int SIZE = 8;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
            public class Sequence
            {
                public const string NAME = "U_Sequence";
                public const string DESCR = "Sequence";
                /// <summary>
                /// This is an integer column. The name suggests it sets an ordering among attribute
                /// types.
                /// </summary>
                public const SboFieldType TYPE = SboFieldType.Numeric;
                public const int SIZE = 11;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
            public class TranslationKey
            {
                public const string NAME = "U_TranslationKey";
                public const string DESCR = "The key for translation";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 100;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
            public class AI
            {
                public const string NAME = "U_AI";
                public const string DESCR = "AI";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 50;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string LINKED_TABLE = "@TORDENIA_APID";
            }
            /// <summary>
            /// Code and Name have no SUB_TYPE, and Name has no SIZE, so code that reads these
            /// constants cannot treat every column class the same way.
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
