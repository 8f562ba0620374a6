/*
 * Table name constant only; Columns adds nothing to SboDocumentLineAdditionalExpensesColumns.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    public static class SboPurchaseOrderLineAdditionalExpensesTable
    {
        public const string NAME = "POR2";

        public class Columns : SboDocumentLineAdditionalExpensesColumns
        {
        }
    }
}
