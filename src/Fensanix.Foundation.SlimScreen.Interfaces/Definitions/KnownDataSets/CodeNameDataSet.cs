/*
 * Defines a two-column string table of codes and names at index 0 of a DataSet, and checks a
 * DataSet against it through DataSetValidator.
 */
using System.Data;
using Fensanix.Foundation.Data;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets
{
	public static class CodeNameDataSet
	{
		public const string NAME = "CodeNameList";
		public const int TABLE_INDEX_IN_DATASET = 0;

		public static void ValidateMatchesDataSet(DataSet dataSet)
		{
			DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, Columns.ALL);
		}

		public static class Columns
		{
			public static readonly ColumnDefinition CODE = new ColumnDefinition("Code", typeof(string));
			/// <summary>
			/// Inside Columns this NAME hides the outer constant, which must then be reached as
			/// CodeNameDataSet.NAME.
			/// </summary>
			public static readonly ColumnDefinition NAME = new ColumnDefinition("Name", typeof(string));
			public static readonly ColumnDefinition[] ALL = new[] { CODE, NAME };
		}
	}
}
