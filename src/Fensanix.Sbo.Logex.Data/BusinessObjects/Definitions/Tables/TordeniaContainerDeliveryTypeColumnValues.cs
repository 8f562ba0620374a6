/*
 * Stored codes and captions for the two container delivery speeds. VALUE is the single-letter
 * string kept in the column, and DESCR is its caption.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public static class TordeniaContainerDeliveryTypeColumnValues
    {
        public static class Express
        {
            public const string VALUE = "E";
            public const string DESCR = "Express";
        }
        public static class Normal
        {
            public const string VALUE = "N";
            public const string DESCR = "Normal";
        }
    }
}
