using System;
using System.Globalization;

namespace Fensanix.Foundation.Utilities
{
    /// <summary>
    /// Date and time helpers shared by the product: the date format and time template of the
    /// company, date entry in the order of the culture, two-digit years and ISO weeks.
    /// </summary>
    public static class DateTimeHelper
    {
        /// <summary>
        /// Positions of the date parts as <see cref="ExplodeDate"/> gives them when the year is
        /// not first (day, month, year).
        /// </summary>
        public const int DayPositionInDate = 0;
        public const int MonthPositionInDate = 1;
        public const int YearPositionInDate = 2;

        private static string s_dateTimeFormat;

        /// <summary>
        /// The culture whose date order is used for date entry; the current UI culture when null.
        /// </summary>
        public static CultureInfo CultureToUse { get; set; }

        /// <summary>
        /// The format in which dates are shown (the company's); the short date pattern of the
        /// current culture until it is set.
        /// </summary>
        public static string DateTimeFormat
        {
            get { return s_dateTimeFormat ?? CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern; }
            set { s_dateTimeFormat = value; }
        }

        /// <summary>
        /// The time template of the company (24 hours or AM/PM).
        /// </summary>
        public static AMPMTypes TimeType { get; set; }

        /// <summary>
        /// True when the short date pattern of <see cref="CultureToUse"/> starts with the year.
        /// </summary>
        public static bool IsYearFirstInCurrentUICulture
        {
            get { return GetDatePattern().TrimStart().StartsWith("y", StringComparison.OrdinalIgnoreCase); }
        }

        /// <summary>
        /// The parts of the date (four-digit year, two-digit month and day) in the order the
        /// culture writes them: year, month, day when the year is first, else day, month, year.
        /// </summary>
        public static void ExplodeDate(DateTime date, out string first, out string second, out string third)
        {
            string year = date.Year.ToString("0000", CultureInfo.InvariantCulture);
            string month = date.Month.ToString("00", CultureInfo.InvariantCulture);
            string day = date.Day.ToString("00", CultureInfo.InvariantCulture);
            if (IsYearFirstInCurrentUICulture)
            {
                first = year;
                third = day;
            }
            else
            {
                first = day;
                third = year;
            }
            second = month;
        }

        /// <summary>
        /// The date of the parts given in the order of <see cref="ExplodeDate"/>; null when a part
        /// is empty. A two-digit year is read by the rule of
        /// <see cref="GetCultureInfoForTwoDigitYear"/>. Parts that form no date throw.
        /// </summary>
        public static DateTime? JoinDateParts(string first, string second, string third)
        {
            if (string.IsNullOrEmpty(first) || string.IsNullOrEmpty(second) || string.IsNullOrEmpty(third))
            {
                return null;
            }
            string year = IsYearFirstInCurrentUICulture ? first : third;
            string day = IsYearFirstInCurrentUICulture ? third : first;

            int yearValue = int.Parse(year, CultureInfo.InvariantCulture);
            if (year.Length <= 2)
            {
                yearValue = GetCultureInfoForTwoDigitYear(CultureInfo.InvariantCulture).Calendar.ToFourDigitYear(yearValue);
            }
            return new DateTime(yearValue, int.Parse(second, CultureInfo.InvariantCulture), int.Parse(day, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// A copy of the culture whose calendar reads a two-digit year ("yy") as the year from 49
        /// years before to 50 years after the current year (the GS1 rule).
        /// </summary>
        public static CultureInfo GetCultureInfoForTwoDigitYear(CultureInfo culture)
        {
            Validate.IsNotNull(culture, "culture");

            CultureInfo result = (CultureInfo)culture.Clone();
            result.DateTimeFormat.Calendar.TwoDigitYearMax = DateTime.Today.Year + 50;
            return result;
        }

        /// <summary>
        /// The day of the date at the given time; ampm is "AM" or "PM" for a 12-hour time
        /// (12 AM is midnight, 12 PM noon), anything else means a 24-hour time.
        /// </summary>
        public static DateTime AddTimeToDate(DateTime date, int hours, int minutes, int seconds, string ampm)
        {
            if (string.Equals(ampm, AMPMColumnValues.PM.VALUE, StringComparison.OrdinalIgnoreCase) && hours < 12)
            {
                hours += 12;
            }
            else if (string.Equals(ampm, AMPMColumnValues.AM.VALUE, StringComparison.OrdinalIgnoreCase) && hours == 12)
            {
                hours = 0;
            }
            return date.Date.Add(new TimeSpan(hours, minutes, seconds));
        }

        /// <summary>
        /// The day of the week before the given one (Sunday before Monday).
        /// </summary>
        public static DayOfWeek GetPreviousDayOfWeek(DayOfWeek dayOfWeek)
        {
            return (DayOfWeek)(((int)dayOfWeek + 6) % 7);
        }

        /// <summary>
        /// The ISO 8601 week number of the date for weeks starting on firstDayOfWeek: week 1 is the
        /// week holding the first four-day stretch of the year, and the last days of December can
        /// fall in week 1 of the next year.
        /// </summary>
        public static int GetISOWeekOfYear(DateTime date, DayOfWeek firstDayOfWeek)
        {
            // The week is that of its fourth day (Thursday for weeks starting on Monday).
            int daysIntoWeek = ((int)date.DayOfWeek - (int)firstDayOfWeek + 7) % 7;
            DateTime fourthDay = date.AddDays(3 - daysIntoWeek);
            return (fourthDay.DayOfYear - 1) / 7 + 1;
        }

        private static string GetDatePattern()
        {
            return (CultureToUse ?? CultureInfo.CurrentUICulture).DateTimeFormat.ShortDatePattern;
        }
    }
}
