/*
 * Page orientation codes, stored as one-letter strings: "L" for landscape and "P" for portrait,
 * each with a matching caption.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public static class TordeniaOrientationColumnValues
    {
        public static class Landscape
        {
            public const string VALUE = "L";
            public const string DESCR = "Landscape";
        }
        public static class Portrait
        {
            public const string VALUE = "P";
            public const string DESCR = "Portrait";
        }
    }
}
