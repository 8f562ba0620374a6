/*
 * Four char route statuses: 'N' not released, 'R' released, 'P' POD pending, 'C' closed. The same
 * letter 'P' means Picked in the picklist statuses, so a value only makes sense together with its
 * column.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public static class TordeniaRouteStatusColumnValues
    {
        public static class Closed
        {
            public const char VALUE = 'C';
            public const string DESCR = "Closed";
        }

        public static class NotReleased
        {
            public const char VALUE = 'N';
            public const string DESCR = "Not released";
        }

        public static class PODPending
        {
            public const char VALUE = 'P';
            public const string DESCR = "POD Pending";
        }

        public static class Released
        {
            public const char VALUE = 'R';
            public const string DESCR = "Released";
        }
    }
}
