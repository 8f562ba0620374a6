/*
 * Names the columns of the production order line-up locations view, with no constant for the view
 * name; every class name equals its string. The class name ends in Definition without View, unlike
 * most sibling classes, so it must be referenced by that exact name.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
    // ReSharper disable once InconsistentNaming
    public static class TordeniaProdOrderLineUpLocationsDefinition
    {
        public static class Columns
        {
            /// <summary>
            /// AllowToPickForLineUp, AutoLineUpSelection, DirectConsumptionOnProductionManager and
            /// IngredientMustBeProduced are each their own column. The class gives only their
            /// names, not their types or values.
            /// </summary>
            public static class AllowToPickForLineUp
            {
                public const string NAME = "AllowToPickForLineUp";
            }

            public static class AutoLineUpSelection
            {
                public const string NAME = "AutoLineUpSelection";
            }

            public static class Batch
            {
                public const string NAME = "Batch";
            }

            public static class DirectConsumptionOnProductionManager
            {
                public const string NAME = "DirectConsumptionOnProductionManager";
            }

            public static class IngredientMustBeProduced
            {
                public const string NAME = "IngredientMustBeProduced";
            }

            public static class ItemCode
            {
                public const string NAME = "ItemCode";
            }

            public static class ItemDescr
            {
                public const string NAME = "ItemDescr";
            }

            public static class ProdLine
            {
                public const string NAME = "ProdLine";
            }

            public static class ProdOrderLineNum
            {
                public const string NAME = "ProdOrderLineNum";
            }

            /// <summary>
            /// Qty, QtyConsumed, QtyIssued and QtyStillNeeded are four separate columns, and none
            /// is computed from the others in this class.
            /// </summary>
            public static class Qty
            {
                public const string NAME = "Qty";
            }

            public static class QtyConsumed
            {
                public const string NAME = "QtyConsumed";
            }

            public static class QtyIssued
            {
                public const string NAME = "QtyIssued";
            }

            public static class QtyStillNeeded
            {
                public const string NAME = "QtyStillNeeded";
            }

            /// <summary>
            /// QtyUom2 and QtyUom2Consumed are the only second-unit columns. There is no
            /// second-unit issued or still-needed column.
            /// </summary>
            public static class QtyUom2
            {
                public const string NAME = "QtyUom2";
            }

            public static class QtyUom2Consumed
            {
                public const string NAME = "QtyUom2Consumed";
            }

            /// <summary>
            /// TankCode and TankName appear only in this view among these definitions.
            /// </summary>
            public static class TankCode
            {
                public const string NAME = "TankCode";
            }

            public static class TankName
            {
                public const string NAME = "TankName";
            }

            public static class Uom
            {
                public const string NAME = "Uom";
            }

            /// <summary>
            /// UomDecimals is a column here and in both production order views, under the same
            /// string.
            /// </summary>
            public static class UomDecimals
            {
                public const string NAME = "UomDecimals";
            }
        }
    }
}
