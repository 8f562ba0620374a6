/*
 * Extends the Tordenia sales order table definition with three user-defined columns. Each column
 * is a static class of constants giving its name, description, field type and, where declared,
 * size and defaults.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.CalvaRex.BusinessObjects.Definitions.Tables
{
	public class TordeniaSalesOrderTablePL : TordeniaSalesOrderTable
	{
		/// <summary>
		/// Declared new so that TordeniaSalesOrderTablePL.Columns names these extra columns while
		/// still inheriting the base table's column classes.
		/// </summary>
		public new class Columns : TordeniaSalesOrderTable.Columns
		{
			public static class ExtraPickMessage
			{
				public const string NAME = "U_TORDENIA_PL_EPME";
				public const string DESCR = "Extra pick message";
				/// <summary>
				/// Unlike the other two columns, this memo column declares no size, subtype or
				/// default.
				/// </summary>
				public const SboFieldType TYPE = SboFieldType.Memo;
			}

			public static class OrderType
			{
				public const string NAME = "U_TORDENIA_PL_ORTY";
				public const string DESCR = "The Order Type";
				public const SboFieldType TYPE = SboFieldType.Alpha;
				/// <summary>
				/// Fifteen characters fit the longest order-type string, "Empty Cartridge" (5 + 1 +
				/// 9).
				/// </summary>
				public const int SIZE = 15;
				public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
				public const bool ISNULL = true;
				public const string DEFAULT_VALUE = null;
			}

			public static class PrintItemLabels
			{
				public const string NAME = "U_TORDENIA_PL_PITL";
				public const string DESCR = "Print item labels?";
				public const SboFieldType TYPE = SboFieldType.Alpha;
				public const int SIZE = 1;
				public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
				public const string DEFAULT_VALUE = "N";
			}
		}
	}
}
