/*
 * Table name constant only; Columns adds nothing to SboDocumentAdditionalExpensesColumns.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    public static class SboSalesDeliveryAdditionalExpensesTable
    {
        public const string NAME = "DLN3";

        public class Columns : SboDocumentAdditionalExpensesColumns
        {
        }
    }
}
