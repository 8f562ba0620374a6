using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// For internal use only
    /// </summary>
    /// <remarks>
    /// Item pick types.
    /// </remarks>
    [SboCertificationDocGenColumnDescr(typeof(SboUserTableMasterDataColumns))]
    public class TordeniaItemPickTypeTable
    {
        public const string NAME = "@TORDENIA_IPIT";
        public const string DESCR = "Fensanix Item Pick types.";
        public const string LOG_TABLE_NAME = "@APMX_IPIT";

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
            public static class Code
            {
                public const string NAME = "Code";
                public const string DESCR = "Code";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                /// <summary>
                /// Linking columns elsewhere must be at least this wide, 50 characters.
                /// </summary>
                public const int SIZE = 50;
            }

            /// <summary>
            /// For internal use only.
            /// </summary>
            public static class Name
            {
                public const string NAME = "Name";
                public const string DESCR = "Name";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 100;
            }
        }
    }
}
