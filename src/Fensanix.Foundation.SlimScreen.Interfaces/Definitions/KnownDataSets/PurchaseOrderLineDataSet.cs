/*
 * Declares the column layout of the PurchaseOrderLine table held at index 0 of a DataSet, and
 * checks incoming data against it through DataSetValidator.CheckExpectedColumns. Integer and
 * decimal columns are given type groups from ColumnTypes, and text columns are given
 * typeof(string).
 */
using System.Data;
using Fensanix.Foundation.Data;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets
{
	public static class PurchaseOrderLineDataSet
	{
		public const string NAME = "PurchaseOrderLine";
		public const int TABLE_INDEX_IN_DATASET = 0;

		public static void ValidateMatchesDataSet(DataSet dataSet)
		{
			DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, Columns.ALL);
		}

		public static class Columns
		{
			public static readonly ColumnDefinition DOCENTRY = new ColumnDefinition("DocEntry", ColumnTypes.INT_COLUMN_TYPES);
			public static readonly ColumnDefinition DOCNUM = new ColumnDefinition("DocNum", ColumnTypes.INT_COLUMN_TYPES);

			public static readonly ColumnDefinition INTERNAL_KEY = new ColumnDefinition("InternalKey", ColumnTypes.INT_COLUMN_TYPES);
			public static readonly ColumnDefinition PRICE = new ColumnDefinition("Price", ColumnTypes.DECIMAL_COLUMN_TYPES);
			public static readonly ColumnDefinition ITEMCODE = new ColumnDefinition("ItemCode", typeof(string));
			public static readonly ColumnDefinition ITEMDESCRIPTION = new ColumnDefinition("ItemDescription", typeof(string));
			public static readonly ColumnDefinition UOM = new ColumnDefinition("Uom", typeof(string));
			public static readonly ColumnDefinition QUANTITY = new ColumnDefinition("Quantity", ColumnTypes.DECIMAL_COLUMN_TYPES);
			public static readonly ColumnDefinition QUANTITYPERUOM = new ColumnDefinition("QuantityPerUom", ColumnTypes.DECIMAL_COLUMN_TYPES);
			public static readonly ColumnDefinition CURRENCY = new ColumnDefinition("Currency", typeof(string));
			public static readonly ColumnDefinition CARDCODE = new ColumnDefinition("CardCode", typeof(string));
			public static readonly ColumnDefinition CARDNAME = new ColumnDefinition("CardName", typeof(string));

			/// <summary>
			/// ALL names seven of the twelve definitions, so DOCENTRY, DOCNUM, QUANTITYPERUOM,
			/// CARDCODE and CARDNAME are not passed on by ValidateMatchesDataSet, and its order
			/// differs from declaration order. It must stay below the fields it lists, since static
			/// initializers run top to bottom.
			/// </summary>
			public static readonly ColumnDefinition[] ALL = new[] { INTERNAL_KEY, PRICE, ITEMCODE, ITEMDESCRIPTION, QUANTITY, CURRENCY, UOM };
		}
	}
}
