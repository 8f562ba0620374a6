/*
 * Holds the column names for the detailed free stock result as NAME constants under Columns,
 * without a view NAME or DESCR. It is the widest of the free stock definitions here. It adds
 * location, warehouse, internal key, full-pallet, pick location and sequence columns to the item,
 * batch and quality data.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.ViewObjects;

namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
    public static class TordeniaFreeStockDetailViewDefinition
    {
        public static class Columns
        {
            /// <summary>
            /// Batches use BatchNumber and BatchNumber2, as in the other free stock definitions.
            /// </summary>
            public static class BatchNumber
            {
                public const string NAME = "BatchNumber";
            }

            public static class BatchNumber2
            {
                public const string NAME = "BatchNumber2";
            }

            public static class BestBeforeDate
            {
                public const string NAME = "BestBeforeDate";
            }

            public static class InternalKey
            {
                public const string NAME = "InternalKey";
            }

            /// <summary>
            /// IsFullPallet and IsPickLoc are two separate flag columns.
            /// </summary>
            public static class IsFullPallet
            {
                public const string NAME = "IsFullPallet";
            }

            public static class IsPickLoc
            {
                public const string NAME = "IsPickLoc";
            }

            public static class ItemCode
            {
                public const string NAME = "ItemCode";
            }

            public static class ItemName
            {
                public const string NAME = "ItemName";
            }

            /// <summary>
            /// The unit key is LogUnitIdentKey, paired with MasterLUID and MasterSSCC. This view
            /// has no plain SSCC column.
            /// </summary>
            public static class LogUnitIdentKey
            {
                public const string NAME = "LogUnitIdentKey";
            }

            public static class MasterLUID
            {
                public const string NAME = "MasterLUID";
            }

            public static class MasterSSCC
            {
                public const string NAME = "MasterSSCC";
            }

            /// <summary>
            /// The warehouse column is TordeniaWhsCode here, not TordeniaWarehouse as in the
            /// detailed inventory report.
            /// </summary>
            public static class TordeniaWhsCode
            {
                public const string NAME = "TordeniaWhsCode";
            }

            public static class QualityStatusCode
            {
                public const string NAME = "QualityStatusCode";
            }

            public static class Quantity
            {
                public const string NAME = "Quantity";
            }

            /// <summary>
            /// Sequence is a column of the view, not something these constants compute.
            /// </summary>
            public static class Sequence
            {
                public const string NAME = "Sequence";
            }

            public static class StorLocCode
            {
                public const string NAME = "StorLocCode";
            }

            public static class Uom
            {
                public const string NAME = "Uom";
            }
        }
    }
}
