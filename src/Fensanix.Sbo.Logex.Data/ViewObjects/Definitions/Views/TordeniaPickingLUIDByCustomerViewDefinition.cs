/*
 * Provides the view name, a description and the column names of the picking-LUID-by-customer view;
 * every column class name equals its string. Two readiness columns, LuidIsReadyForPacking and
 * MasterLuidIsReadyForPacking, sit beside the unit, master unit, warehouse and route columns.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
    // ReSharper disable once InconsistentNaming
    public static class TordeniaPickingLUIDByCustomerViewDefinition
    {
        // ReSharper disable once InconsistentNaming
        public const string NAME = "TORDENIA_PICKING_LUID_BY_CUSTOMER";
        public const string DESCR = "The Tordenia picking luid by customer view";

        public static class Columns
        {
            public static class CardCode
            {
                public const string NAME = "CardCode";
            }

            public static class CardName
            {
                public const string NAME = "CardName";
            }

            public static class LUID
            {
                public const string NAME = "LUID";
            }

            public static class LuidIsReadyForPacking
            {
                public const string NAME = "LuidIsReadyForPacking";
            }

            public static class MasterLUID
            {
                public const string NAME = "MasterLUID";
            }

            /// <summary>
            /// This is a separate readiness column for the master unit, next to
            /// LuidIsReadyForPacking for the unit itself.
            /// </summary>
            public static class MasterLuidIsReadyForPacking
            {
                public const string NAME = "MasterLuidIsReadyForPacking";
            }

            public static class MasterSSCC
            {
                public const string NAME = "MasterSSCC";
            }

            /// <summary>
            /// MoveToWarehouse and TordeniaWhsCode are both present as separate warehouse columns.
            /// </summary>
            public static class MoveToWarehouse
            {
                public const string NAME = "MoveToWarehouse";
            }

            public static class TordeniaWhsCode
            {
                public const string NAME = "TordeniaWhsCode";
            }

            /// <summary>
            /// Named RouteKey here, while the packed-LUID and picked-LUID views use RouteEntry.
            /// </summary>
            public static class RouteKey
            {
                public const string NAME = "RouteKey";
            }

            public static class SSCC
            {
                public const string NAME = "SSCC";
            }

            public static class ShipToAddress
            {
                public const string NAME = "ShipToAddress";
            }

            public static class StorLocCode
            {
                public const string NAME = "StorLocCode";
            }
        }
    }
}
