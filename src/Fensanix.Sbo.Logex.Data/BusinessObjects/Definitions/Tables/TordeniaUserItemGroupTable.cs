using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// For internal use only
    /// </summary>
    /// <remarks>
    /// User item groups.
    /// </remarks>
    [SboCertificationDocGenColumnDescr(typeof(SboUserTableMasterDataColumns))]
    public class TordeniaUserItemGroupTable
    {
        /// <summary>
        /// Each row pairs a user with an item group. Nothing here enforces that a pair appears only
        /// once.
        /// </summary>
        public const string NAME = "@TORDENIA_UITB";
        public const string DESCR = "Fensanix User Item Groups.";
        public const string LOG_TABLE_NAME = "@APMX_UITB";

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
                /// <summary>
                /// 25 characters, the same as UserCode in the user warehouse and user pick type
                /// tables, so user codes fit in all three.
                /// </summary>
                public const int SIZE = 25;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// For internal use only.
            /// </summary>
            /// <remarks>
            /// Item group code.
            /// </remarks>
            public class ItemGroupCode
            {
                public const string NAME = "U_ItemGroupCode";
                public const string DESCR = "Item group";
                /// <summary>
                /// This stores the numeric item group code, not its name. Width 5 caps the value at
                /// five digits.
                /// </summary>
                public const SboFieldType TYPE = SboFieldType.Numeric;
                public const int SIZE = 5;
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
                /// <summary>
                /// This member is named LENGTH, while sibling tables use SIZE, so generic code
                /// looking up SIZE will not find it here.
                /// </summary>
                public const int LENGTH = 50;
            }
        }
    }
}
