/*
 * Lists column names for a document's special line rows and gives no table NAME. AfterLineNum
 * resolves to AftLineNum. LineSeq has the same DESCR text that LineNum has in the other line
 * column holders.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	public class SboDocumentSpecialLineColumns
	{
		public static class AfterLineNum
		{
			public const string NAME = "AftLineNum";
		}

		public static class DocEntry
		{
			public const string NAME = "DocEntry";
		}

		public static class LineSeq
		{
			public const string NAME = "LineSeq";
			public const string DESCR = "Number uniquely identifying this line within the document";
		}

		public static class LineText
		{
			public const string NAME = "LineText";
		}

		public static class LineType
		{
			public const string NAME = "LineType";
		}

		public static class LogInstanc
		{
			public const string NAME = "LogInstanc";
		}

		public static class ObjectType
		{
			public const string NAME = "ObjType";
		}

		public static class OrderNum
		{
			/// <summary>
			/// OrderNum's DESCR repeats its NAME instead of describing the column.
			/// </summary>
			public const string NAME = "OrderNum";
			public const string DESCR = "OrderNum";
		}
	}
}
