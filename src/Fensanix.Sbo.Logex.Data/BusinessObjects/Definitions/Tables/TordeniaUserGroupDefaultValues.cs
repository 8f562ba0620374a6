using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
	/// <summary>
	/// Used to keep the default values of the user group table.
	/// </summary>
	public static class TordeniaUserGroupDefaultValues
    {
		/// <summary>
		/// The Administration default values of the user group table.
		/// </summary>
		public static class Administration
        {
            /// <summary>
            /// The number prefix in these codes makes Administration sort before Shopfloor when
            /// codes are sorted as text.
            /// </summary>
            public const string CODE = "01_ADMIN";
            public const string NAME = "Administration";
        }

		/// <summary>
		/// The Shopfloor default values of the user group table.
		/// </summary>
		public static class Shopfloor
        {
            /// <summary>
            /// Shopfloor carries the prefix 02, so it sorts after Administration.
            /// </summary>
            public const string CODE = "02_SHPFLR";
            public const string NAME = "Shopfloor";
        }
    }
}
