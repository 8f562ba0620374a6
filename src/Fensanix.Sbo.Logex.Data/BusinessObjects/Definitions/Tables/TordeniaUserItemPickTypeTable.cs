using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// For internal use only
    /// </summary>
    /// <remarks>
    /// User pick types.
    /// </remarks>
    [SboCertificationDocGenColumnDescr(typeof(SboUserTableMasterDataColumns))]
    public class TordeniaUserItemPickTypeTable
    {
        /// <summary>
        /// Each row links a user to an item pick type together with a one-character property flag.
        /// </summary>
        public const string NAME = "@TORDENIA_UIPT";
        public const string DESCR = "Fensanix User Item pick types.";
        public const string LOG_TABLE_NAME = "@APMX_UIPT";

        /// <summary>
        /// For internal use only.
        /// </summary>
        /// <remarks>
        /// Table columns.
        /// </remarks>
        public class Columns
        {
            /// <summary>
            /// For internal use only.
            /// </summary>
            /// <remarks>
            /// User code.
            /// </remarks>
            public class UserCode
            {
                public const string NAME = "U_UserCode";
                public const string DESCR = "User code";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 25;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// For internal use only.
            /// </summary>
            /// <remarks>
            /// Item Pick type code.
            /// </remarks>
            public class ItemPickType
            {
                public const string NAME = "U_ItemPickType";
                public const string DESCR = "Item Pick type";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 50;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                /// <summary>
                /// This must match TordeniaItemPickTypeTable.NAME, and its 50-character size
                /// matches that table's Code.
                /// </summary>
                public const string LINKED_TABLE = "@TORDENIA_IPIT";
            }

            /// <summary>
            /// For internal use only.
            /// </summary>
            /// <remarks>
            /// Item Pick type property.
            /// </remarks>
            public class ItemPickTypeProperty
            {
                /// <summary>
                /// The column name is shortened to "ItmPickTypeProp", unlike the member name.
                /// Renaming it means renaming the database field, and saved data is tied to that
                /// name.
                /// </summary>
                public const string NAME = "U_ItmPickTypeProp";
                public const string DESCR = "ItemPickType Property";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                /// <summary>
                /// One character. Which values are allowed is decided by the code that reads it,
                /// not by this definition.
                /// </summary>
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// For internal use only.
            /// </summary>
            public static class Code
            {
                public const string NAME = "Code";
                public const string DESCR = "Code";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int LENGTH = 50;
            }
        }
    }
}
