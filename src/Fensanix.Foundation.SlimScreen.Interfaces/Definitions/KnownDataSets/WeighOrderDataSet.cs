/*
 * Describes the five-column WeighOrder table at index 0 of a DataSet, which is checked against
 * Columns.ALL through DataSetValidator.CheckExpectedColumns.
 */
using System.Data;
using Fensanix.Foundation.Data;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets
{
	public static class WeighOrderDataSet
	{
		public const string NAME = "WeighOrder";
		public const int TABLE_INDEX_IN_DATASET = 0;

		public static void ValidateMatchesDataSet(DataSet dataSet)
		{
			DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, Columns.ALL);
		}

		public static class Columns
		{
			public static readonly ColumnDefinition ITEM_DESCR = new ColumnDefinition("ItemDescr", typeof(string));
			public static readonly ColumnDefinition PROD_ORDER_NUM = new ColumnDefinition("ProdOrderNum", ColumnTypes.INT_COLUMN_TYPES);
			public static readonly ColumnDefinition INTERNAL_KEY = new ColumnDefinition("InternalKey", ColumnTypes.INT_COLUMN_TYPES);
			/// <summary>
			/// InternalKey and ProdOrderNum each appear twice, once as an integer column and once
			/// as a string column with an AsString suffix, and ALL expects both forms.
			/// </summary>
			public static readonly ColumnDefinition INTERNAL_KEY_AS_STRING = new ColumnDefinition("InternalKeyAsString", typeof(string));
			public static readonly ColumnDefinition PROD_ORDER_NUM_AS_STRING = new ColumnDefinition("ProdOrderNumAsString", typeof(string));
			/// <summary>
			/// ALL lists every definition above in declaration order, and static initializers
			/// require it to stay below them.
			/// </summary>
			public static readonly ColumnDefinition[] ALL = new[] { ITEM_DESCR, PROD_ORDER_NUM, INTERNAL_KEY, INTERNAL_KEY_AS_STRING, PROD_ORDER_NUM_AS_STRING };
		}
	}
}
