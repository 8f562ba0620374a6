/*
 * Holds the two production line type values, Beas and WMS, each with a stored VALUE and an
 * identical DESCR.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public static class TordeniaOseProductionLineTypeColumnValues
    {
        public static class Beas
        {
            public const string VALUE = "Beas";
            public const string DESCR = "Beas";
        }

        public static class WMS
        {
            public const string VALUE = "WMS";
            public const string DESCR = "WMS";
        }
    }
}
