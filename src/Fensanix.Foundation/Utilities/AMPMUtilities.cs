/*
 * Defines the time-format choices (24-hour, AM/PM, AM, PM) as an enum and as fixed column values.
 */
namespace Fensanix.Foundation.Utilities
{
    public enum AMPMTypes
    {
        /// <summary>
        /// The set values are distinct powers of two from 1 to 8, and 0 means not set.
        /// </summary>
        NotSet = 0,
        Format_24 = 1,
        AM_PM = 2,
        AM = 4,
        PM = 8,
        // The names other parts of the product use for the same values.
        H24 = Format_24,
        /// <summary>
        /// These aliases share their values, so Enum.ToString on such a value may return either
        /// name.
        /// </summary>
        Hours24 = Format_24,
        Am = AM,
        Pm = PM
    }

    public static class AMPMColumnValues
    {
        public static class Format_24
        {
            public const string VALUE = "24";
            public const string DESCR = "24";
        }
        public static class AM
        {
            public const string VALUE = "AM";
            public const string DESCR = "AM";
        }
        public static class PM
        {
            public const string VALUE = "PM";
            public const string DESCR = "PM";
        }
    }
}
