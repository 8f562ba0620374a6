/*
 * Holds the form type identifier for the pick-list robot form.
 */
namespace Fensanix.Sbo.Logex.Velsario.AddOnPlugin.Definitions
{
    public static class TordeniaFormTypeSF
    {
        public const string PICK_LIST_ROBOT = "TORDENIA_SF_01";
    }
}
