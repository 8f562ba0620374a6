/*
 * Describes the user table @TORDENIA_SCLD, which holds scale definitions: its table name, its
 * description and one nested class per column with the SAP field type and, for most add-on fields,
 * size and subtype. The "@" prefix is the SAP Business One marker for user tables. The attribute
 * receives SboUserTableMasterDataColumns rather than a table-specific type.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    [SboCertificationDocGenColumnDescr(typeof(SboUserTableMasterDataColumns))]
    public static class TordeniaScaleDefinitionTable
    {
        public const string NAME = "@TORDENIA_SCLD";
        public const string DESCR = "Scale definition";

        public static class Columns
        {
            /// <summary>
            /// Code and Name are the standard user table columns and declare only a type, with no
            /// size.
            /// </summary>
            public static class Code
            {
                public const string NAME = "Code";
                public const string DESCR = "Code";
                public const SboFieldType TYPE = SboFieldType.Alpha;
            }

            /// <summary>
            /// Column names mix four-letter codes (INID, LDOC) with readable words (MaxWeight,
            /// ProvType), so NAME must be copied exactly, not derived from the class name.
            /// </summary>
            public static class InstanceID
            {
                public const string NAME = "U_TORDENIA_INID";
                public const string DESCR = "Instance ID";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 100;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// The three Linked columns are defined as a numeric entry and a numeric line, size 11
            /// each, plus a 32-character object type.
            /// </summary>
            public static class LinkedDocEntry
            {
                public const string NAME = "U_TORDENIA_LDOC";
                public const string DESCR = "Linked doc entry";
                public const SboFieldType TYPE = SboFieldType.Numeric;
                public const int SIZE = 11;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            public static class LinkedLineNumber
            {
                public const string NAME = "U_TORDENIA_LLIN";
                public const string DESCR = "Linked line number";
                public const SboFieldType TYPE = SboFieldType.Numeric;
                public const int SIZE = 11;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            public static class LinkedObjectType
            {
                public const string NAME = "U_TORDENIA_LOBJ";
                public const string DESCR = "Linked object type";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 32;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
            
            /// <summary>
            /// A Float column with subtype Quantity; it is the only column here with SIZE -1.
            /// </summary>
            public static class MaxWeight
            {
                public const string NAME = "U_TORDENIA_MaxWeight";
                public const string DESCR = "Max. weight";
                public const SboFieldType TYPE = SboFieldType.Float;
                public const int SIZE = -1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.Quantity;
            }

            public static class Name
            {
                public const string NAME = "Name";
                public const string DESCR = "The name of the row";
                public const SboFieldType TYPE = SboFieldType.Alpha;
            }

            /// <summary>
            /// Numeric, with no SIZE or SUB_TYPE constant; among the U_TORDENIA_ columns here, only
            /// Settings shares that.
            /// </summary>
            public static class NrOfDecimals
            {
                public const string NAME = "U_TORDENIA_NrOfDec";
                public const string DESCR = "Nr. of decimals";
                public const SboFieldType TYPE = SboFieldType.Numeric;
            }

            public static class ProviderType
            {
                /// <summary>
                /// Holds up to 40 characters of provider type text.
                /// </summary>
                public const string NAME = "U_TORDENIA_ProvType";
                public const string DESCR = "Scale provider type";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 40;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// Memo is the long-text field type, declared here without a SIZE.
            /// </summary>
            public static class Settings
            {
                public const string NAME = "U_TORDENIA_SETT";
                public const string DESCR = "Scale settings";
                public const SboFieldType TYPE = SboFieldType.Memo;
            }
        }
    }
}
