/*
 * Describes the WeighOrderLine table at index 0 of a DataSet and checks a DataSet against it.
 * ValidateMatchesDataSet passes Columns.ALL to DataSetValidator.CheckExpectedColumns, so all
 * nineteen column definitions are expected. Production order fields, a second order reference and
 * the quantities to weigh share one row layout.
 */
using System.Data;
using Fensanix.Foundation.Data;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets
{
	public static class WeighOrderLineDataSet
	{
		public const string NAME = "WeighOrderLine";
		public const int TABLE_INDEX_IN_DATASET = 0;

		public static void ValidateMatchesDataSet(DataSet dataSet)
		{
			DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, Columns.ALL);
		}

		public static class Columns
		{
			public static readonly ColumnDefinition PROD_ITEM_DESCR = new ColumnDefinition("ProdItemDescr", typeof(string));
			public static readonly ColumnDefinition PROD_ITEM_CODE = new ColumnDefinition("ProdItemCode", typeof(string));
			public static readonly ColumnDefinition LINE_ITEM_DESCR = new ColumnDefinition("LineItemDescr", typeof(string));
			public static readonly ColumnDefinition LINE_ITEM_NAME = new ColumnDefinition("LineItemName", typeof(string));
			public static readonly ColumnDefinition LINE_ITEM_CODE = new ColumnDefinition("LineItemCode", typeof(string));
			/// <summary>
			/// ProdOrderNum, OrderNum, OrderLineNum and InternalKey each have an integer column and
			/// a string companion, and the OrderLineNum companion is named OrderLineAsString,
			/// without Num. ProdOrderLineNum has only the integer form.
			/// </summary>
			public static readonly ColumnDefinition PROD_ORDER_NUM = new ColumnDefinition("ProdOrderNum", ColumnTypes.INT_COLUMN_TYPES);
			public static readonly ColumnDefinition PROD_ORDER_DOC_ENTRY = new ColumnDefinition("ProdOrderDocEntry", ColumnTypes.INT_COLUMN_TYPES);
			public static readonly ColumnDefinition PROD_ORDER_LINE_NUM = new ColumnDefinition("ProdOrderLineNum", ColumnTypes.INT_COLUMN_TYPES);
			public static readonly ColumnDefinition PROD_ORDER_NUM_AS_STRING = new ColumnDefinition("ProdOrderNumAsString", typeof(string));
			public static readonly ColumnDefinition ORDER_NUM = new ColumnDefinition("OrderNum", ColumnTypes.INT_COLUMN_TYPES);
			public static readonly ColumnDefinition ORDER_LINE_AS_STRING = new ColumnDefinition("OrderLineAsString", typeof(string));
			public static readonly ColumnDefinition ORDER_LINE_NUM = new ColumnDefinition("OrderLineNum", ColumnTypes.INT_COLUMN_TYPES);
			public static readonly ColumnDefinition ORDER_NUM_AS_STRING = new ColumnDefinition("OrderNumAsString", typeof(string));
			public static readonly ColumnDefinition INTERNAL_KEY = new ColumnDefinition("InternalKey", ColumnTypes.INT_COLUMN_TYPES);
			public static readonly ColumnDefinition INTERNAL_KEY_AS_STRING = new ColumnDefinition("InternalKeyAsString", typeof(string));
			/// <summary>
			/// QUANTITY_TO_WEIGH and TOTAL_QUANTITY take decimal types, while DECIMALS is an
			/// integer column.
			/// </summary>
			public static readonly ColumnDefinition QUANTITY_TO_WEIGH = new ColumnDefinition("QuantityToWeigh", ColumnTypes.DECIMAL_COLUMN_TYPES);
			public static readonly ColumnDefinition TOTAL_QUANTITY = new ColumnDefinition("TotalQuantity", ColumnTypes.DECIMAL_COLUMN_TYPES);
			public static readonly ColumnDefinition DECIMALS = new ColumnDefinition("Decimals", ColumnTypes.INT_COLUMN_TYPES);
			public static readonly ColumnDefinition UOM = new ColumnDefinition("Uom", typeof(string));
			/// <summary>
			/// ALL holds all nineteen definitions, though not in declaration order: the production
			/// item code comes before its description, and LINE_ITEM_CODE is last. It must stay
			/// below the fields it lists, because static initializers run in textual order and an
			/// earlier position would leave nulls in the array.
			/// </summary>
			public static readonly ColumnDefinition[] ALL = new[] { PROD_ITEM_CODE, PROD_ITEM_DESCR, LINE_ITEM_DESCR, LINE_ITEM_NAME, PROD_ORDER_DOC_ENTRY, PROD_ORDER_NUM, PROD_ORDER_LINE_NUM, PROD_ORDER_NUM_AS_STRING, ORDER_NUM, ORDER_NUM_AS_STRING, ORDER_LINE_NUM, ORDER_LINE_AS_STRING, INTERNAL_KEY, INTERNAL_KEY_AS_STRING, QUANTITY_TO_WEIGH, TOTAL_QUANTITY, DECIMALS, UOM, LINE_ITEM_CODE };
		}
	}
}
