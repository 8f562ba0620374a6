/*
 * Describes the expected columns of the BeasLockedItem table, the first table (index 0) of a
 * DataSet, and lets callers check a DataSet against them. ValidateMatchesDataSet passes that index
 * and the full Columns.ALL list to DataSetValidator.CheckExpectedColumns, and the nested Columns
 * class holds one ColumnDefinition per column.
 */
using System.Data;
using Fensanix.Foundation.Data;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets
{
	public static class BeasLockedItemDataSet
	{
		public const string NAME = "BeasLockedItem";
		public const int TABLE_INDEX_IN_DATASET = 0;

		public static void ValidateMatchesDataSet(DataSet dataSet)
		{
			DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, Columns.ALL);
		}

		public static class Columns
		{
			/// <summary>
			/// Integer columns pass ColumnTypes.INT_COLUMN_TYPES instead of a single Type, so they
			/// are defined against a group of types rather than one.
			/// </summary>
			public static readonly ColumnDefinition LOCKING_KEY = new ColumnDefinition("LockingKey", ColumnTypes.INT_COLUMN_TYPES);
			public static readonly ColumnDefinition BASE_TYPE = new ColumnDefinition("BaseType", typeof(string));
			public static readonly ColumnDefinition BASE_ENTRY = new ColumnDefinition("BaseEntry", ColumnTypes.INT_COLUMN_TYPES);
			public static readonly ColumnDefinition BASE_LINE = new ColumnDefinition("BaseLine", ColumnTypes.INT_COLUMN_TYPES);
            public static readonly ColumnDefinition RESERVED_QUANTITY = new ColumnDefinition("ReservedQty", ColumnTypes.DECIMAL_COLUMN_TYPES);
			public static readonly ColumnDefinition UOM = new ColumnDefinition("Uom", typeof(string));
			public static readonly ColumnDefinition CUSTOMER_CODE = new ColumnDefinition("CardCode", typeof(string));
            public static readonly ColumnDefinition CUSTOMER_NAME = new ColumnDefinition("CardName", typeof(string));
            public static readonly ColumnDefinition BATCH_NUMBER = new ColumnDefinition("BatchNumber", typeof(string));
			public static readonly ColumnDefinition DIST_NUMBER = new ColumnDefinition("DistNumber", typeof(string));

			/// <summary>
			/// Static initializers run in textual order, so ALL must stay below the fields it lists
			/// or it would hold nulls.
			/// </summary>
			public static readonly ColumnDefinition[] ALL =
				new[] {
					LOCKING_KEY,
					BASE_TYPE,
					BASE_ENTRY,
					BASE_LINE,
					RESERVED_QUANTITY,
					UOM,
					CUSTOMER_CODE,
                    CUSTOMER_NAME,
                    BATCH_NUMBER,
					DIST_NUMBER,
				};
		}
	}
}
