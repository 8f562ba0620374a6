using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
	/// <summary>
	/// Used to keep the valid values of the TordeniaUserGroupAuthorizationColumn.
	/// </summary>
	public static class TordeniaUserGroupAuthorizationColumnValues
    {
		/// <summary>
		/// The Disabled valid values of the TordeniaUserGroupAuthorizationColumn.
		/// </summary>
		public static class Disabled
        {
            /// <summary>
            /// Single letter codes; the authorization defaults in TordeniaUserAuthorizationColumnValues
            /// refer to these through VALUE.
            /// </summary>
            public const string VALUE = "D";
			public const string DESCR = "Disabled";
        }

		/// <summary>
		/// The Enabled valid values of the TordeniaUserGroupAuthorizationColumn.
		/// </summary>
		public static class Enabled
        {
            public const string VALUE = "E";
			public const string DESCR = "Enabled";
        }

		/// <summary>
		/// The Hidden valid values of the TordeniaUserGroupAuthorizationColumn.
		/// </summary>
		public static class Hidden
        {
            /// <summary>
            /// Hidden is a third state beside enabled and disabled, and none of the defaults shown
            /// use it.
            /// </summary>
            public const string VALUE = "H";
			public const string DESCR = "Hidden";
        }
    }
}
