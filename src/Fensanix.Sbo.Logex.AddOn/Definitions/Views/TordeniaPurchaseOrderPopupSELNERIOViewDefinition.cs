/*
 * Holds the fixed column identifiers for a purchase-order popup view, each exposed as a NAME
 * constant inside its own nested static class, so callers write Columns.SupplierCode.NAME; the
 * file keeps no state and runs no code.
 */
namespace Fensanix.Sbo.Logex.AddOn.Definitions.Views
{
	/// <summary>
	/// Being static, this class cannot be instantiated; it only groups the Columns identifiers
	/// under the view's name.
	/// </summary>
	public static class TordeniaPurchaseOrderPopupSELNERIOViewDefinition
	{
		/// <summary>
		/// Names run TORDENIA_DTC_1 to TORDENIA_DTC_15 without gaps, roughly matching the fields of one price
		/// record plus supplier and reference details.
		/// </summary>
		public static class Columns
		{
            /// <summary>
            /// Each wrapper class holds nothing but NAME; as a const, that string is copied into
            /// referencing assemblies at compile time, so changing a value requires rebuilding
            /// every caller.
            /// </summary>
            public static class SupplierCode
            {
                public const string NAME = "TORDENIA_DTC_1";
            }

            public static class SupplierName
            {
                public const string NAME = "TORDENIA_DTC_2";
            }

            public static class Reference
            {
                public const string NAME = "TORDENIA_DTC_3";
            }

            public static class PeriodFrom
            {
                public const string NAME = "TORDENIA_DTC_4";
            }


            public static class PeriodUntil
            {
                public const string NAME = "TORDENIA_DTC_5";
            }


            public static class Quantity
            {
                public const string NAME = "TORDENIA_DTC_6";
            }


            public static class GrossPurPrice
            {
                public const string NAME = "TORDENIA_DTC_7";
            }


            public static class DiscountPercentage
            {
                public const string NAME = "TORDENIA_DTC_8";
            }


            public static class SurchargePercentage
            {
                public const string NAME = "TORDENIA_DTC_9";
            }

            public static class NetPurchasePrice
            {
                public const string NAME = "TORDENIA_DTC_10";
            }


            public static class TransportPercentage
            {
                public const string NAME = "TORDENIA_DTC_11";
            }


            public static class ExtraCostsPercentage
            {
                public const string NAME = "TORDENIA_DTC_12";
            }

            public static class PurchasePriceLineCost
            {
                public const string NAME = "TORDENIA_DTC_13";
            }


            public static class Default
            {
                public const string NAME = "TORDENIA_DTC_14";
            }

            /// <summary>
            /// SupplierCurrency takes the last suffix, 15, so a further column would take 16 to
            /// keep the gap-free run described above.
            /// </summary>
            public static class SupplierCurrency
            {
                public const string NAME = "TORDENIA_DTC_15";
            }

        }
    }
}
