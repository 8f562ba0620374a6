/*
 * Top-level names for an interface document: the document element, its line list, and the header
 * and line columns. The DocumentLine name matches DefaultDocumentLine.NAME.
 */
namespace Fensanix.Sbo.Logex.Data.Extensions.Interfacing.Definitions
{
    public static class DefaultDocument
    {
		public const string NAME = "Document";
		public const string DESCR = "Document";
        public const string DOCUMENT_LINE_LIST_NAME = "DocumentLineList";

        public static class Columns
		{
			public static class DocumentHeader
			{
				public const string NAME = "DocumentHeader";
			}
			public static class DocumentLine
			{
				public const string NAME = "DocumentLine";
			}
        }
    }
}
