/*
 * Defines twelve picklist statuses, each with a distinct char. Only Picked uses 'P'. The partial
 * states take unrelated letters (PartiallyReady 'A', PartiallyPicked 'I', PartiallyPacked 'T',
 * PartiallyDelivered 'E', PartiallyShipped 'L'), and Packed is 'K', so the letters cannot be
 * guessed from the names.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public static class TordeniaPickListStatusColumnValues
    {
        public static class Closed
        {
            public const char VALUE = 'C';
            public const string DESCR = "Closed";
        }

        /// <summary>
        /// ForcedClosed 'F' is separate from Closed 'C', so a test for closed picklists that checks
        /// only 'C' misses forced ones.
        /// </summary>
        public static class ForcedClosed
        {
            public const char VALUE = 'F';
            public const string DESCR = "Forced Closed";
        }

        /// <summary>
        /// NotReady, PartiallyReady and Ready form one group ('N', 'A', 'R'). Picked, packed and
        /// shipped each also have a partial counterpart.
        /// </summary>
        public static class NotReady
        {
            public const char VALUE = 'N';
            public const string DESCR = "Not Ready";
        }

        public static class Packed
        {
            public const char VALUE = 'K';
            public const string DESCR = "Packed";
        }

        public static class PartiallyDelivered
        {
            public const char VALUE = 'E';
            public const string DESCR = "Partially delivered";
        }

        public static class PartiallyPacked
        {
            public const char VALUE = 'T';
            public const string DESCR = "Partially Packed";
        }

        public static class PartiallyPicked
        {
            public const char VALUE = 'I';
            public const string DESCR = "Partially Picked";
        }

        public static class PartiallyReady
        {
            public const char VALUE = 'A';
            public const string DESCR = "Partially Ready";
        }

        public static class PartiallyShipped
        {
            public const char VALUE = 'L';
            public const string DESCR = "Partially shipped";
        }

        public static class Picked
        {
            public const char VALUE = 'P';
            public const string DESCR = "Picked";
        }

        public static class Ready
        {
            public const char VALUE = 'R';
            public const string DESCR = "Ready";
        }

        public static class Shipped
        {
            public const char VALUE = 'S';
            public const string DESCR = "Shipped";
        }

    }
}
