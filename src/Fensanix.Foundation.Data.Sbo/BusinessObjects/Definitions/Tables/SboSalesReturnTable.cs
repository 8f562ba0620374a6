/*
 * Table name constant for sales return headers. Columns extends SboDocumentColumns with the
 * contact code column, CntctCode.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    public static class SboSalesReturnTable
    {
        public const string NAME = "ORDN";

        public class Columns : SboDocumentColumns
        {
            public static class ContactCode
            {
                public const string NAME = "CntctCode";
            }
        }
    }
}
