namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	/// <summary>
	/// Table that contains report documents.
	/// </summary>
	public class SboReportDocumentTable
	{
		/// <summary>
		/// Report document table. Its Columns class has no base class and lists only the columns
		/// used here.
		/// </summary>
		public const string NAME = "RDOC";

		/// <summary>
		/// Constructor.
		/// </summary>
		public SboReportDocumentTable()
		{
		}

		/// <summary>
		/// Columns contained by the table.
		/// </summary>
		public class Columns
		{
			/// <summary>
			/// Constructor.
			/// </summary>
			public Columns()
			{
			}

			/// <summary>
			/// Document code column.
			/// </summary>
			public static class DocCode
			{
				/// <summary>
				/// Code of the document. A template is looked up through this code.
				/// </summary>
				public const string NAME = "DocCode";
			}

			/// <summary>
			/// Template column.
			/// </summary>
			public static class Template
			{
				/// <summary>
				/// Template column. It is read together with DocCode on the same row.
				/// </summary>
				public const string NAME = "Template";
			}
		}
	}
}
