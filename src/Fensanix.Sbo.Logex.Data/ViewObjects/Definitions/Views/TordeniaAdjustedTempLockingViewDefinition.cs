/*
 * Names the TORDENIA_ADJUSTED_TEMP_LOCKING view and its five columns as constants, each in its own
 * nested class under Columns, so queries on the view avoid literal strings. Unlike several sibling
 * definitions, it has no DESCR constant.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.ViewObjects;

namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
    public static class TordeniaAdjustedTempLockingViewDefinition
    {
        public const string NAME = "TORDENIA_ADJUSTED_TEMP_LOCKING";
        public static class Columns
        {
            public static class DeliveredQuantity
            {
                public const string NAME="DeliveredQuantity";
            }
            /// <summary>
            /// LUID is the unit key name here, where the add sales delivery note view uses
            /// LogUnitIdentKey.
            /// </summary>
            public static class LUID
            {
                public const string NAME="LUID";
            }
            public static class QualityStatusCode
            {
                public const string NAME="QualityStatusCode";
            }
            public static class SalesDeliveryDocEntry
            {
                public const string NAME="SalesDeliveryDocEntry";
            }
            public static class TempInventoryLockingKey
            {
                public const string NAME="TempInventoryLockingKey";
            }
        }
    }
}
