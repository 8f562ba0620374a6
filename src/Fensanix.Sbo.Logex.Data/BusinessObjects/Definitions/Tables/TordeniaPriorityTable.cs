using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// For internal use only
    /// </summary>
    /// <remarks>
    /// Priority for warehouse automation.
    /// </remarks>
    [SboCertificationDocGenColumnDescr(typeof(SboUserTableMasterDataColumns))]
    public class TordeniaPriorityTable
    {
        /// <summary>
        /// This holds warehouse automation priorities. Each row has a default flag and a numeric
        /// sequence.
        /// </summary>
        public const string NAME = "@TORDENIA_PRIO";
        public const string DESCR = "Tordenia priority";
        public const string LOG_TABLE_NAME = "@APMX_PRIO";

        /// <summary>
        /// For internal use only.
        /// </summary>
        /// <remarks>
        /// Table columns.
        /// </remarks>
        public class Columns : SboUserTableMasterDataColumns
        {
            /// <summary>
            /// For internal use only.
            /// </summary>
            /// <remarks>
            /// Value is default.
            /// </remarks>
            public static class IsDefault
            {
                /// <summary>
                /// One character. Nothing here limits the table to a single default row.
                /// </summary>
                public const string NAME = "U_TORDENIA_IDEF";
                public const string DESCR = "Is default?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// For internal use only.
            /// </summary>
            /// <remarks>
            /// Sequence.
            /// </remarks>
            public static class Sequence
            {
                /// <summary>
                /// Numeric with no SIZE, so the default width applies. Equal sequence values are
                /// not prevented.
                /// </summary>
                public const string NAME = "U_TORDENIA_SEQU";
                public const string DESCR = "Sequence";
                public const SboFieldType TYPE = SboFieldType.Numeric;
            }
        }
    }
}
