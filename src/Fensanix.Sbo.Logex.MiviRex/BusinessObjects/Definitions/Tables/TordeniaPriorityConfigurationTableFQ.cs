/*
 * Names the priority configuration table and its three user columns, with their types and sizes.
 * TordeniaPriorityConfigurationFQ builds its table, object and column attributes from these
 * constants. Unlike the other table classes here, NAME carries the @ prefix itself.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.MiviRex.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// 
    /// @TORDENIA_FQ_PRCO UDT definition
    /// </summary>
    /// 
    [SboCertificationDocGenColumnDescrAttribute(typeof(Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.SboUserTableMasterDataColumns))]
    public class TordeniaPriorityConfigurationTableFQ
    {
        /// <summary>
        /// UDT Name
        /// </summary>
        public const string NAME = "@TORDENIA_FQ_PRCO";

        /// <summary>
        /// The class and object attributes of TordeniaPriorityConfigurationFQ both use this as the
        /// table description.
        /// </summary>
        public const string DESCR = "Priority configuration";

        /// <summary>
        /// Deriving from SboUserTableMasterDataColumns makes the columns declared there reachable
        /// through this class alongside Country, PriorityCode and ShippingTypeName.
        /// </summary>
        public class Columns : SboUserTableMasterDataColumns
        {
            public static class Country
            {
                public const string NAME = "U_TORDENIA_FQ_CNTR";
                public const string DESCR = "Country";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                /// <summary>
                /// Country and ShippingTypeName allow 50 characters, PriorityCode only 30.
                /// </summary>
                public const int SIZE = 50;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            public static class PriorityCode
            {
                public const string NAME = "U_TORDENIA_FQ_PRIO";
                public const string DESCR = "Priority code";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 30;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string LINKED_TABLE = "@TORDENIA_PRIO";
            }

            public static class ShippingTypeName
            {
                public const string NAME = "U_TORDENIA_FQ_SHTY";
                public const string DESCR = "Shipping type name";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 50;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
        }
    }
}
