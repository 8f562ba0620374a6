/*
 * Holds the extension code "WHD_PLRB" under which the pick list robot is registered.
 */
namespace Fensanix.Sbo.Logex.MelroLor.BusinessObjects.Definitions
{
    public static class TordeniaExtensionCodesWHD
    {
        public const string PICKLIST_ROBOT = "WHD_PLRB";
    }
}
