/*
 * Holds the column names for the free stock batch number and best-before date result as NAME
 * constants. There is no view NAME or DESCR here, only Columns.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.ViewObjects;

namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
    public static class TordeniaFreeStockBatchNumberBestBeforeDateViewDefinition
    {
        public static class Columns
        {
            /// <summary>
            /// Batches are BatchNumber and BatchNumber2, not BatchNumber1 and BatchNumber2 as in
            /// the report views.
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

            /// <summary>
            /// IsPickLoc also appears under the same name in the free stock detail view.
            /// </summary>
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
            /// The key column uses the long name ItemTransactionalInfoKey rather than ItriKey.
            /// </summary>
            public static class ItemTransactionalInfoKey
            {
                public const string NAME = "ItemTransactionalInfoKey";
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
            /// Uom is the only unit column, and there is no Uom2 quantity here.
            /// </summary>
            public static class Uom
            {
                public const string NAME = "Uom";
            }
        }
    }
}
