using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.SELNERIO.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Definition class of the TORDENIA_SELNERIO_PUPR table
    /// </summary>
    public class TordeniaPurchasePricesSELNERIOTable
    {
        /// <summary>
        /// Name of the table
        /// </summary>
        public const string NAME = "TORDENIA_SELNERIO_PUPR";

        /// <summary>
        /// Description of the table
        /// </summary>
        public const string DESCR = "Purchase prices SELNERIO";

        /// <summary>
        /// Definition class of the TORDENIA_SELNERIO_PUPR columns
        /// </summary>
        public class Columns : TordeniaDataInternalKeyColumns
        {
            /// <summary>
            /// Definition class of the CardCode column
            /// </summary>
            public static class CardCode
            {
                /// <summary>
                /// Name of the column
                /// </summary>
                public const string NAME = "CardCode";

                /// <summary>
                /// Description of the column
                /// </summary>
                public const string DESCR = "Card code. Reference to OCRD.CardCode";
            }

            /// <summary>
            /// Definition class of the Sequence column
            /// </summary>
            public static class Sequence
            {
                /// <summary>
                /// Name of the column
                /// </summary>
                public const string NAME = "Sequence";

                /// <summary>
                /// Description of the column
                /// </summary>
                public const string DESCR = "Sequence";
            }

            /// <summary>
            /// Definition class of the ItemCode column
            /// </summary>
            public static class ItemCode
            {
                /// <summary>
                /// Name of the column
                /// </summary>
                public const string NAME = "ItemCode";

                /// <summary>
                /// Description of the column
                /// </summary>
                public const string DESCR = "Item code. Reference to OITM.ItemCode";
            }

            /// <summary>
            /// Definition class of the ValidFrom column
            /// </summary>
            public static class ValidFrom
            {
                /// <summary>
                /// Name of the column
                /// </summary>
                public const string NAME = "ValidFrom";

                /// <summary>
                /// Description of the column
                /// </summary>
                public const string DESCR = "Valid From";
            }

            /// <summary>
            /// Definition class of the ValidTo column
            /// </summary>
            public static class ValidTo
            {
                /// <summary>
                /// Name of the column
                /// </summary>
                public const string NAME = "ValidTo";

                /// <summary>
                /// Description of the column
                /// </summary>
                public const string DESCR = "Valid To";
            }

            /// <summary>
            /// Definition class of the GrossPurchasePrice column
            /// </summary>
            public static class GrossPurchasePrice
            {
                /// <summary>
                /// Name of the column
                /// </summary>
                public const string NAME = "GrossPurchasePrice";

                /// <summary>
                /// Description of the column
                /// </summary>
                public const string DESCR = "Gross Purchase Price";
            }

            /// <summary>
            /// Definition class of the NetPurchasePrice column
            /// </summary>
            public static class NetPurchasePrice
            {
                /// <summary>
                /// Name of the column
                /// </summary>
                public const string NAME = "NetPurchasePrice";

                /// <summary>
                /// Description of the column
                /// </summary>
                public const string DESCR = "Net Purchase Price";
            }

            /// <summary>
            /// Definition class of the QuantityDiscountQuantity column
            /// </summary>
            public static class QuantityDiscountQuantity
            {
                /// <summary>
                /// Name of the column
                /// </summary>
                public const string NAME = "QtyDiscQuantity";

                /// <summary>
                /// Description of the column
                /// </summary>
                public const string DESCR = "Quantity Discount Quantity";
            }

            /// <summary>
            /// Definition class of the QuantityDiscountDiscount column
            /// </summary>
            public static class QuantityDiscountDiscount
            {
                /// <summary>
                /// Name of the column
                /// </summary>
                public const string NAME = "QtyDiscDiscount";

                /// <summary>
                /// Description of the column
                /// </summary>
                public const string DESCR = "Quantity Discount Discount";
            }

            /// <summary>
            /// Definition class of the QuantityDiscountCost column
            /// </summary>
            public static class QuantityDiscountCost
            {
                /// <summary>
                /// Name of the column
                /// </summary>
                public const string NAME = "QtyDiscCost";

                /// <summary>
                /// Description of the column
                /// </summary>
                public const string DESCR = "Quantity Discount Cost";
            }

            /// <summary>
            /// Definition class of the Transport column
            /// </summary>
            public static class Transport
            {
                /// <summary>
                /// Name of the column
                /// </summary>
                public const string NAME = "Transport";

                /// <summary>
                /// Description of the column
                /// </summary>
                public const string DESCR = "Transport";
            }

            /// <summary>
            /// Definition class of the ExtraCosts column
            /// </summary>
            public static class ExtraCosts
            {
                /// <summary>
                /// Name of the column
                /// </summary>
                public const string NAME = "ExtraCosts";

                /// <summary>
                /// Description of the column
                /// </summary>
                public const string DESCR = "Extra Costs";
            }

            /// <summary>
            /// Definition class of the LandedCost column
            /// </summary>
            public static class LandedCost
            {
                /// <summary>
                /// Name of the column
                /// </summary>
                public const string NAME = "LandedCost";

                /// <summary>
                /// Description of the column
                /// </summary>
                public const string DESCR = "Landed Cost";
            }

            /// <summary>
            /// Definition class of the IsDefault column
            /// </summary>
            public static class IsDefault
            {
                /// <summary>
                /// Name of the column
                /// </summary>
                public const string NAME = "IsDefault";

                /// <summary>
                /// Description of the column
                /// </summary>
                public const string DESCR = "Is Default?";
            }

            /// <summary>
            /// Definition class of the ExchangeRate column
            /// </summary>
            public static class ExchangeRate
            {
                /// <summary>
                /// Name of the column
                /// </summary>
                public const string NAME = "ExchangeRate";

                /// <summary>
                /// Description of the column
                /// </summary>
                public const string DESCR = "Exchange Rate";
            }
        }
    }
}
