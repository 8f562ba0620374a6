/*
 * Reuses the pick-list robot form type as the menu item UID.
 */
namespace Fensanix.Sbo.Logex.Velsario.AddOnPlugin.Definitions
{
    public static class TordeniaMenuUIDSF
    {
        public const string PICK_LIST_ROBOT = TordeniaFormTypeSF.PICK_LIST_ROBOT;
    }
}
