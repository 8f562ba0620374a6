/*
 * Table name constant only; Columns adds nothing to SboDocumentLineAdditionalExpensesColumns.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    public static class SboPurchaseInvoiceLineAdditionalExpensesTable
    {
        public const string NAME = "PCH2";

        public class Columns : SboDocumentLineAdditionalExpensesColumns
        {
        }
    }
}
