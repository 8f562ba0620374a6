/*
 * Names the port user table and its two numeric lead-time fields, express and normal, both counted
 * in days, as constants for code that reads or creates these fields.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    [SboCertificationDocGenColumnDescrAttribute(typeof(SboUserTableMasterDataColumns))]
    public class TordeniaPortTable
    {
        public const string NAME = "@TORDENIA_PORT";
        public const string DESCR = "Port";
        /// <summary>
        /// This name is kept apart from NAME. Only the shared PORT suffix ties the two names in
        /// this code.
        /// </summary>
        public const string LOG_TABLE_NAME = "@APMX_PORT";

        public class Columns : SboUserTableMasterDataColumns
        {
            public static class ExpressLeadTimeInDays
            {
                /// <summary>
                /// The field name is abbreviated and carries the U_ prefix of SAP Business One user
                /// fields, so it differs from the class name.
                /// </summary>
                public const string NAME = "U_ExprLeadTimeInDays";
                public const Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType TYPE = SboFieldType.Numeric;
                public const int SIZE = 0;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DESCR = "Express Lead time (in days)";
            }

            public static class NormalLeadTimeInDays
            {
                public const string NAME = "U_NormLeadTimeInDays";
                public const Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType TYPE = SboFieldType.Numeric;
                public const int SIZE = 0;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DESCR = "Normal Lead time (in days)";
            }

        }
    }
}
