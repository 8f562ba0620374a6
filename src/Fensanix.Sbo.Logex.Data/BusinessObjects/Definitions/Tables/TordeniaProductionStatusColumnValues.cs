/*
 * Four one-letter production statuses: "P" planned, "S" started, "H" on hold, "C" closed. They are
 * strings, unlike the char statuses of picklists and routes, so they compare directly with string
 * column values.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public static class TordeniaProductionStatusColumnValues
    {
        public static class Closed
        {
            public const string VALUE = "C";
            public const string DESCR = "Closed";
        }

        public static class OnHold
        {
            public const string VALUE = "H";
            public const string DESCR = "On hold";
        }

        public static class Planned
        {
            public const string VALUE = "P";
            public const string DESCR = "Planned";
        }

        public static class Started
        {
            public const string VALUE = "S";
            public const string DESCR = "Started";
        }

    }
}
