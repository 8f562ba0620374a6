/*
 * Names the currency table and its CurrCode and CurrName columns as compile-time string constants.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	public class SboCurrencyTable
	{
		public const string NAME = "OCRN";

		public class Columns
		{
			public static class CurrCode
			{
				public const string NAME = "CurrCode";
			}

			public static class CurrName
			{
				public const string NAME = "CurrName";
			}
		}
	}
}
