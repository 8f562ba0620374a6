/*
 * Three serial number states, Free as "F", Reserved as "R" and Used as "U", each a nested class
 * that pairs a string VALUE with a DESCR label. In all three the code is the first letter of the
 * label.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
	public static class TordeniaSerialNumberStatusColumnValues
    {
        public static class Free
        {
            public const string VALUE = "F";
			public const string DESCR = "Free";
		}

        public static class Reserved
        {
            public const string VALUE = "R";
			public const string DESCR = "Reserved";
		}

        public static class Used
        {
            public const string VALUE = "U";
			public const string DESCR = "Used";
		}
    }
}
