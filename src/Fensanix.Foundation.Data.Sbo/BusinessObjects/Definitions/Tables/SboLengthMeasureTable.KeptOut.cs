/*
 * Names the length measure table and four of its columns. Columns is static, so unlike most
 * definitions here it cannot be a base class. UnitDisply and VolDisply are written exactly as
 * their NAME strings read.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    public class SboLengthMeasureTable
	{
		public const string NAME = "OLGT";

		public static class Columns
		{
			public static class SizeInMM
			{
				public const string NAME = "SizeInMM";
			}

			public static class UnitCode
			{
				public const string NAME = "UnitCode";
			}

			public static class UnitDisply
			{
				public const string NAME = "UnitDisply";
			}

			public static class VolDisply
			{
				public const string NAME = "VolDisply";
			}
		}
	}
}
