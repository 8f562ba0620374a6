/*
 * Five link status codes, each a nested class that pairs a single-character VALUE with a DESCR
 * label. Unlike the sibling value sets, VALUE here is a char and not a string, so comparisons
 * against it need a char. Packed is stored as 'K' because 'P' already belongs to Picked, so codes
 * here can't be derived from the first letter of the label.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
	public static class TordeniaSerialNumberLinkStatusColumnValues
    {
        public static class Closed
        {
            public const char VALUE = 'C';
			public const string DESCR = "Closed";
		}

        public static class NotProcessed
        {
            public const char VALUE = 'N';
			public const string DESCR = "Not processed";
		}

        public static class Packed
        {
            public const char VALUE = 'K';
			public const string DESCR = "Packed";
		}

        public static class Picked
        {
            public const char VALUE = 'P';
			public const string DESCR = "Picked";
		}

        public static class System
        {
            public const char VALUE = 'S';
			public const string DESCR = "System";
		}
	}
}
