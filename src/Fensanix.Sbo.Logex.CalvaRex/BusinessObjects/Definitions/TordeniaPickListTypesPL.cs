namespace Fensanix.Sbo.Logex.CalvaRex.BusinessObjects.Definitions
{
    /// <summary>
    /// Pick list types are stored by VALUE, and DESCR is display text only.
    /// </summary>
    public static class TordeniaPickListTypesPL
    {
        public static class ENVELOPE
        {
            public const string VALUE = "ENVELOPE";
            public const string DESCR = "Envelope";
        }

        public static class RACK
        {
            public const string VALUE = "RACK";
            public const string DESCR = "Rack";
        }

        /// <summary>
        /// KARDEX has no matching location type in TordeniaLocationTypesPL, so pick list types and
        /// location types are not one-to-one.
        /// </summary>
        public static class KARDEX
        {
            public const string VALUE = "KARDEX";
            public const string DESCR = "Kardex";
        }

        public static class DYNAMIC
        {
            public const string VALUE = "DYNAMIC";
            public const string DESCR = "Dynamic";
        }
    }
}
