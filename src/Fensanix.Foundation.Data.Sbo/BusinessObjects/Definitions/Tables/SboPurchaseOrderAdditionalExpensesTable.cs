/*
 * Table name constant only; Columns adds nothing to SboDocumentAdditionalExpensesColumns.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    public static class SboPurchaseOrderAdditionalExpensesTable
    {
        public const string NAME = "POR3";

        public class Columns : SboDocumentAdditionalExpensesColumns
        {
        }
    }
}
