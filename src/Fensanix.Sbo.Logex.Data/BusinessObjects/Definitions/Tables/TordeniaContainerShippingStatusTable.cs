/*
 * Names a user table of container shipping statuses and its one numeric Sequence field as
 * constants, with no logic. The "@" table prefix and the "U_" field prefix follow the SAP Business
 * One naming of user-defined tables and fields.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    [Fensanix.Foundation.Data.Sbo.Attributes.SboCertificationDocGenColumnDescrAttribute(typeof(SboUserTableMasterDataColumns))]
    public class TordeniaContainerShippingStatusTable
    {
        public const string NAME = "@TORDENIA_CSST";
        public const string DESCR = "Container shipping status";
        /// <summary>
        /// This name is kept apart from NAME. Only the shared CSST suffix links the two names in
        /// this code.
        /// </summary>
        public const string LOG_TABLE_NAME = "@APMX_CSST";

        public class Columns : SboUserTableMasterDataColumns
        {
            public static class Sequence
            {
                public const string NAME = "U_Sequence";
                public const Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType TYPE = SboFieldType.Numeric;
                public const int SIZE = 0;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DESCR = "Sequence";
            }
        }
    }
}
