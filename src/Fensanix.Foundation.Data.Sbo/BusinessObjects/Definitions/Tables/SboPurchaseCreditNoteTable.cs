namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	/// <summary>
	/// Header table of Purchase Credit Notes
	/// </summary>
	public class SboPurchaseCreditNoteTable
	{
		/// <summary>
		/// Header table. Its lines are in RPC1 and its tax extension in RPC12, each defined in its
		/// own class.
		/// </summary>
		public const string NAME = "ORPC";

		/// <summary>
		/// Constructor.
		/// </summary>
		public SboPurchaseCreditNoteTable()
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
				/// Header-level column. PCH1 lines define a column with the same name. Queries use
				/// this string, not the class name.
				/// </summary>
				public const string NAME = "InvntSttus";
			}

			/// <summary>
			/// Id of the Payment terms.
			/// </summary>
			public static class PaymentTermsGroupNum
			{
				/// <summary>
				/// The key that matches GroupNum in OCTG, the payment terms table defined by
				/// SboPaymentTermsTypeTable.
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
				public const string NAME = "TrnspCode";
			}
		}
	}
}
