namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	/// <summary>
	/// Line table of Purchase Credit Notes
	/// </summary>
	public class SboPurchaseCreditNoteLineTable
	{
		/// <summary>
		/// Line table whose rows belong to the ORPC header. Columns other than PackQty come from
		/// SboDocumentLineColumns.
		/// </summary>
		public const string NAME = "RPC1";
		/// <summary>
		/// A readable label kept beside the table name. Most tables in this namespace define only
		/// NAME.
		/// </summary>
		public const string DESCR = "Purchase credit note line";

		/// <summary>
		/// Constructor.
		/// </summary>
		public SboPurchaseCreditNoteLineTable()
		{
		}

		/// <summary>
		/// Columns contained by the table.
		/// </summary>
		public class Columns : SboDocumentLineColumns
		{
			/// <summary>
			/// Constructor.
			/// </summary>
			public Columns() : base()
			{
			}

			/// <summary>
			/// Pack Quantity of the line in the UoM of the line.
			/// </summary>
			public static class PackQty
			{
				public const string NAME = "PackQty";
			}
		}
	}
}
