/*
 * Provides the view name and ten column names of the replenish-items-by-location view; every class
 * name equals its string. It declares NAME but no DESCR.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
    // ReSharper disable once InconsistentNaming
    public static class TordeniaReplenishItemsByLocationViewDefinition
    {
        // ReSharper disable once InconsistentNaming
        public const string NAME = "TORDENIA_REPLENISH_ITEMS_BY_LOCATION";

        public static class Columns
        {
            public static class ItemCode
            {
                public const string NAME = "ItemCode";
            }

            /// <summary>
            /// MaxNumberOfItems and MinNumberOfItems are separate columns. This class holds no rule
            /// linking them to ReplenishQty.
            /// </summary>
            public static class MaxNumberOfItems
            {
                public const string NAME = "MaxNumberOfItems";
            }

            public static class MinNumberOfItems
            {
                public const string NAME = "MinNumberOfItems";
            }

            public static class OpenQuantity
            {
                public const string NAME = "OpenQuantity";
            }

            public static class PickSequence
            {
                public const string NAME = "PickSequence";
            }

            public static class TordeniaWhsCode
            {
                public const string NAME = "TordeniaWhsCode";
            }

            /// <summary>
            /// QtyOnRepOrder, QtyOnStorLoc and OpenQuantity are each read as columns. ReplenishQty
            /// is also a column and is not computed here.
            /// </summary>
            public static class QtyOnRepOrder
            {
                public const string NAME = "QtyOnRepOrder";
            }

            public static class QtyOnStorLoc
            {
                public const string NAME = "QtyOnStorLoc";
            }

            public static class ReplenishQty
            {
                public const string NAME = "ReplenishQty";
            }

            /// <summary>
            /// StorLocCode uses the same string as in the packing and picking views.
            /// </summary>
            public static class StorLocCode
            {
                public const string NAME = "StorLocCode";
            }
        }
    }
}
