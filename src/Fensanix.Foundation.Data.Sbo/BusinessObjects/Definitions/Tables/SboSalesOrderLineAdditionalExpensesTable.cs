/*
 * Table name constant only; Columns adds nothing to SboDocumentLineAdditionalExpensesColumns.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    public static class SboSalesOrderLineAdditionalExpensesTable
    {
        public const string NAME = "RDR2";

        public class Columns : SboDocumentLineAdditionalExpensesColumns
        {
        }
    }
}
