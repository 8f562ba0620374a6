/*
 * Table name constant for purchase delivery note lines. Columns extends SboDocumentLineColumns
 * with the ItemDescription and NumPerMsr column names.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    public static class SboPurchaseDeliveryNoteLineTable
    {
        public const string NAME = "PDN1";

        public class Columns : SboDocumentLineColumns
        {
            public static class ItemDescription
            {
                public const string NAME = "Dscription";
            }

            public static class NumPerMsr
            {
                public const string NAME = "NumPerMsr";
            }
        }
    }
}
