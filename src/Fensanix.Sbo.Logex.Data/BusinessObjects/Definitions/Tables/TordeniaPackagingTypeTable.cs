using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Class containing metadata for Tordenia Packaging Type Table <see cref="TordeniaPackagingTypeTable"/> definition.
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(SboUserTableMasterDataColumns))]
    public static class TordeniaPackagingTypeTable
    {
        /// <summary>
        /// Definition of the table name.
        /// </summary>
        public const String NAME = "@TORDENIA_PATY";
        /// <summary>
        /// Definition of the table description.
        /// </summary>
        public const String DESCR = "Packaging types";
        /// <summary>
        /// Definition of the log table name.
        /// </summary>
        /// <remarks>
        /// As can be seen from this code snippet, it is possible to have these constants defined, even when the 
        /// physical table does not exist yet. But in this case it is important, that the development team
        /// keeps this documentation up to date and make sure to add new columns in the defined order
        /// and if it does not match, change the order in the C# definition and not for the physical database table.
        /// </remarks>
        public const String LOG_TABLE_NAME = "@APMX_PATY";
 
        /// <summary>
        /// Definition of a class for the columns.
        /// </summary>
        public static class Columns
        {
            /// <summary>
            /// Definition of the <see cref="Code"/> column properties.
            /// </summary>
            public static class Code
            {
                /// <summary>
                /// Definition of the column name.
                /// </summary>
                public const String NAME = "Code";

                /// <summary>
                /// Definition of the column description.
                /// </summary>
                public const String DESCR = "Packaging type code";

                /// <summary>
                /// Definition of the column field type.
                /// </summary>
                public const SboFieldType TYPE = SboFieldType.Alpha;
            }

            /// <summary>
            /// Definition of the <see cref="Name"/> column properties.
            /// </summary>
            public static class Name
            {
                /// <summary>
                /// Definition of the column name.
                /// </summary>
                public const String NAME = "Name";

                /// <summary>
                /// Definition of the column description.
                /// </summary>
                public const String DESCR = "Packaging type name";

                /// <summary>
                /// Definition of the column field type.
                /// </summary>
                public const SboFieldType TYPE = SboFieldType.Alpha;
            }
        }
    }
}
