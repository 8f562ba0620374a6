/*
 * Provides the view name, a description and twelve column names for the SSCC shipping label view.
 * Besides the goods receipt label's column classes, it adds DepartureDate, ShipTo and
 * ShipToAddress. Two classes differ from their strings: BatchNumber1 holds BatchNumber, and
 * LogUnitIdentKey holds LUID.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
    // ReSharper disable once InconsistentNaming
    public static class TordeniaSSCCShippingView
    {
        // ReSharper disable once InconsistentNaming
        public const string NAME = "TORDENIA_SSCC_SHIPPING_LABEL";
        public const string DESCR = "The Tordenia SSCC shipping view";

        public static class Columns
        {
            public static class Barcode
            {
                public const string NAME = "Barcode";
            }

            /// <summary>
            /// As in the goods receipt label view, the digit is only in the class name, and the
            /// string is BatchNumber.
            /// </summary>
            public static class BatchNumber1
            {
                public const string NAME = "BatchNumber";
            }

            public static class BestBeforeDate
            {
                public const string NAME = "BestBeforeDate";
            }

            public static class DepartureDate
            {
                public const string NAME = "DepartureDate";
            }

            public static class ItemCode
            {
                public const string NAME = "ItemCode";
            }

            /// <summary>
            /// The class LogUnitIdentKey maps to the string LUID here, so the same member path
            /// reads a different column than in the goods receipt label view.
            /// </summary>
            public static class LogUnitIdentKey
            {
                public const string NAME = "LUID";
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

            /// <summary>
            /// ShipTo and ShipToAddress are two separate columns. ShipTo is not the ShipToCode
            /// string used by the sales order views.
            /// </summary>
            public static class ShipTo
            {
                public const string NAME = "ShipTo";
            }

            public static class ShipToAddress
            {
                public const string NAME = "ShipToAddress";
            }
        }
    }
}
