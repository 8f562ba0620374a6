// Stand-in for BxLibCore.BxCoreUtility of the outside library BxLibCore (no registry serves it):
// the parsing helpers the licence file reader calls.
using System;
using System.Globalization;

namespace BxLibCore
{
    public static class BxCoreUtility
    {
        /// <summary>
        /// Parses an integer written in invariant culture; empty or invalid text gives 0.
        /// </summary>
        public static int IntParse(string value)
        {
            int result;
            return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : 0;
        }

        /// <summary>
        /// Parses a date in the given exact format; throws FormatException for other text.
        /// </summary>
        public static DateTime DateParse(string value, string format)
        {
            return DateTime.ParseExact(value, format, CultureInfo.InvariantCulture);
        }

        public static bool IsEmpty(string value)
        {
            return string.IsNullOrEmpty(value);
        }
    }
}
