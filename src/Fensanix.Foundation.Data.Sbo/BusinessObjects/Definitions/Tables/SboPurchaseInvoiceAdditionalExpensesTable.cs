/*
 * Table name constant only; Columns adds nothing to SboDocumentAdditionalExpensesColumns.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    public static class SboPurchaseInvoiceAdditionalExpensesTable
    {
        public const string NAME = "PCH3";

        public class Columns : SboDocumentAdditionalExpensesColumns
        {
        }
    }
}
