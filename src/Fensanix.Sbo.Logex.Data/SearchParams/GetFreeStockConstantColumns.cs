/*
 * Holds four processing identifiers as public fields that the constructor sets and that stay
 * writable afterwards. ColumnNames pairs each field with a string constant spelled the same as the
 * field.
 */
namespace Fensanix.Sbo.Logex.Data.SearchParams
{
    public class GetFreeStockConstantColumns
    {
        public string ProcessingCardCode;
        public string ProcessingDocType;
        public int? ProcessingDocEntry;
        public int? ProcessingLineNum;

        public GetFreeStockConstantColumns(string cardCode, string docType, int? docEntry, int? lineNum)
        {
            ProcessingCardCode = cardCode;
            ProcessingDocType = docType;
            ProcessingDocEntry = docEntry;
            ProcessingLineNum = lineNum;
        }

        /// <summary>
        /// Nested static class, so the constants are reached as
        /// GetFreeStockConstantColumns.ColumnNames.
        /// </summary>
        public static class ColumnNames
        {
            public const string ProcessingCardCode = "ProcessingCardCode";
            public const string ProcessingDocType = "ProcessingDocType";
            public const string ProcessingDocEntry = "ProcessingDocEntry";
            public const string ProcessingLineNum = "ProcessingLineNum";
        }
    }
}
