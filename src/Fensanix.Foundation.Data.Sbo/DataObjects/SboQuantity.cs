/*
 * Quantity arithmetic and sign tests that tolerate floating-point noise by rounding to a decimal
 * count through the FormattingHelper rounding call. A null decimal count means six decimals for
 * Add, Subtract and Compare. The sign tests instead check the raw value against the half-size
 * epsilon, and Ceil treats null as zero decimals.
 */
using Fensanix.Foundation.Utilities;

namespace Fensanix.Foundation.Data.Sbo.DataObjects
{
    public class SboQuantity
    {
        public const double Epsilon = 0.000001;
        public const double EpsilonBeforeRounding = 0.0000005; // there are cases, where we need to check the quantity before it is rounded
        public const int MaxDecimals = 6;
        /// <summary>
        /// Indexed by decimal count, so Ceil accepts only 0 to 6 decimals.
        /// </summary>
        public static double[] DecimalsMultipliers = new[] { 1.0, 10.0, 100.0, 1000.0, 10000.0, 100000.0, 1000000.0 };

        public static double Add(double x, double y, int? nrOfDecimals)
        {
            return FormattingHelper.RoundSAPDecimal(x + y, nrOfDecimals.HasValue ? nrOfDecimals.Value : MaxDecimals);
        }

        public static double Subtract(double x, double y, int? nrOfDecimals)
        {
            return FormattingHelper.RoundSAPDecimal(x - y, nrOfDecimals.HasValue ? nrOfDecimals.Value : MaxDecimals);
        }

        public static int Compare(double x, double y, int? nrOfDecimals)
        {
            if (!nrOfDecimals.HasValue)
                nrOfDecimals = MaxDecimals;

            // Both inputs and their difference are rounded, so at six decimals 1.0000004 and
            // 1.0000001 both become 1.0 and compare as 0.
            var roundedDifference =
                FormattingHelper.RoundSAPDecimal(FormattingHelper.RoundSAPDecimal(x, nrOfDecimals.Value) - FormattingHelper.RoundSAPDecimal(y, nrOfDecimals.Value), nrOfDecimals.Value);
            if (roundedDifference >= Epsilon)
                return 1;
            
            if (roundedDifference <= -Epsilon)
                return -1;

            return 0;
        }

        public static bool IsZeroOrMore(double val, int? nrOfDecimals)
        {
            if (nrOfDecimals.HasValue)
                return FormattingHelper.RoundSAPDecimal(val, nrOfDecimals.Value) > -Epsilon;
            else
                return val > -EpsilonBeforeRounding;
        }

        public static bool IsZeroOrLess(double val, int? nrOfDecimals)
        {
            if (nrOfDecimals.HasValue)
                return FormattingHelper.RoundSAPDecimal(val, nrOfDecimals.Value) < Epsilon;
            else
                return val < EpsilonBeforeRounding;
        }

        public static bool IsGreaterThanZero(double val, int? nrOfDecimals)
        {
            if (nrOfDecimals.HasValue)
                return FormattingHelper.RoundSAPDecimal(val, nrOfDecimals.Value) >= Epsilon;
            else
                return val >= EpsilonBeforeRounding;
        }


        public static double Ceil(double val, int? nrOfDecimals)
        {
            double multiplier = DecimalsMultipliers[nrOfDecimals ?? 0];
            // Subtracting the tiny epsilon keeps noise from bumping a value up. At one decimal,
            // 1.2 gives 12 minus 0.0000005, whose ceiling is 12, so the result is 1.2. But
            // 1.2000001 gives a ceiling of 13, so the result is 1.3.
            return System.Math.Ceiling((val * multiplier)-EpsilonBeforeRounding) / multiplier;
        }
    }
}
