/*
 * Describes the WhsTransferRequest table at index 0 of a DataSet, with two integer and four string
 * columns, and checks a DataSet against all six through DataSetValidator.CheckExpectedColumns.
 */
using System.Data;
using Fensanix.Foundation.Data;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets
{
	public static class WhsTransferRequestDataSet
	{
		public const string NAME = "WhsTransferRequest";
		public const int TABLE_INDEX_IN_DATASET = 0;

		public static void ValidateMatchesDataSet(DataSet dataSet)
		{
			DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, Columns.ALL);
		}

		public static class Columns
		{
			/// <summary>
			/// DocNum and DocEntry both take the integer type group from ColumnTypes rather than a
			/// single Type.
			/// </summary>
			public static readonly ColumnDefinition DOC_NUM = new ColumnDefinition("DocNum", ColumnTypes.INT_COLUMN_TYPES);
			public static readonly ColumnDefinition DOC_ENTRY = new ColumnDefinition("DocEntry", ColumnTypes.INT_COLUMN_TYPES);
			public static readonly ColumnDefinition FROM_WHS_CODE = new ColumnDefinition("FromWhsCode", typeof(string));
			public static readonly ColumnDefinition FROM_WHS_NAME = new ColumnDefinition("FromWhsName", typeof(string));
			public static readonly ColumnDefinition CARD_CODE = new ColumnDefinition("CardCode", typeof(string));
			public static readonly ColumnDefinition CARD_NAME = new ColumnDefinition("CardName", typeof(string));
			/// <summary>
			/// ALL lists every definition in declaration order, and it must remain below them
			/// because static fields initialize top to bottom.
			/// </summary>
			public static readonly ColumnDefinition[] ALL = new[] { DOC_NUM, DOC_ENTRY, FROM_WHS_CODE, FROM_WHS_NAME, CARD_CODE, CARD_NAME };
		}
	}
}
