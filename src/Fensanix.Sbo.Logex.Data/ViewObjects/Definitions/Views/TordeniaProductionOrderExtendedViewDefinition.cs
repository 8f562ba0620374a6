/*
 * Names the columns of the extended production orders view, with no view NAME; every class name
 * equals its string. It shares most strings with the plain production orders view but lacks
 * ProdManagerType and ProdOrderType. Code written against that view cannot read those two columns
 * from this one.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
    /// <summary>
    /// This view carries TordeniaWarehouseCode, which the plain production orders view does not.
    /// </summary>
    public static class TordeniaProductionOrderExtendedViewDefinition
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

            /// <summary>
            /// Uses the full TordeniaWarehouseCode spelling, as in the dock and storage-location
            /// views, not TordeniaWhsCode.
            /// </summary>
            public static class TordeniaWarehouseCode
            {
                public const string NAME = "TordeniaWarehouseCode";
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
            /// ProdOrderDocEntry and ProdOrderDocNum are two separate columns, and one is not a
            /// substitute for the other.
            /// </summary>
            public static class ProdOrderDocEntry
            {
                public const string NAME = "ProdOrderDocEntry";
            }

            public static class ProdOrderDocNum
            {
                public const string NAME = "ProdOrderDocNum";
            }

            public static class ProdOrderState
            {
                public const string NAME = "ProdOrderState";
            }

            /// <summary>
            /// QtyDone, QtyPlanned and QtyToDo are each read as columns. This class does not derive
            /// QtyToDo from the other two.
            /// </summary>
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

            public static class UomDecimals
            {
                public const string NAME = "UomDecimals";
            }
        }
    }
}
