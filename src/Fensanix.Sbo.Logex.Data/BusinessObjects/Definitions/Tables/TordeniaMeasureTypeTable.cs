/*
 * Declares constants for the measure type user table: its name, its Code and Name columns, and the
 * name of a separate log table kept for it.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Measure type user table with its own change log table.
    /// </summary>
    [SboCertificationDocGenColumnDescrAttribute(typeof(SboUserTableMasterDataColumns))]
    public static class TordeniaMeasureTypeTable
    {
        public const string NAME = "@TORDENIA_PMTY";
        public const string DESCR = "Fensanix measure types.";
        /// <summary>
        /// The log table name has a different prefix from NAME, so it cannot be built from the
        /// table name and must be changed on its own.
        /// </summary>
        public const string LOG_TABLE_NAME = "@APMX_PMTY";

        public static class Columns
        {
            public static class Code
            {
                public const string NAME = "Code";
                public const string DESCR = "Measure type code";
                public const SboFieldType TYPE = SboFieldType.Alpha;
            }

            public static class Name
            {
                public const string NAME = "Name";
                public const string DESCR = "Measure type description";
                public const SboFieldType TYPE = SboFieldType.Alpha;
            }
        }
    }
}
