/*
 * Provides the view name, a description and nine column names for the SSCC goods receipt label
 * view. Class names equal their strings except BatchNumber1, whose string is BatchNumber.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
    // ReSharper disable once InconsistentNaming
    public static class TordeniaSSCCGoodsReceiptView
    {
        // ReSharper disable once InconsistentNaming
        public const string NAME = "TORDENIA_SSCC_GOODSRECEIPT_LABEL";
        public const string DESCR = "The Tordenia SSCC Goods Receipt view";

        public static class Columns
        {
            /// <summary>
            /// Barcode is written with a lower-case c here, unlike BarCode in the packing inventory
            /// view.
            /// </summary>
            public static class Barcode
            {
                public const string NAME = "Barcode";
            }

            /// <summary>
            /// The class BatchNumber1 holds the string BatchNumber, not BatchNumber1. The digit
            /// appears only in the class name.
            /// </summary>
            public static class BatchNumber1
            {
                public const string NAME = "BatchNumber";
            }

            public static class BestBeforeDate
            {
                public const string NAME = "BestBeforeDate";
            }

            public static class ItemCode
            {
                public const string NAME = "ItemCode";
            }

            /// <summary>
            /// Here LogUnitIdentKey holds LogUnitIdentKey, while the class of the same name in the
            /// shipping label view holds LUID.
            /// </summary>
            public static class LogUnitIdentKey
            {
                public const string NAME = "LogUnitIdentKey";
            }

            public static class LogisticCarrierCode
            {
                public const string NAME = "LogisticCarrierCode";
            }

            public static class ProductDescription
            {
                public const string NAME = "ProductDescription";
            }

            public static class Quantity
            {
                public const string NAME = "Quantity";
            }

            public static class SSCC
            {
                public const string NAME = "SSCC";
            }
        }
    }
}
