namespace Fensanix.Sbo.Logex.CalvaRex.BusinessObjects.Definitions
{
    /// <summary>
    /// Each nested class pairs a stored VALUE with a display DESCR, so stored data depends on VALUE
    /// and renaming it breaks existing records.
    /// </summary>
    public static class TordeniaLocationTypesPL
    {
        /// <summary>
        /// DYNAMIC shares its VALUE text with TordeniaPickListTypesPL.DYNAMIC, but the two are
        /// separate constants and may change independently.
        /// </summary>
        public static class DYNAMIC
        {
            public const string VALUE = "DYNAMIC";
            public const string DESCR = "Dynamic pick location";
        }

        public static class RACK_BULK
        {
            public const string VALUE = "RACK_BULK";
            public const string DESCR = "Rack - Bulk";
        }

        public static class RACK_PICK
        {
            public const string VALUE = "RACK_PICK";
            public const string DESCR = "Rack - Pick";
        }
    }
}
