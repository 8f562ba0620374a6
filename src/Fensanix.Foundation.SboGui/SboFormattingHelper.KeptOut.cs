/*
 * Formats and parses numbers, dates and times using the display settings stored in the database.
 * Initialize runs the settings query over a direct connection and keeps the values in static
 * fields until the process ends. The number and date formatters call it first, directly or through
 * GetNFI or GetDateFormat. GetNFI turns a field kind into a NumberFormatInfo that carries that
 * kind's decimal count and the stored separators. GetDateFormat turns the stored date format code
 * and separator into a .NET date pattern. The time formatters read the stored time format code
 * directly.
 */
using System;
using System.Globalization;
using System.Reflection;
using Fensanix.Foundation.Common;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Foundation.SboGui
{
    public static class SboFormattingHelper
    {
        private static readonly ILog s_log = LogProviderCommon.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Filled by Initialize from a single settings row; they stay at zero or null when that row
        /// is missing.
        /// </summary>
        private static int s_amountDecimals;
        private static int s_priceDecimals;
        private static int s_rateDecimals;
        private static int s_quantityDecimals;
        private static int s_percentDecimals;
        private static int s_unitDecimals;
        private static int s_queryDecimals;
        private static string s_decimalsSeparator;
        private static string s_thousandsSeparator;
        private static string s_dateSeparator;
        private static string s_dateFormat;
        private static string s_timeFormat;
        private static bool s_currencyOnRight;
        /// <summary>
        /// Set after the first Initialize run even when no row came back, so the query is not
        /// repeated.
        /// </summary>
        private static bool s_initialized;

        public static string PriceToString(double value, string currency)
        {
            Initialize();
            // The "N" format string applies the decimal count set in GetNFI together with its
            // separators.
            string result = value.ToString("N", GetNFI(SboFieldSubType.Price));
            // A CurOnRight of "Y" puts the currency after the number. For example, 1234.5 with two
            // price decimals, ',' grouping and '.' as decimal separator gives "1,234.50 EUR";
            // otherwise it gives "EUR 1,234.50".
            if (s_currencyOnRight)
            {
                result += " " + currency;
            }
            else
            {
                result = currency + " " + result;
            }
            return result;
        }

        public static string DoubleToString(double value, SboFieldSubType subType)
        {
            // "F" applies the subtype's decimal count and decimal separator but no group
            // separator: 1234.5 with two decimals and ',' as decimal separator gives "1234,50".
            return value.ToString("F", GetNFI(subType));
        }

        public static string DoubleToString(int value)
        {
            // An int formatted with the default "G" pattern shows no decimals or grouping, so the
            // decimal count and separators have no effect.
            return value.ToString(GetNFI(SboFieldSubType.Quantity));
        }

        public static string DateTimeToString(DateTime value)
        {
            // The invariant culture keeps month names in English for the MMM pattern; the
            // separators come from GetDateFormat.
            return value.ToString(GetDateFormat(), CultureInfo.InvariantCulture);
        }

        public static DateTime DateTimeParse(string value)
        {
            // Throws FormatException when the text does not match the stored pattern exactly.
            return DateTime.ParseExact(value, GetDateFormat(), CultureInfo.InvariantCulture);
        }

        public static NumberFormatInfo GetNFI(SboFieldSubType subType)
        {
            Initialize();
            // A new object is built on each call, so a caller can change it without touching the
            // cached settings.
            return new NumberFormatInfo
            {
                NumberDecimalDigits = GetDecimalDigits(subType),
                NumberGroupSeparator = s_thousandsSeparator,
                NumberDecimalSeparator = s_decimalsSeparator,
            };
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
                default:
                    // Sum, Price, Rate, Quantity, Percentage and Measurement each have their own
                    // count; any other subtype uses the quantity count.
                    return s_quantityDecimals;
            }
        }

        public static string GetDateFormat()
        {
            Initialize();
            string result;
            // Each stored code maps to a pattern in which '_' stands for the separator; an unknown
            // or missing code falls back to day, month, four-digit year.
            switch (s_dateFormat)
            {
                case "0": //dd/MM/YY
                    result = "dd_MM_yy";
                    break;
                case "1": //dd/MM/YYYY          
                    result = "dd_MM_yyyy";
                    break;
                case "2": //MM/dd/YY
                    result = "MM_dd_yy";
                    break;
                case "3": //MM/dd/YYYY
                    result = "MM_dd_yyyy";
                    break;
                case "4": //YYYY/MM/dd
                    result = "yyyy_MM_dd";
                    break;
                case "5": //dd/MMM/YYYY
                    result = "dd_MMM_yyyy";
                    break;
                case "6": //YY/MM/dd
                    result = "yy_MM_dd";
                    break;
                default:
                    result = "dd_MM_yyyy";
                    break;
            }
            // A '/' separator is quoted because an unquoted '/' in a .NET date pattern means the
            // culture's own date separator. For code "3", separator '.' gives "MM.dd.yyyy" and '/'
            // gives "MM'/'dd'/'yyyy".
            return result.Replace("_", s_dateSeparator == "/" ? "'/'" : s_dateSeparator);
        }

        private static void Initialize()
        {
            if (s_initialized)
                return;
            // The using block disposes the connection, which in the base class releases its
            // reference.
            using (TordeniaDbConnection conn = TordeniaDbConnectionMgrCommon.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct, null, null))
            {
                // The query text depends on the connection's culture and its DbTool, which the
                // base class picks from the server type.
                string query = SboCommandsCommon.GetUIFormattingParameters(conn.DbCultureInfo, conn.DbTool);
                using (var record = SboRecordsetHelperCommon.RunQuery(s_log, query, conn, null))
                {
                    // Only the first row is read.
                    if (!record.EoF)
                    {
                        s_amountDecimals = record.GetTypedValue<int>("SumDec");
                        s_priceDecimals = record.GetTypedValue<int>("PriceDec");
                        s_rateDecimals = record.GetTypedValue<int>("RateDec");
                        s_quantityDecimals = record.GetTypedValue<int>("QtyDec");
                        s_percentDecimals = record.GetTypedValue<int>("PercentDec");
                        s_unitDecimals = record.GetTypedValue<int>("MeasureDec");
                        s_queryDecimals = record.GetTypedValue<int>("QueryDec");
                        s_decimalsSeparator = record.GetTypedValue<string>("DecSep");
                        s_thousandsSeparator = record.GetTypedValue<string>("ThousSep");
                        s_dateSeparator = record.GetTypedValue<string>("DateSep");
                        s_dateFormat = record.GetTypedValue<string>("DateFormat");
                        s_timeFormat = record.GetTypedValue<string>("TimeFormat");
                        // Any value other than "Y", null included, puts the currency before the
                        // number.
                        s_currencyOnRight = record.GetTypedValue<string>("CurOnRight") == "Y";
                    }
                }
            }
            s_initialized = true;
        }

        /// <summary>
        /// Converts a time input to the SBO time value
        /// </summary>
        /// <param name="hour">Hour (14)</param>
        /// <param name="minute">Minute (04)</param>
        /// <returns>returns int with SBO Time (1404)</returns>
        public static int ConvertTimeToSboTime(int hour, int minute)
        {
            // No range checks: 9 and 5 give 905, and 25 and 75 give 2575.
            return ((hour * 100) + minute);
        }

        /// <summary>
        /// Converts a DateTime value to a string value based on the date format that is set in SBO UI Formatting
        /// </summary>
        public static string DateFormatting(DateTime value)
        {
            string dateFormat = GetDateFormat();
            // No format provider is passed, so month names for the MMM pattern come from the
            // current culture, unlike in DateTimeToString.
            return value.ToString(dateFormat);
        }

        /// <summary>
        /// Converts a DateTime value to a string value based on the time format that is set in SBO UI Formatting
        /// </summary>
        public static string TimeFormatting(DateTime value)
        {
            // Code "1" selects 12-hour time, so 14:04 becomes "02:04 PM"; any other value gives
            // "14:04".
            return s_timeFormat == "1" ? value.ToString("hh:mm tt", CultureInfo.InvariantCulture) : value.ToString("HH:mm", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts a string value to a string value based on the time format that is set in SBO UI Formatting
        /// </summary>
        public static string TraceabilityTimeFormatting(string value)
        {
            try
            {
                // Padding lets short values split into hour and minute: "905" becomes "0905", read
                // as hour 9 and minute 5, and formatted "09:05" or "09:05 AM".
                value = value.PadLeft(4, '0');
                // Every digit except the last two forms the hour. Minutes over 59 roll into the
                // next hour through the TimeSpan, so "1275" shows as 13:15.
                int hour = int.Parse(value.Substring(0, value.Length - 2));
                int minute = int.Parse(value.Substring(value.Length - 2, 2));
                TimeSpan diff = new TimeSpan(hour, minute, 0);
                DateTime resultDateTime = new DateTime();
                resultDateTime = resultDateTime.Add(diff);
                return s_timeFormat == "1" ? resultDateTime.ToString("hh:mm tt", CultureInfo.InvariantCulture) : resultDateTime.ToString("HH:mm", CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                // On any failure, such as non-digit text or null, the value is returned as it is,
                // already zero-padded if padding succeeded.
                s_log.WarnFormat("Failed to format '{0}' parameter in TimeFormatting method.", value);
                return value;
            }
        }

        /// <summary>
        /// Converts a DateTime value to a string value based on the date and time format that is set in SBO UI Formatting
        /// </summary>
        public static string DateTimeFormatting(DateTime value)
        {
            try
            {
                // The date and time parts are joined with one space.
                string date = DateFormatting(value);
                string time = TimeFormatting(value);
                return date + " " + time;
            }
            catch (Exception)
            {
                s_log.WarnFormat("Failed to format '{0}' parameter in DateTimeFormatting method.", value);
                // The fallback uses DateTime.ToString with the current culture.
                return value.ToString();
            }
        }
    }
}
