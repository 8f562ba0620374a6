/*
 * Describes the stock item table at index 0 of a DataSet and checks a DataSet against it. The
 * parameterless ValidateMatchesDataSet uses the full Columns.ALL list. The overload takes any
 * column array, such as Columns.CYCLE_COUNT, so a caller can check a narrower layout. Both hand
 * the table index and the list to DataSetValidator.CheckExpectedColumns.
 */
using System.Data;
using Fensanix.Foundation.Data;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets
{
	public static class StockItemDataSet
	{
		public const string NAME = "AlternateItem";
		public const int TABLE_INDEX_IN_DATASET = 0;

		public static void ValidateMatchesDataSet(DataSet dataSet)
		{
			DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, Columns.ALL);
		}

		/// <summary>
		/// Lets the caller choose the column set, while the table index stays
		/// TABLE_INDEX_IN_DATASET; the array is handed on to the validator unchanged.
		/// </summary>
		public static void ValidateMatchesDataSet(DataSet dataSet, ColumnDefinition[] expectedColumns)
		{
			DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, expectedColumns);
		}

		public static class Columns
		{
			public static readonly ColumnDefinition INTERNAL_KEY = new ColumnDefinition("InternalKey", ColumnTypes.INT_COLUMN_TYPES);
			public static readonly ColumnDefinition STORAGE_LOCATION = new ColumnDefinition("SourceStorageLocation", typeof(string));
			public static readonly ColumnDefinition ITEMCODE = new ColumnDefinition("ItemCode", typeof(string));
			public static readonly ColumnDefinition ITEM_DESCRIPTION = new ColumnDefinition("ItemDescription", typeof(string));
			public static readonly ColumnDefinition ITEM_BARCODE = new ColumnDefinition("ItemBarcode", typeof(string));
			public static readonly ColumnDefinition UOM = new ColumnDefinition("Uom", typeof(string));
			public static readonly ColumnDefinition UOM2 = new ColumnDefinition("Uom2", typeof(string));
			public static readonly ColumnDefinition QUANTITY = new ColumnDefinition("Quantity", ColumnTypes.DECIMAL_COLUMN_TYPES);
			public static readonly ColumnDefinition QUANTITY_UOM2 = new ColumnDefinition("QuantityUom2", ColumnTypes.DECIMAL_COLUMN_TYPES);
			public static readonly ColumnDefinition BATCHNUMBER = new ColumnDefinition("BatchNumber", typeof(string));
			public static readonly ColumnDefinition BATCHNUMBER2 = new ColumnDefinition("BatchNumber2", typeof(string));
			/// <summary>
			/// BESTBEFOREDATE is the only column typed as System.DateTime; the others use string or
			/// a ColumnTypes group.
			/// </summary>
			public static readonly ColumnDefinition BESTBEFOREDATE = new ColumnDefinition("BestBeforeDate", typeof(System.DateTime));
			public static readonly ColumnDefinition QUALITYSTATUSCODE = new ColumnDefinition("QualityStatusCode", typeof(string));
			public static readonly ColumnDefinition QUALITYSTATUS_DESCRIPTION = new ColumnDefinition("QualityStatusDescription", typeof(string));
			public static readonly ColumnDefinition SSCC = new ColumnDefinition("SSCC", typeof(string));
			public static readonly ColumnDefinition MASTER_SSCC = new ColumnDefinition("MasterSSCC", typeof(string));

			/// <summary>
			/// ALL holds all sixteen definitions in an order that differs from declaration order,
			/// and it must stay below them because static initializers run in textual order.
			/// </summary>
			public static readonly ColumnDefinition[] ALL =
				new[] { INTERNAL_KEY, STORAGE_LOCATION, ITEMCODE, ITEM_DESCRIPTION, ITEM_BARCODE, QUANTITY, BATCHNUMBER, BESTBEFOREDATE, UOM, SSCC, UOM2, QUANTITY_UOM2, BATCHNUMBER2, MASTER_SSCC, QUALITYSTATUSCODE, QUALITYSTATUS_DESCRIPTION };

			/// <summary>
			/// CYCLE_COUNT is ALL without the two quality status columns: its fourteen entries
			/// match the first fourteen of ALL, in the same order.
			/// </summary>
			public static readonly ColumnDefinition[] CYCLE_COUNT = new[] { INTERNAL_KEY, STORAGE_LOCATION, ITEMCODE, ITEM_DESCRIPTION, ITEM_BARCODE, QUANTITY, BATCHNUMBER, BESTBEFOREDATE, UOM, SSCC, UOM2, QUANTITY_UOM2, BATCHNUMBER2, MASTER_SSCC };
		}
	}
}
