/*
 * Declares constants for the license plate user table: its name, its description and, for each
 * column, its name, description and field type. The constants are grouped in nested static
 * classes, so callers write Columns.Canceled.NAME or Columns.Name.TYPE.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// License plate user table; canceled plates remain stored and are flagged through Canceled.
    /// </summary>
    [SboCertificationDocGenColumnDescrAttribute(typeof(SboUserTableMasterDataColumns))]
    public static class TordeniaLicensePlateTable
    {
        /// <summary>
        /// The leading @ is part of the stored table name. C# copies const values into calling code
        /// at compile time, so changing this value means rebuilding every assembly that uses it.
        /// </summary>
        public const string NAME = "@TORDENIA_LIPL";
        public const string DESCR = "List of selectable license plates.";

        public static class Columns
        {
            public static class Canceled
            {
                public const string NAME = "Canceled";
                /// <summary>
                /// Holds "N" or "Y" as stated in DESCR.
                /// </summary>
                public const string DESCR = "Is the record canceled? N - Not canceled, Y - Canceled";
                public const SboFieldType TYPE = SboFieldType.Alpha;
            }
            public static class Code
            {
                public const string NAME = "Code";
                public const string DESCR = "Code";
                public const SboFieldType TYPE = SboFieldType.Alpha;
            }
            public static class Name
            {
                public const string NAME = "Name";
                /// <summary>
                /// Here Name holds the plate text itself, not a label for the row.
                /// </summary>
                public const string DESCR = "The license plate";
                public const SboFieldType TYPE = SboFieldType.Alpha;
            }
        }
    }
}
