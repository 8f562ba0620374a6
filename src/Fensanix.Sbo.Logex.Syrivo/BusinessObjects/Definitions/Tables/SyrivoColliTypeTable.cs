namespace Fensanix.Sbo.Logex.Syrivo.BusinessObjects.Definitions.Tables
{
    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

    /// <summary>
    /// Describes the master-data user table that holds parcel types; the names here must match the
    /// attributes on SyrivoColliType, which reads its table and column definitions from these
    /// constants.
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(SboUserTableMasterDataColumns))]
    public class SyrivoColliTypeTable
    {
        /// <summary>
        /// Gets the name of the table.
        /// </summary>
        /// <value>
        /// The name of the table.
        /// </value>
        public const string NAME = "@TORDENIA_KOR_COLLI";

        /// <summary>
        /// Gets the description of the table.
        /// </summary>
        /// <value>
        /// The description of the table.
        /// </value>
        public const string DESCR = "Syrivo Collie types.";

        /// <summary>
        /// Gets the name of the log table.
        /// </summary>
        /// <value>
        /// The name of the log table.
        /// </value>
        public const string LOG_TABLE_NAME = "@APMX_KOR_COLLI";

        /// <summary>
        /// The columns definition
        /// </summary>
        public class Columns
        {
            /// <summary>
            /// The code table column
            /// </summary>
            public static class Code
            {
                /// <summary>
                /// Gets the column name
                /// </summary>
                public const string NAME = "Code";

                /// <summary>
                /// Gets the column description
                /// </summary>
                public const string DESCR = "Code";

                /// <summary>
                /// Gets the column type
                /// </summary>
                public const SboFieldType TYPE = SboFieldType.Alpha;

                /// <summary>
                /// Gets the column size
                /// </summary>
                public const int SIZE = 30;

            }

            /// <summary>
            /// The name table column
            /// </summary>
            public static class Name
            {
                /// <summary>
                /// Gets the column name
                /// </summary>
                public const string NAME = "Name";

                /// <summary>
                /// Gets the column description
                /// </summary>
                public const string DESCR = "Name";

                /// <summary>
                /// Gets the column type
                /// </summary>
                public const SboFieldType TYPE = SboFieldType.Alpha;

                /// <summary>
                /// Gets the column size
                /// </summary>
                public const int SIZE = 100;

            }
        }
    }
}
