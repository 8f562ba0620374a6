/*
 * Static checks for GS1 data element values, each returning null on success or an error built by
 * FensanixErrors with the shared logger. Most checks test the whole string against an anchored
 * pattern through MatchesRegex, which compiles a fresh Regex on every call. CheckGTIN adds a
 * check-digit test, while CheckDate and CheckCount also hand back the parsed value through an out
 * parameter.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;

using Fensanix.Foundation;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Foundation.GS1
{
    /// <summary>
    /// Each check returns null when the value is valid, and otherwise a FensanixError logged through
    /// s_log.
    /// </summary>
    public static class GS1DataElementValidator
    {
        /// <summary>
        /// Obtained once for the declaring class and passed to every FensanixErrors factory, so
        /// each failure is logged under this class.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static FensanixError CheckSscc(string sscc)
        {
            // Exactly 18 digits: a 17-digit value, letters or spaces all fail.
            if (false == MatchesRegex(sscc, "^[0-9]{18}$"))
            {
                return FensanixErrors.UnexpectedStringFormat(s_log, "GS1 barcode - SSCC");
            }
            return null;
        }

        public static FensanixError CheckGTIN(string gtin)
        {
            if (false == MatchesRegex(gtin, "^[0-9]{14}$"))
            {
                return FensanixErrors.UnexpectedStringFormat(s_log, "GTIN");
            }

            // The format check runs first so gtin[0] is known to exist. The 14 digits are passed
            // back through GS1Helper.GenEAN14 with the first digit as its first argument, and any
            // difference from the input is reported as a checksum error that includes the value.
            if (GS1Helper.GenEAN14(gtin[0].ToString(), gtin) != gtin)
            {
                return FensanixErrors.InvalidChecksum(s_log, "GTIN", gtin);
            }

            return null;
        }

        public static FensanixError CheckGLN(string gln)
        {
            if (false == MatchesRegex(gln, "^[0-9]{13}$"))
            {
                return FensanixErrors.UnexpectedStringFormat(s_log, "GS1 barcode - GLN");
            }
            return null;
        }

        public static FensanixError CheckLotNumber(string lotNumber)
        {
            // Any 1 to 20 characters other than a newline; empty input fails.
            if (false == MatchesRegex(lotNumber, "^.{1,20}$"))
            {
                return FensanixErrors.UnexpectedStringFormat(s_log, "GS1 barcode - Lot number");
            }
            return null;
        }

        public static FensanixError CheckSerialNumber(string serialNumber)
        {
            if (false == MatchesRegex(serialNumber, "^.{1,20}$"))
            {
                return FensanixErrors.UnexpectedStringFormat(s_log, "GS1 barcode - Serial number");
            }
            return null;
        }

        /// <summary>
        /// Check max length
        /// </summary>
        public static FensanixError CheckMaxLength(string value, int maxLength)
        {
            // The length is spliced into the quantifier, so maxLength 5 gives ^.{1,5}$. Empty
            // values always fail, and a maxLength below 1 builds a quantifier that the Regex
            // constructor rejects with an exception.
            if (false == MatchesRegex(value, "^.{1," + maxLength + "}$"))
            {
                return FensanixErrors.UnexpectedStringFormat(s_log, "GS1 barcode - Max length");
            }

            return null;
        }

        /// <summary>
        /// Check min and max length
        /// </summary>
        public static FensanixError CheckMinMaxLength(string value, int minLength, int maxLength)
        {
            if (false == MatchesRegex(value, "^.{1," + maxLength + "}$"))
            {
                return FensanixErrors.UnexpectedStringFormat(s_log, "GS1 barcode - Max length");
            }
            // The maximum test already rejects empty input, so an empty value reports Max length.
            // This branch fires for 1 to minLength-1 characters, e.g. "ab" with minLength 3.
            if (String.IsNullOrEmpty(value) || value.Length < minLength)
            {
                return FensanixErrors.UnexpectedStringFormat(s_log, "GS1 barcode - Min length");
            }

            return null;
        }

        public static FensanixError CheckFixedLength(string value, int length)
        {
            // Exactly length characters, e.g. length 4 accepts "AB12" and rejects "AB1".
            if (false == MatchesRegex(value, "^.{" + length + "}$"))
            {
                return FensanixErrors.UnexpectedStringFormat(s_log, "GS1 barcode");
            }
            return null;
        }

        public static FensanixError CheckDate(string date, out DateTime? newDate)
        {
            // Cleared first so callers see null whenever an error is returned.
            newDate = null;
            if (false == MatchesRegex(date, "^[0-9]{6}$"))
            {
                return FensanixErrors.UnexpectedStringFormat(s_log);
            }
            try
            {
                // Six digits can still be an impossible date, such as month 13 or day 32;
                // ParseExact throws then and the date error is returned. The culture from
                // DateTimeHelper resolves the two-digit year.
                newDate = DateTime.ParseExact(date, "yyMMdd", DateTimeHelper.GetCultureInfoForTwoDigitYear(System.Globalization.CultureInfo.InvariantCulture));
            }
            catch
            {
                return FensanixErrors.UnexpectedDateTimeStringFormat(s_log);
            }
            return null;
        }

        public static FensanixError CheckProductVariant(int productVariant)
        {
            if (productVariant > 99 || productVariant < 0)
            {
                return FensanixErrors.UnexpectedIntFormat(s_log);
            }
            return null;
        }

        public static FensanixError CheckWeightInKilo(string weightInKilo)
        {
            if (false == MatchesRegex(weightInKilo, "^[0-9]{6}$"))
            {
                return FensanixErrors.UnexpectedStringFormat(s_log);
            }
            return null;
        }

        public static FensanixError CheckIntLength(int count, int length)
        {
            // Invariant formatting keeps the digits plain; a negative number gains a minus sign
            // and fails, and 123 with length 2 fails.
            return CheckIntLength(count.ToString(CultureInfo.InvariantCulture), length);
        }

        public static FensanixError CheckIntLength(string count, int length)
        {
            if (false == MatchesRegex(count, "^[0-9]{1," + length + "}$"))
            {
                return FensanixErrors.UnexpectedStringFormat(s_log);
            }

            return null;
        }

        public static FensanixError CheckCount(string count, out int newCount)
        {
            newCount = -1;
            // At most eight digits, so the largest value 99999999 fits in Int32 and the conversion
            // cannot overflow. For example, "00000042" yields 42, and on failure newCount stays
            // -1.
            if (false == MatchesRegex(count, "^[0-9]{1,8}$"))
            {
                return FensanixErrors.UnexpectedStringFormat(s_log);
            }
            newCount = Convert.ToInt32(count, System.Globalization.CultureInfo.InvariantCulture);
            return null;
        }

        public static FensanixError CheckMutuallyAgreedItem(string mutuallyAgreedItem)
        {
            if (false == MatchesRegex(mutuallyAgreedItem, "^.{1,30}$"))
            {
                return FensanixErrors.UnexpectedStringFormat(s_log);
            }
            return null;
        }

        public static FensanixError CheckCompanyInternalInformation(string companyInternalInformation)
        {
            if (false == MatchesRegex(companyInternalInformation, "^.{1,30}$"))
            {
                return FensanixErrors.UnexpectedStringFormat(s_log);
            }
            return null;
        }

        /// <summary>
        /// Checks is regular expression found a (sub)sequence in the given input string
        /// </summary>
        public static bool MatchesRegex(string input, string regexString)
        {
            // Without Multiline, ^ and $ anchor at the start and end of the whole input; Match
            // throws on a null input.
            var options = RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace;

            // In .NET, $ also matches before a final newline, so one trailing "\n" still passes
            // these anchored patterns.
            var regEx = new Regex(regexString, options);
            return regEx.Match(input).Success;
        }
    }
}
