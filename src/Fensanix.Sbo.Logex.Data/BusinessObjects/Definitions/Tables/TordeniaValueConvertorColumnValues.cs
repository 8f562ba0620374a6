/*
 * Five value convertor codes, each a nested class that pairs a VALUE code with a short DESCR label
 * naming the target kind: date, double, int, string or list. The VALUE codes share the CONV
 * prefix, and the suffix tells them apart.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables; 

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
	/// <summary>
	/// This class is used to store the value convertors.
	/// </summary>
	public static class TordeniaValueConvertorColumnValues
    {
        /// <summary>
        /// The class name says datetime, but the label is only "Date".
        /// </summary>
        public static class SYSTEM_DATETIME_CONVERTOR
        {
            public const string VALUE = "CONVDTTM";
            public const string DESCR = "Date";
        }

        public static class SYSTEM_DOUBLE_CONVERTOR
        {
            public const string VALUE = "CONVDBL";
            public const string DESCR = "Double";
        }

        public static class SYSTEM_INT32_CONVERTOR
        {
            public const string VALUE = "CONVINT";
            public const string DESCR = "Int";
        }

        public static class SYSTEM_STRING_CONVERTOR
        {
            public const string VALUE = "CONVSTR";
            public const string DESCR = "String";
        }

		/// <summary>
		/// The list convertor uses CONVVL and the label "List". Its class name ties it to strings
		/// taken from a valid value list.
		/// </summary>
		public static class SYSTEM_STRING_VALID_VALUE_LIST_CONVERTOR
		{
			public const string VALUE = "CONVVL";
			public const string DESCR = "List";
		}
	}
}
