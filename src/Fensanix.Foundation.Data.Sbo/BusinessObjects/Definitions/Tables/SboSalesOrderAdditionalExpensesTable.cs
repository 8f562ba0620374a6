/*
 * Table name constant only; Columns adds nothing to SboDocumentAdditionalExpensesColumns.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    public static class SboSalesOrderAdditionalExpensesTable
    {
        public const string NAME = "RDR3";

        public class Columns : SboDocumentAdditionalExpensesColumns
        {
        }
    }
}
