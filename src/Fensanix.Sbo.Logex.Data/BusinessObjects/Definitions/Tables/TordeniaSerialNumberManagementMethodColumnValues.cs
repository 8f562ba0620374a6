/*
 * Two serial number management methods, None as "N" and Pool as "P", each a nested class that
 * pairs a string VALUE code with a DESCR label. The codes are one-letter strings, not chars.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
	public static class TordeniaSerialNumberManagementMethodColumnValues
    {
        public static class None
        {
            public const string VALUE = "N";
			public const string DESCR = "None";
		}

        public static class Pool
        {
            public const string VALUE = "P";
			public const string DESCR = "Pool";
		}
    }
}
