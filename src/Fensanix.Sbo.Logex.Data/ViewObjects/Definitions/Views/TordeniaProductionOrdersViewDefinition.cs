/*
 * Names the columns of the production orders view, with no constant for the view name; every class
 * name equals its string. It holds two columns the extended view lacks, ProdManagerType and
 * ProdOrderType, and lacks that view's TordeniaWarehouseCode.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
    // ReSharper disable once InconsistentNaming
    public static class TordeniaProductionOrdersViewDefinition
    {
        public static class Columns
        {
            public static class DueDate
            {
                public const string NAME = "DueDate";
            }

            public static class ItemCode
            {
                public const string NAME = "ItemCode";
            }

            public static class ItemDescr
            {
                public const string NAME = "ItemDescr";
            }

            public static class ProdLineCode
            {
                public const string NAME = "ProdLineCode";
            }

            public static class ProdLineName
            {
                public const string NAME = "ProdLineName";
            }

            /// <summary>
            /// ProdManagerType and ProdOrderType exist only in this view, not in the extended one.
            /// A caller switching to the extended view must drop them.
            /// </summary>
            public static class ProdManagerType
            {
                public const string NAME = "ProdManagerType";
            }

            public static class ProdOrderDocEntry
            {
                public const string NAME = "ProdOrderDocEntry";
            }

            public static class ProdOrderDocNum
            {
                public const string NAME = "ProdOrderDocNum";
            }

            /// <summary>
            /// ProdOrderState has the same string in both production order views. Its values are
            /// not defined here.
            /// </summary>
            public static class ProdOrderState
            {
                public const string NAME = "ProdOrderState";
            }

            public static class ProdOrderType
            {
                public const string NAME = "ProdOrderType";
            }

            public static class QtyDone
            {
                public const string NAME = "QtyDone";
            }

            public static class QtyPlanned
            {
                public const string NAME = "QtyPlanned";
            }

            public static class QtyToDo
            {
                public const string NAME = "QtyToDo";
            }

            public static class Uom
            {
                public const string NAME = "Uom";
            }

            /// <summary>
            /// UomDecimals is its own column next to Uom. No rounding happens in this class.
            /// </summary>
            public static class UomDecimals
            {
                public const string NAME = "UomDecimals";
            }
        }
    }
}
