/*
 * Holds the extension code under which the picklist robot is registered.
 */
namespace Fensanix.Sbo.Logex.Cydetix.BusinessObjects.Definitions
{
    public static class TordeniaExtensionCodesFF
    {
        #region FF_Picklist Robot
        public const string PICKLIST_ROBOT = "FF_PLRB";
        #endregion
    }
}
