/*
 * Supplies the WhsTransferRequests document entry column name as a constant string nested under
 * Columns.
 */
namespace Fensanix.Sbo.Logex.MiviRex.ViewObjects.Definitions.Views
{
    public static class WhsTransferRequestsViewDef
    {
        public static class Columns
        {
            public static class WhsTransferRequestsDocEntry
            {
                /// <summary>
                /// The string reads singular "Request", unlike the class name, so callers should
                /// use NAME rather than the class name.
                /// </summary>
                public const string NAME = "WhsTransferRequestDocEntry";
            }
        }
    }
}
