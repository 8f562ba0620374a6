/*
 * Lists column names for a document's additional-expense rows. It gives no table NAME and has no
 * nested Columns class, so the caller must supply the table name separately.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	public class SboDocumentAdditionalExpensesColumns
	{
		public static class ExpnsCode
		{
			public const string NAME = "ExpnsCode";
		}

		public static class DocEntry
		{
			public const string NAME = "DocEntry";
		}
		
		/// <summary>
		/// BaseLineNum resolves to BaseLnNum, and BaseDocEntry below resolves to BaseRef, not
		/// BaseEntry. BaseEntry has its own class with its own NAME.
		/// </summary>
		public static class BaseLineNum
		{
			public const string NAME = "BaseLnNum";
		}

		public static class LineNum
		{
			public const string NAME = "LineNum";
			public const string DESCR = "Number uniquely identifying this line within the document";
		}
		public static class BaseType
		{
			public const string NAME = "BaseType";
		}

		public static class BaseEntry
		{
			public const string NAME = "BaseEntry";
		}
		
		public static class BaseDocEntry
		{
			public const string NAME = "BaseRef";
		}

		public static class LineTotal
		{
			public const string NAME = "LineTotal";
		}

		public static class Status
		{
			public const string NAME = "Status";
		}

		public static class TaxCode
		{
			public const string NAME = "TaxCode";
		}
	}
}
