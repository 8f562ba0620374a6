namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	/// <summary>
	/// Table that contains manufacturers. A manufacturer is used to group the prices of items by their manufacturer.
	/// </summary>
	public class SboManufacturerTable
	{
		/// <summary>
		/// Manufacturer master table. Unlike the document tables, its Columns class has no base
		/// class.
		/// </summary>
		public const string NAME = "OMRC";

		/// <summary>
		/// Constructor.
		/// </summary>
		public SboManufacturerTable()
		{
		}

		/// <summary>
		/// Columns contained by the table.
		/// </summary>
		public class Columns
		{
			/// <summary>
			/// Constructor.
			/// </summary>
			public Columns()
			{
			}

			/// <summary>
			/// Id of the manufacturer.
			/// </summary>
			public static class FirmCode
			{
				/// <summary>
				/// Id of the manufacturer. Other tables refer to a manufacturer by this value.
				/// </summary>
				public const string NAME = "FirmCode";
			}

			/// <summary>
			/// Name of the manufacturer.
			/// </summary>
			public static class FirmName
			{
				public const string NAME = "FirmName";
				/// <summary>
				/// Maximum name length in characters. Callers can check input against it before
				/// writing a manufacturer name.
				/// </summary>
				public const int LENGTH = 30;
			}
		}
	}
}
