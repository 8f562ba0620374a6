using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// For internal use only
    /// </summary>
    /// <remarks>
    /// User warehouses.
    /// </remarks>
    [SboCertificationDocGenColumnDescr(typeof(SboUserTableMasterDataColumns))]
    public class TordeniaUserWarehouseTable
    {
        /// <summary>
        /// Each row grants one user one SBO warehouse, so a user with several warehouses has
        /// several rows.
        /// </summary>
        public const string NAME = "@TORDENIA_UWHS";
        public const string DESCR = "Fensanix User Warehouses.";
        public const string LOG_TABLE_NAME = "@APMX_UWHS";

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
            /// SBO warehouse.
            /// </remarks>
            public class SboWhsCode
            {
                public const string NAME = "U_SboWhsCode";
                public const string DESCR = "SBO Warehouse";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                /// <summary>
                /// Eight characters, which matches the SBO warehouse code length, so longer values
                /// cannot be stored.
                /// </summary>
                public const int SIZE = 8;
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
                /// The size constant here is called LENGTH, not SIZE, as in
                /// TordeniaUserItemGroupTable.
                /// </summary>
                public const int LENGTH = 50;
            }
        }
    }
}
