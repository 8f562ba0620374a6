/*
 * Bin directions for the ASRS. VALUE and DESCR are the same upper-case words, "INPUT" and
 * "OUTPUT".
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public static class TordeniaOseASRSBinDirectionColumnValues
    {
        public static class INPUT
        {
            public const string VALUE = "INPUT";
            public const string DESCR = "INPUT";
        }
        public static class OUTPUT
        {
            public const string VALUE = "OUTPUT";
            public const string DESCR = "OUTPUT";
        }
    }
}
