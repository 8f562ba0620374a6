namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	/// <summary>
	/// Length measure definition.
	/// </summary>
	public class SboLengthMeasureTable
	{
		/// <summary>
		/// Length unit table. Columns is static here, so it cannot be instantiated, unlike most
		/// Columns classes in this set.
		/// </summary>
		public const string NAME = "OLGT";

		/// <summary>
		/// Constructor.
		/// </summary>
		public SboLengthMeasureTable()
		{
		}

		/// <summary>
		/// Columns contained by the table.
		/// </summary>
		public static class Columns
		{
			/// <summary>
			/// SizeInMM
			/// </summary>
			public static class SizeInMM
			{
				/// <summary>
				/// Size of the unit in millimetres, as the column name states.
				/// </summary>
				public const string NAME = "SizeInMM";
			}

			/// <summary>
			/// UnitCode
			/// </summary>
			public static class UnitCode
			{
				/// <summary>
				/// Code of the length unit. Rows are identified by this value.
				/// </summary>
				public const string NAME = "UnitCode";
			}

			/// <summary>
			/// UnitDisply
			/// </summary>
			public static class UnitDisply
			{
				public const string NAME = "UnitDisply";
			}
			
			/// <summary>
			/// VolDisply
			/// </summary>
			public static class VolDisply
			{
				public const string NAME = "VolDisply";
			}
		}
	}
}
