/*
 * Constants-only definition of the link table between production lines and logistic carriers, with
 * a separate log table name; it has no behaviour.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.RennoVio.BusinessObjects.Definitions.Tables
{
    [SboCertificationDocGenColumnDescr(typeof(SboUserTableMasterDataColumns))]
    public static class TordeniaLinkLogisticCarrierProdLineDefMilarex
    {
        /// <summary>
        /// Table name with its @ prefix; LOG_TABLE_NAME is a distinct string and is not built from
        /// it.
        /// </summary>
        public const string NAME = "@TORDENIA_KF_LLCP";
        public const string DESCR = "Link logistic carrier production line";
        public const string LOG_TABLE_NAME = "@APMX_KF_LLCP";

        public static class Columns
        {
            /// <summary>
            /// Code and Name carry only name, description and type, while the two U_ fields below
            /// also set size 50 and no subtype.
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
                public const string DESCR = "Name";
                public const SboFieldType TYPE = SboFieldType.Alpha;
            }

            public static class ProductionLineCode
            {
                public const string NAME = "U_TORDENIA_KF_PC";
                public const string DESCR = "Production line code";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 50;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            public static class LogisticCarrierCode
            {
                public const string NAME = "U_TORDENIA_KF_LC";
                public const string DESCR = "ItemCode of the logistic carrier";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 50;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
        }
    }
}
