/*
 * Names the exchange rate table and its Currency, DataSource, Rate and RateDate columns. Currency
 * and Rate have the same SQL names as columns in the document line columns.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	public class SboExchangeRateTable
	{
		public const string NAME = "ORTT";

		public class Columns
		{
			public static class Currency
			{
				public const string NAME = "Currency";
			}

			public static class DataSource
			{
				public const string NAME = "DataSource";
			}

			public static class Rate
			{
				public const string NAME = "Rate";
			}

			public static class RateDate
			{
				public const string NAME = "RateDate";
			}
		}
	}
}
