/*
 * Table name constant for purchase return headers. Columns extends SboDocumentColumns with the
 * contact code column, CntctCode.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    public static class SboPurchaseReturnTable
    {
        public const string NAME = "ORPD";

        public class Columns : SboDocumentColumns
        {
            public static class ContactCode
            {
                public const string NAME = "CntctCode";
            }
        }
    }
}
