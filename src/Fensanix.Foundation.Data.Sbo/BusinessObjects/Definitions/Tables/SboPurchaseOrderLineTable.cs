/*
 * Table name constant for purchase order lines. Columns extends SboDocumentLineColumns with the
 * NumPerMsr column name.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    public static class SboPurchaseOrderLineTable
    {
        public const string NAME = "POR1";

        public class Columns : SboDocumentLineColumns
        {
            public static class NumPerMsr
            {
                public const string NAME = "NumPerMsr";
            }
        }
    }
}
