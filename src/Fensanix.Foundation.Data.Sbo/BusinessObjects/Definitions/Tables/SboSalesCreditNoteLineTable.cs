namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	/// <summary>
	/// Line table of Sales Credit Notes.
	/// </summary>
	public class SboSalesCreditNoteLineTable
	{
		/// <summary>
		/// Line table whose rows belong to the ORIN header. Shared line columns come from
		/// SboDocumentLineColumns.
		/// </summary>
		public const string NAME = "RIN1";

		/// <summary>
		/// Constructor.
		/// </summary>
		public SboSalesCreditNoteLineTable()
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
			/// No inventory movement flag.
			/// </summary>
			public static class NoInvtryMv
			{
				/// <summary>
				/// Line-level flag column. Among the line tables here, only this one defines it.
				/// </summary>
				public const string NAME = "NoInvtryMv";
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
