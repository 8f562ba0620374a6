/*
 * Names the driver user table and its three columns as compile-time constants: each nested class
 * under Columns gives a column's database name, label and field type, and the class attribute
 * points at the standard master data column set for these columns.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// User table of drivers; canceled records stay in the table and are filtered by the Canceled
    /// flag.
    /// </summary>
    [SboCertificationDocGenColumnDescrAttribute(typeof(SboUserTableMasterDataColumns))]
    public static class TordeniaDriverTable
    {
        /// <summary>
        /// NAME is a const, so referencing assemblies embed its value and must be rebuilt if it
        /// changes.
        /// </summary>
        public const string NAME = "@TORDENIA_DRIV";
        public const string DESCR = "List of selectable drivers.";

        public static class Columns
        {
            public static class Canceled
            {
                /// <summary>
                /// Holds "N" or "Y" as stated in DESCR.
                /// </summary>
                public const string NAME = "Canceled";
                public const string DESCR = "Is the record canceled? N - Not canceled, Y - Canceled";
                public const SboFieldType TYPE = SboFieldType.Alpha;
            }

            /// <summary>
            /// Code and Name carry no U_ prefix and declare no SIZE, because they are the table's
            /// standard columns rather than added user fields.
            /// </summary>
            public static class Code
            {
                public const string NAME = "Code";
                public const string DESCR = "Code";
                public const SboFieldType TYPE = SboFieldType.Alpha;
            }

            public static class Name
            {
                public const string NAME = "Name";
                public const string DESCR = "The name of the driver";
                public const SboFieldType TYPE = SboFieldType.Alpha;
            }
        }
    }
}
