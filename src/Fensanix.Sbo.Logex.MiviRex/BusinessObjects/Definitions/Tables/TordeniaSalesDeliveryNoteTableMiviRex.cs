using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.MiviRex.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// 
    /// Sales Delivery note table
    /// </summary>
    public class TordeniaSalesDeliveryNoteTableMiviRex : TordeniaSalesDeliveryNoteTable
    {
        public class Columns : TordeniaSalesDeliveryNoteTable.Columns
        {
            // Number Of Labels UDF
            public class NumberOfLabels
            {
                /// <summary>
                /// These UDF names have no TORDENIA prefix, so they have to match fields that already
                /// exist on the delivery table exactly.
                /// </summary>
                public const string NAME = "U_QuantityLB";
                public const string DESCR = "Number Of Labels";

            }

            // Delivery device UDF
            public class DeliveryDevice
            {
                /// <summary>
                /// The field name must match the one on the delivery table.
                /// </summary>
                public const string NAME = "U_MIT_PickTable";
                public const string DESCR = "DeliveryDevice";

            }

        }

    }
}
