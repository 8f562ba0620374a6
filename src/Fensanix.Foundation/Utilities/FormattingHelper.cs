using System;
using System.Globalization;
using System.Text;

namespace Fensanix.Foundation.Utilities
{
    /// <summary>
    /// Rounding of quantities the way the ERP stores them, and the texts shown for quantities,
    /// prices, units and items. Screens may derive from it to add their own texts.
    /// </summary>
    public class FormattingHelper
    {
        /// <summary>
        /// The most decimals the ERP keeps for an amount or quantity.
        /// </summary>
        private const int MaxDecimals = 6;

        /// <summary>
        /// Rounds to the given number of decimals, halves away from zero, as the ERP rounds.
        /// </summary>
        public static double RoundSAPDecimal(double value, int decimals)
        {
            return Math.Round(value, ClampDecimals(decimals), MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// The largest value with the given number of decimals that is not above value (a value
        /// that only differs from such a number by floating point noise stays that number).
        /// </summary>
        public static double FloorForDecimals(double value, int decimals)
        {
            double factor = Math.Pow(10, ClampDecimals(decimals));
            return Math.Floor(Math.Round(value * factor, 9)) / factor;
        }

        /// <summary>
        /// The smallest value with the given number of decimals that is not below value (a value
        /// that only differs from such a number by floating point noise stays that number).
        /// </summary>
        public static double CeilingForDecimals(double value, int decimals)
        {
            double factor = Math.Pow(10, ClampDecimals(decimals));
            return Math.Ceiling(Math.Round(value * factor, 9)) / factor;
        }

        /// <summary>
        /// The value as text with at least minimumDecimals and at most six decimals, without
        /// trailing zeros, in the given culture (the current culture when null).
        /// </summary>
        public static string TruncateDouble(double value, int minimumDecimals = 0, CultureInfo culture = null)
        {
            int shown = ClampDecimals(minimumDecimals);
            string format = "0." + new string('0', shown) + new string('#', MaxDecimals - Math.Min(shown, MaxDecimals));
            return value.ToString(format, culture ?? CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// The value as text without trailing zeros, in the current culture.
        /// </summary>
        public static string TruncateDecimal(decimal value)
        {
            return value.ToString("0.############################", CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// The quantity with the given number of decimals (all its decimals when decimals is null),
        /// followed by the unit when there is one. A null or DBNull quantity shows valueIfNull:
        /// a text as it is, a number formatted like a quantity, nothing when it is null.
        /// </summary>
        public static string FormatQuantity(object quantity, object decimals, string uom, object valueIfNull = null)
        {
            if (quantity == null || quantity == DBNull.Value)
            {
                if (valueIfNull == null || valueIfNull is string)
                {
                    return (string)valueIfNull ?? "";
                }
                quantity = valueIfNull;
            }

            double value = Convert.ToDouble(quantity, CultureInfo.CurrentCulture);
            StringBuilder result = new StringBuilder();
            if (decimals == null || decimals == DBNull.Value)
            {
                result.Append(TruncateDouble(value));
            }
            else
            {
                int nrOfDecimals = ClampDecimals(Convert.ToInt32(decimals, CultureInfo.InvariantCulture));
                result.Append(RoundSAPDecimal(value, nrOfDecimals).ToString("F" + nrOfDecimals, CultureInfo.CurrentCulture));
            }
            if (!string.IsNullOrEmpty(uom))
            {
                result.Append(" ");
                result.Append(uom);
            }
            return result.ToString();
        }

        /// <summary>
        /// Item code, description and barcode, those that are filled, joined by " - ".
        /// </summary>
        public static string BuildItemDescription(string itemCode, string itemDescription, string barcode = null)
        {
            StringBuilder description = new StringBuilder();
            foreach (string part in new[] { itemCode, itemDescription, barcode })
            {
                if (string.IsNullOrEmpty(part))
                {
                    continue;
                }
                if (description.Length != 0)
                {
                    description.Append(" - ");
                }
                description.Append(part);
            }
            return description.ToString();
        }

        /// <summary>
        /// The price with two decimals (more when it has them, up to six), followed by the currency
        /// when there is one.
        /// </summary>
        public static string BuildPrice(double price, string currency)
        {
            string result = price.ToString("0.00####", CultureInfo.CurrentCulture);
            return string.IsNullOrEmpty(currency) ? result : result + " " + currency;
        }

        /// <summary>
        /// The unit, followed by what one unit holds when that is known: "BOX (12 PCS)".
        /// </summary>
        public static string BuildUom(string uom, double innerQuantity, string innerUom)
        {
            if (string.IsNullOrEmpty(innerUom) || innerQuantity == 0)
            {
                return uom ?? "";
            }
            return string.Format("{0} ({1} {2})", uom, TruncateDouble(innerQuantity), innerUom);
        }

        private static int ClampDecimals(int decimals)
        {
            return Math.Max(0, Math.Min(decimals, 15));
        }
    }

    /// <summary>
    /// <see cref="FormattingHelper"/> rounding and quantity text as extension methods.
    /// </summary>
    public static class FormattingExtensions
    {
        /// <summary>
        /// See <see cref="FormattingHelper.RoundSAPDecimal"/>.
        /// </summary>
        public static double RoundSAPDecimal(this double value, int decimals)
        {
            return FormattingHelper.RoundSAPDecimal(value, decimals);
        }

        /// <summary>
        /// See <see cref="FormattingHelper.FormatQuantity"/>.
        /// </summary>
        public static string FormatQuantity(this double quantity, int? decimals, string uom, object valueIfNull = null)
        {
            return FormattingHelper.FormatQuantity(quantity, decimals, uom, valueIfNull);
        }
    }
}
