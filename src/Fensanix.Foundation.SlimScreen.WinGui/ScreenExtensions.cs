using System;
using Fensanix.Foundation.Barcode;

namespace Fensanix.Foundation.SlimScreen.WinGui
{
    /// <summary>
    /// Extension methods the screens call on the values they read from their controls and grids.
    /// </summary>
    public static class ScreenExtensions
    {
        /// <summary>
        /// The scanned or typed text without the AIM symbology identifiers a scanner may prefix.
        /// </summary>
        public static string StripAimIds(this string input)
        {
            return BarcodeHelper.StripAimIds(input);
        }

        /// <summary>
        /// Throws the validation exception of Validate.IsNotNull when the value is null.
        /// </summary>
        public static void IsNotNull(this object value, string name)
        {
            Validate.IsNotNull(value, name);
        }

        /// <summary>
        /// True for null, DBNull and an empty string.
        /// </summary>
        public static bool IsNullOrEmpty(this object value)
        {
            return value == null || value == DBNull.Value || (value is string && ((string)value).Length == 0);
        }
    }
}
