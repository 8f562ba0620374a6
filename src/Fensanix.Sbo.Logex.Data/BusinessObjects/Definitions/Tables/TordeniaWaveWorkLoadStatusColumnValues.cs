using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
	/// <summary>
	/// Wave workload Status column values.
	/// </summary>
	public static class TordeniaWaveWorkLoadStatusColumnValues
    {
		/// <summary>
		/// Wave workload Status column values.
		/// Inprogress status.
		/// </summary>
        public static class InProgress
        {
            public const string VALUE = "I";
			public const string DESCR = "In Progress";
        }

		/// <summary>
		/// Wave workload Status column values.
		/// Not started status.
		/// </summary>
        public static class NotStarted
        {
            public const string VALUE = "N";
			public const string DESCR = "Not Started";
        }

		/// <summary>
		/// Wave workload Status column values.
		/// Shipped status.
		/// </summary>
        public static class Shipped
        {
            public const string VALUE = "S";
			public const string DESCR = "Shipped";
        }
    }
}
