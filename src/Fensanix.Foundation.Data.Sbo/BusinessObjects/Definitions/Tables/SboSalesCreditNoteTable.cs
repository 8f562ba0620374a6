namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	/// <summary>
	/// Header table of Sales Credit Notes.
	/// </summary>
	public class SboSalesCreditNoteTable
	{
		/// <summary>
		/// Header table. Its lines are in RIN1 and its tax extension in RIN12.
		/// </summary>
		public const string NAME = "ORIN";

		/// <summary>
		/// Constructor.
		/// </summary>
		public SboSalesCreditNoteTable()
		{
		}

		/// <summary>
		/// Columns contained by the table.
		/// </summary>
		public class Columns : SboDocumentColumns
		{
			/// <summary>
			/// Constructor.
			/// </summary>
			public Columns() : base()
			{
			}

			/// <summary>
			///	Inventory status of the body rows.
			/// </summary>
			public static class InventoryStatus
			{
				/// <summary>
				/// Header column name. Queries use the string InvntSttus, not the class name
				/// InventoryStatus.
				/// </summary>
				public const string NAME = "InvntSttus";
			}

			/// <summary>
			/// Id of the Payment terms.
			/// </summary>
			public static class PaymentTermsGroupNum
			{
				/// <summary>
				/// The key that matches GroupNum in OCTG, the payment terms table.
				/// </summary>
				public const string NAME = "GroupNum";
			}

			/// <summary>
			///	Remarks of picking-packing process. Used in the G9.70_1407 feature.
			/// </summary>
			public static class PickPackRemarks
			{
				public const string NAME = "PickRmrk";
			}

			/// <summary>
			///	Id of the Shipper. Used in G9.70_1420 feature.
			/// </summary>
			public static class TrnspCode 
			{
				/// <summary>
				/// The class name and the column name are the same here. Queries still use the
				/// string constant.
				/// </summary>
				public const string NAME = "TrnspCode";
			}
		}
	}
}
