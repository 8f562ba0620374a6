/*
 * Table name constant only; Columns adds nothing to SboDocumentLineAdditionalExpensesColumns.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    public static class SboSalesDeliveryLineAdditionalExpensesTable
    {
        public const string NAME = "DLN2";

        public class Columns : SboDocumentLineAdditionalExpensesColumns
        {
        }
    }
}
