using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Data class for the table which contains the Fensanix application identifiers
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(SboUserTableMasterDataColumns))]
    public class TordeniaApplicationIdentifierTable
    {
        #region TableDef

        /// <summary>
        /// Referenced through LINKED_TABLE by the variable GTIN configuration, so renaming it
        /// breaks that link.
        /// </summary>
        public const string NAME = "@TORDENIA_APID";

        public const string DESCR = "Fensanix application identifiers.";

        public const string LOG_TABLE_NAME = "@APMX_APID";

        #endregion

        #region columns

        public class Columns
        {
            /// <summary>
            /// A Code of 50 characters matches the 50-character ValuePurpose column that points
            /// here, and the two must change together.
            /// </summary>
            public static class Code
            {
                /// <summary>
                /// Gets the name of the object.
                /// </summary>
                public const string NAME = "Code";

                /// <summary>
                /// Gets the description of the object.
                /// </summary>
                public const string DESCR = "Code";

                /// <summary>
                /// Gets the type of the object data.
                /// </summary>
                public const SboFieldType TYPE = SboFieldType.Alpha;

                /// <summary>
                /// Gets the size of the object.
                /// </summary>
                public const int SIZE = 50;
            }

            /// <summary>
            /// No SIZE is declared for Name, so anything reading a length from here finds only
            /// Code's.
            /// </summary>
            public static class Name
            {
                /// <summary>
                /// Gets the name of the object.
                /// </summary>
                public const string NAME = "Name";

                /// <summary>
                /// Gets the description of the object.
                /// </summary>
                public const string DESCR = "Name";

                /// <summary>
                /// Gets the type of the object data.
                /// </summary>
                public const SboFieldType TYPE = SboFieldType.Alpha;
            }
        }

        #endregion
    }
}
