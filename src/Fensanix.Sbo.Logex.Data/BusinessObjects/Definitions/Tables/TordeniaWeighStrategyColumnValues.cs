/*
 * Two weigh strategies, ByItem stored as "I" and ByOrder stored as "O". Each is a nested class
 * that pairs the string VALUE with a DESCR repeating the class name.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
	public static class TordeniaWeighStrategyColumnValues
    {
        public static class ByItem
        {
            public const string VALUE = "I";
			public const string DESCR = "ByItem";
		}

        public static class ByOrder
        {
            public const string VALUE = "O";
			public const string DESCR = "ByOrder";
		}
    }
}
