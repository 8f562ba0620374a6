/*
 * Table name constant only; Columns adds nothing to SboDocumentAdditionalExpensesColumns.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    public static class SboSalesReturnRequestAdditionalExpensesTable
    {
        public const string NAME = "RRR3";

        public class Columns : SboDocumentAdditionalExpensesColumns
        {
        }
    }
}
