/*
 * Formats prices, numbers, dates and times for display, and parses dates, using formatting
 * settings read once from the database. Each public entry point reaches Initialize, directly or
 * through GetNFI or GetDateFormat, which loads the settings into static fields on first use. Every
 * later call reuses those fields. GetNFI and GetDateFormat turn the stored settings into a
 * NumberFormatInfo or a custom date pattern, and the other methods apply those to values.
 */
using System;
using System.Globalization;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.SboGui
{
    public static class SboFormattingHelper
    {
        /// <summary>
        /// Decimal digit counts per field subtype; GetDecimalDigits chooses among them when GetNFI
        /// builds a NumberFormatInfo.
        /// </summary>
        private static int s_amountDecimals; // SumDec
        private static int s_priceDecimals; // PriceDec
        private static int s_rateDecimals; // RateDec
        private static int s_quantityDecimals; // QtyDec
        private static int s_percentDecimals; // PercentDec
        private static int s_unitDecimals; // MeasureDec
        private static int s_queryDecimals; // QueryDec

        private static string s_decimalsSeparator; // DecSep
        private static string s_thousandsSeparator; // ThousSep
        private static string s_dateSeparator; // DateSep

        /// <summary>
        /// Holds a code that GetDateFormat maps to a pattern; any code outside "0" to "6" falls
        /// back to "dd_MM_yyyy".
        /// </summary>
        private static string s_dateFormat; // DateFormat: 0, 1, 2, 3, 4, 5, 6
        private static string s_timeFormat; // TimeFormat: 0, 1
        private static bool s_currencyOnRight; // CurOnRight: Y or N

        /// <summary>
        /// Once set, it stops Initialize from querying the database again for the rest of the
        /// process.
        /// </summary>
        private static bool s_initialized = false;

        /// <summary>
        /// Passed to SboRecordsetHelper.RunQuery and used for the warnings logged when time
        /// formatting fails.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static string PriceToString(double value, string currency)
        {
            Initialize();

            // The "N" format applies the NumberDecimalDigits (PriceDec) of the NumberFormatInfo
            // together with its separators.
            string str = value.ToString("N", SboFormattingHelper.GetNFI(Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldSubType.Price));
            // Example: 1234.5 with PriceDec 2, separators "," and ".", currency "EUR" and
            // CurOnRight "Y" gives "1,234.50 EUR"; with "N" it gives "EUR 1,234.50".
            if (s_currencyOnRight)
            {
                str =  str + " " + currency;
            }
            else
            {
                str = currency + " " + str;
            }

            return str;
        }

        public static string DoubleToString(double value, SboFieldSubType subType)
        {
            // "F" uses the subtype's decimal digits and decimal separator but no group separator,
            // so 1234.5 as Sum with 2 digits and "," gives "1234,50".
            return value.ToString("F", SboFormattingHelper.GetNFI(subType));
        }

        public static string DoubleToString(int value)
        {
            // An int uses the general format, so neither the quantity decimal digits nor the group
            // separator show in the result.
            return value.ToString(SboFormattingHelper.GetNFI(Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldSubType.Quantity));
        }

        public static string DateTimeToString(DateTime value)
        {
            return value.ToString(SboFormattingHelper.GetDateFormat(), CultureInfo.InvariantCulture);
        }

        public static DateTime DateTimeParse(string value)
        {
            return DateTime.ParseExact(value, SboFormattingHelper.GetDateFormat(), CultureInfo.InvariantCulture);
        }

        public static NumberFormatInfo GetNFI(SboFieldSubType subType)
        {
            Initialize();
            // A new instance is built on each call, so callers can change it without touching the
            // cached settings; group sizes and the negative sign keep the NumberFormatInfo
            // defaults.
            var temp = new NumberFormatInfo
            {
                NumberDecimalDigits = GetDecimalDigits(subType),
                NumberGroupSeparator = s_thousandsSeparator,
                NumberDecimalSeparator = s_decimalsSeparator
            };

            return temp;
        }

        private static int GetDecimalDigits(SboFieldSubType subType)
        {
            Initialize();
            switch (subType)
            {
                case SboFieldSubType.Sum:
                    return s_amountDecimals;
                case SboFieldSubType.Price:
                    return s_priceDecimals;
                case SboFieldSubType.Rate:
                    return s_rateDecimals;
                case SboFieldSubType.Quantity:
                    return s_quantityDecimals;
                case SboFieldSubType.Percentage:
                    return s_percentDecimals;
                case SboFieldSubType.Measurement:
                    return s_unitDecimals;
                // Any subtype not listed, including one with no decimal setting of its own, is
                // formatted with the quantity digit count.
                default:
                    return s_quantityDecimals;
            }
        }

        public static string GetDateFormat()
        {
            Initialize();

            string format;
            switch (s_dateFormat)
            {
                case "0":
                    format = "dd_MM_yy";
                    break;
                case "1":
                    format = "dd_MM_yyyy";
                    break;
                case "2":
                    format = "MM_dd_yy";
                    break;
                case "3":
                    format = "MM_dd_yyyy";
                    break;
                case "4":
                    format = "yyyy_MM_dd";
                    break;
                case "5":
                    format = "dd_MMM_yyyy";
                    break;
                case "6":
                    format = "yy_MM_dd";
                    break;
                default:
                    format = "dd_MM_yyyy";
                    break;

            }

            // Each "_" placeholder becomes the stored separator. "/" is quoted because an unquoted
            // "/" in a .NET pattern means the culture's date separator. Example: code "3" with "/"
            // gives "MM'/'dd'/'yyyy", and with "." it gives "MM.dd.yyyy".
            return format.Replace("_", s_dateSeparator == "/" ? "'/'" : s_dateSeparator);
        }

        private static void Initialize()
        {
            if (s_initialized)
            {
                return;
            }

            // Uses the default connection to run the formatting parameters query. Only the first
            // row returned is read.
            using (TordeniaDbConnection conn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
            {
                var q = SboCommands.GetUIFormattingParameters(conn.DbCultureInfo, conn.DbTool);

                using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, q, conn))
                {
                    // With no row, the fields keep their defaults: zero digits, null strings and
                    // false. The flag below is still set, so the query is not retried.
                    if (!rs.EoF)
                    {
                        s_amountDecimals = rs.GetTypedValue<int>("SumDec");
                        s_priceDecimals = rs.GetTypedValue<int>("PriceDec");
                        s_rateDecimals = rs.GetTypedValue<int>("RateDec");
                        s_quantityDecimals = rs.GetTypedValue<int>("QtyDec");
                        s_percentDecimals = rs.GetTypedValue<int>("PercentDec");
                        s_unitDecimals = rs.GetTypedValue<int>("MeasureDec");
                        s_queryDecimals = rs.GetTypedValue<int>("QueryDec");
                        s_decimalsSeparator = rs.GetTypedValue<string>("DecSep");
                        s_thousandsSeparator = rs.GetTypedValue<string>("ThousSep");
                        s_dateSeparator = rs.GetTypedValue<string>("DateSep");
                        s_dateFormat = rs.GetTypedValue<string>("DateFormat");
                        s_timeFormat = rs.GetTypedValue<string>("TimeFormat");
                        s_currencyOnRight = rs.GetTypedValue<string>("CurOnRight") == "Y";
                    }
                }
            }

            s_initialized = true;
        }

        public static int ConvertTimeToSboTime(int hour, int minute)
        {
            // Packs a time into a number of the form HHMM, for example 14:30 becomes 1430. The
            // inputs are not checked against hour or minute ranges.
            return hour * 100 + minute;
        }

        public static string DateFormatting(DateTime value)
        {
            string dateFormat = SboFormattingHelper.GetDateFormat();
            // No culture is passed here, unlike DateTimeToString, so the current culture's
            // calendar and month names apply; a "/" that is not quoted would take that culture's
            // separator.
            return value.ToString(dateFormat);                        
        }

        public static string TimeFormatting(DateTime value)
        {
            Initialize();

            // Code "1" selects a 12-hour clock with an AM/PM designator; any other value,
            // including null, selects a 24-hour clock.
            if (s_timeFormat == "1")
            {
                return value.ToString("hh:mm tt", CultureInfo.InvariantCulture);
            }

            return value.ToString("HH:mm", CultureInfo.InvariantCulture);
        }

        public static string TraceabilityTimeFormatting(string value)
        {
            try
            {
                Initialize();

                // The input is padded to at least four digits, so "930" becomes "0930". The last
                // two digits are the minutes and everything before them is the hour, giving 9:30,
                // shown as "09:30" or "09:30 AM".
                value = value.PadLeft(4, '0');

                int hour = int.Parse(value.Substring(0, value.Length - 2));
                int minute = int.Parse(value.Substring(value.Length - 2, 2));

                var time = new TimeSpan(hour, minute, 0);
                // Adding the span to the default DateTime (midnight, day one) gives a value whose
                // time of day can use the same patterns as TimeFormatting.
                var dateTime = new DateTime();
                dateTime = dateTime.Add(time);

                if (s_timeFormat == "1")
                {
                    return dateTime.ToString("hh:mm tt", CultureInfo.InvariantCulture);
                }

                return dateTime.ToString("HH:mm", CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                s_log.WarnFormat("Failed to format '{0}' parameter in TimeFormatting method.", value);
                // For non-numeric input the original string is returned unformatted, already
                // padded if the padding step ran. For null input, null is returned.
                return value;
            }
        }

        public static string DateTimeFormatting(DateTime value)
        {
            try
            {
                string date = DateFormatting(value);
                string time = TimeFormatting(value);

                return date + " " + time;
            }
            catch (Exception)
            {
                s_log.WarnFormat("Failed to format '{0}' parameter in DateTimeFormatting method.", value);
                // The fallback uses the current culture's default date and time format, not the
                // stored settings.
                return value.ToString();
            }
        }
    }
}
