/*
 * Defines, as constants, a table named by NAME with user code and pick list type columns plus its
 * Code column.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    [SboCertificationDocGenColumnDescr(typeof(SboUserTableMasterDataColumns))]
    public class TordeniaUserPickListTypeTable
    {
        public const string NAME = "@TORDENIA_UPLT";
        public const string DESCR = "Fensanix User PickList types.";
        /// <summary>
        /// LOG_TABLE_NAME is a separate table name with a different prefix from NAME.
        /// </summary>
        public const string LOG_TABLE_NAME = "@APMX_UPLT";

        public class Columns
        {
            public class UserCode
            {
                public const string NAME = "U_UserCode";
                public const string DESCR = "User code";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 25;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            public class PickListType
            {
                public const string NAME = "U_PickListType";
                public const string DESCR = "PickList type";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 50;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string LINKED_TABLE = "@TORDENIA_PLTY";
            }

            public static class Code
            {
                public const string NAME = "Code";
                public const string DESCR = "Code";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                /// <summary>
                /// The width is exposed as LENGTH rather than SIZE, and there is no SUB_TYPE, so
                /// code that reads these by member name must use LENGTH here.
                /// </summary>
                public const int LENGTH = 50;
            }
        }
    }
}
