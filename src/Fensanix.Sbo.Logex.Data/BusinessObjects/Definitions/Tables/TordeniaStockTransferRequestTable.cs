/*
 * Extends the standard stock transfer request table definition with a Columns set built on
 * TordeniaStockTransferTable.Columns. Header fields declared for stock transfers, such as the
 * driver and license plate fields, therefore also resolve here. It adds three fields that together
 * split a due time into AM/PM, hour and minute, and redeclares the pick list type with a linked
 * table.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
	public class TordeniaStockTransferRequestTable : SboStockTransferRequestTable
	{
		#region Constructors and destructors

		public TordeniaStockTransferRequestTable()
		{
		}
		#endregion

		#region Columns

		public new class Columns : TordeniaStockTransferTable.Columns
		{
			public Columns()
			{
			}

			/// <summary>
			/// The due time is held in three separate fields. A time such as 2:30 in the afternoon
			/// is split into an AM/PM value, an hour of 2 and a minute of 30.
			/// </summary>
			public static class DocDueDateAMPM
			{
				public const string NAME = "U_TORDENIA_DDTA";

				public const string DESCR = "Due date - AM/PM";

				public const SboFieldType TYPE = SboFieldType.Alpha;

				/// <summary>
				/// Entries in this file name their width SIZE rather than LENGTH. Two Alpha
				/// characters fit a value such as AM or PM.
				/// </summary>
				public const int SIZE = 2;

				public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
			}
			public static class DocDueDateHour
			{
				public const string NAME = "U_TORDENIA_DDTH";

				public const string DESCR = "Due date - hour";

				public const SboFieldType TYPE = SboFieldType.Numeric;

				public const int SIZE = 11;

				public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
			}
			public static class DocDueDateMinute
			{
				public const string NAME = "U_TORDENIA_DDTM";

				public const string DESCR = "Due date - minute";

				public const SboFieldType TYPE = SboFieldType.Numeric;

				public const int SIZE = 11;

				public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
			}
			public new static class PickListType
			{
				public const string NAME = "U_TORDENIA_PLTY";

				public const string DESCR = "Tordenia pick list type";

				public const SboFieldType TYPE = SboFieldType.Alpha;

				public const int SIZE = 50;

				public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;

				public const string LINKED_TABLE = "@TORDENIA_PLTY";
			}
		}

		#endregion

	}
}
