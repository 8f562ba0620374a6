using System;
using System.Globalization;

namespace Fensanix.Foundation.Utilities
{
    /// <summary>
    /// Number formatting and rounding the quantity controls use. SAP rounds half away from zero,
    /// so 2.345 with 2 decimals is 2.35 and -2.345 is -2.35.
    /// </summary>
    internal class FormattingHelper
    {
        /// <summary>
        /// Most decimals a quantity shows; more would only show binary noise of the double.
        /// </summary>
        private const int MAX_DECIMALS = 6;

        /// <summary>
        /// Rounds half away from zero: 1.005 with 2 decimals gives 1.01.
        /// </summary>
        public static double RoundSAPDecimal(double value, int decimals)
        {
            return Math.Round(value, decimals, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Rounds down to the given decimals: 1.257 with 2 decimals gives 1.25. The scaled value is
        /// first rounded to 9 decimals, so 1.15 stays 1.15 although 1.15 * 100 is 114.99999999999999.
        /// </summary>
        public static double FloorForDecimals(double value, int decimals)
        {
            double factor = Math.Pow(10, decimals);
            return Math.Floor(Math.Round(value * factor, 9)) / factor;
        }

        /// <summary>
        /// Writes the value in the culture without trailing zeros, with at least minimumDecimals
        /// and at most 6 decimals: 1.5 gives "1.5", 2 gives "2", and 2 with 2 gives "2.00".
        /// </summary>
        public static string TruncateDouble(double value, int minimumDecimals, CultureInfo culture)
        {
            string format = "0." + new string('0', minimumDecimals) + new string('#', Math.Max(0, MAX_DECIMALS - minimumDecimals));
            return value.ToString(format, culture.NumberFormat);
        }

        /// <summary>
        /// Unit of measure with its content in the inventory unit, e.g. "Box (12 Pieces)". Without
        /// an inner unit or inner quantity only the unit is given.
        /// </summary>
        public static string BuildUom(string uom, double innerQuantity, string innerUom)
        {
            if (string.IsNullOrEmpty(innerUom) || innerQuantity == 0)
            {
                return uom ?? string.Empty;
            }

            return string.Format("{0} ({1} {2})", uom, TruncateDouble(innerQuantity, 0, CultureInfo.CurrentCulture), innerUom);
        }
    }
}
