/*
 * Lists column names for per-line additional-expense rows and gives no table NAME. It shares
 * LineNum, DocEntry, LineTotal and Status with the document-level expense columns and adds
 * GroupNum, ObjType and VisOrder.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    public class SboDocumentLineAdditionalExpensesColumns
	{
		public static class LineNum
		{
			public const string NAME = "LineNum";
			public const string DESCR = "Number uniquely identifying this line within the document";
		}
		public static class DocEntry
		{
			public const string NAME = "DocEntry";
		}

		public static class GroupNum
		{
			public const string NAME = "GroupNum";
		}
		
		public static class LineTotal
		{
			public const string NAME = "LineTotal";
		}

		public static class ObjType
		{
			public const string NAME = "ObjType";
		}

		public static class Status
		{
			public const string NAME = "Status";
		}

		public static class VisOrder
		{
			public const string NAME = "VisOrder";
		}
	}
}
