using System;
using System.Globalization;
using Fensanix.Foundation.Collections;

namespace Fensanix.Foundation.GS1
{
    /// <summary>
    /// GS1 constants and helpers: the group separator, the FNC1 symbology identifiers a scanner puts
    /// in front of a GS1 barcode, application identifier strings and GTIN (EAN-14) check digits.
    /// </summary>
    public static class GS1Helper
    {
        /// <summary>
        /// The group separator (ASCII 29) that ends a variable-length value.
        /// </summary>
        public const char GSCode = '\u001D';

        /// <summary>
        /// <see cref="GSCode"/> as a string.
        /// </summary>
        public const string GS = "\u001D";

        /// <summary>
        /// The AIM symbology identifiers that mark a GS1 barcode (they stand for its leading FNC1):
        /// GS1-128, GS1 DataBar, GS1 DataMatrix and GS1 QR Code.
        /// </summary>
        public static readonly string[] Fnc1Types = { "]C1", "]e0", "]d2", "]Q3" };

        /// <summary>
        /// Prefix of the GTIN that selects a variable GTIN configuration (a GTIN holding a
        /// measure); null or empty when none is configured.
        /// </summary>
        public static TordeniaDictionary<string, VariableGTINConfiguration> ListOfVariableGTINConfigurations { get; set; }

        /// <summary>
        /// The decimal separator of the current culture.
        /// </summary>
        public static string DecimalSeparator
        {
            get { return CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator; }
        }

        /// <summary>
        /// The digits of the application identifier, at least two: e.g. "00", "10", "3103".
        /// </summary>
        public static string GetStringFromAI(GS1ApplicationIdentifier ai)
        {
            return ((int)ai).ToString("00", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// True when the element string starts with prefix (if given) followed by one of the
        /// <see cref="Fnc1Types"/> (case-insensitive).
        /// </summary>
        public static bool StartsWithPrefixedFnc1Type(string elementString, string prefix = null)
        {
            if (string.IsNullOrEmpty(elementString))
            {
                return false;
            }
            foreach (string fnc1Type in Fnc1Types)
            {
                if (elementString.StartsWith((prefix ?? "") + fnc1Type, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Removes what the scanner puts in front of the GS1 data: an FNC1 symbology identifier
        /// and/or a group separator.
        /// </summary>
        public static string ProcessScanSymbol(string elementString)
        {
            if (string.IsNullOrEmpty(elementString))
            {
                return elementString;
            }
            foreach (string fnc1Type in Fnc1Types)
            {
                if (elementString.StartsWith(fnc1Type, StringComparison.OrdinalIgnoreCase))
                {
                    elementString = elementString.Substring(fnc1Type.Length);
                    break;
                }
            }
            return elementString.TrimStart(GSCode);
        }

        /// <summary>
        /// True for the application identifiers of a (net or gross) weight.
        /// </summary>
        public static bool HasWeightAI(GS1ApplicationIdentifier ai)
        {
            return (ai >= GS1ApplicationIdentifier.NetWeightKilo0 && ai <= GS1ApplicationIdentifier.NetWeightKilo6) ||
                   (ai >= GS1ApplicationIdentifier.NetWeightPound0 && ai <= GS1ApplicationIdentifier.NetWeightPound6) ||
                   (ai >= GS1ApplicationIdentifier.GrossWeightKilo0 && ai <= GS1ApplicationIdentifier.GrossWeightKilo6) ||
                   (ai >= GS1ApplicationIdentifier.GrossWeightPound0 && ai <= GS1ApplicationIdentifier.GrossWeightPound6) ||
                   (ai >= GS1ApplicationIdentifier.NetWeightTroyOunce0 && ai <= GS1ApplicationIdentifier.NetWeightTroyOunce6);
        }

        /// <summary>
        /// The code as a 14-digit GTIN: a shorter code (EAN-13, UPC-A, EAN-8, with its check digit)
        /// gets the indicator digit in front, filled up with zeros; a code of 14 or more digits is
        /// returned as it is.
        /// </summary>
        public static string ConvertToEAN14(string indicator, string code)
        {
            Validate.IsNotNullOrEmpty(indicator, "indicator");
            Validate.IsNotNull(code, "code");

            if (code.Length >= 14)
            {
                return code;
            }
            return indicator + code.PadLeft(13, '0');
        }

        /// <summary>
        /// Builds the GTIN-14 of indicator digit, the twelve digits of code before its check digit,
        /// and the GS1 check digit of these thirteen.
        /// </summary>
        public static string GenEAN14(string indicator, string code)
        {
            Validate.IsNotNullOrEmpty(indicator, "indicator");
            Validate.IsNotNullOrEmpty(code, "code");

            string withoutCheckDigit = code.Substring(0, code.Length - 1).PadLeft(12, '0');
            string body = indicator + withoutCheckDigit.Substring(withoutCheckDigit.Length - 12);
            return body + CheckDigit(body);
        }

        /// <summary>
        /// The GS1 mod-10 check digit: from the right, digits are weighted 3, 1, 3, ...
        /// </summary>
        private static char CheckDigit(string digits)
        {
            int sum = 0;
            for (int i = 0; i < digits.Length; i++)
            {
                int digit = digits[digits.Length - 1 - i] - '0';
                if (digit < 0 || digit > 9)
                {
                    throw new FensanixException(FensanixErrors.UnexpectedStringFormat(null, "GTIN"));
                }
                sum += (i % 2 == 0) ? digit * 3 : digit;
            }
            return (char)('0' + (10 - sum % 10) % 10);
        }
    }
}
