/*
 * Names the columns of a replenishment view as constants: an item, a quantity, a warehouse given
 * in two code systems, and a dock.
 */
namespace Fensanix.Sbo.Logex.CalvaRex.ViewObjects.Definitions.Views
{
    public static class TordeniaPLReplenishmentRackPickToPRDViewDefinition
    {
        public static class Columns
        {
            public static class ItemCode
            {
                public const string NAME = "ItemCode";
            }

            public static class Quantity
            {
                public const string NAME = "Quantity";
            }

            /// <summary>
            /// TordeniaWhsCode and SboWhsCode are separate columns, so each must be read by its own
            /// name.
            /// </summary>
            public static class TordeniaWhsCode
            {
                public const string NAME = "TordeniaWhsCode";
            }

            public static class SboWhsCode
            {
                public const string NAME = "SboWhsCode";
            }

            /// <summary>
            /// Among these view definitions, only this view has a DockCode column.
            /// </summary>
            public static class DockCode
            {
                public const string NAME = "DockCode";
            }
        }
    }
}
