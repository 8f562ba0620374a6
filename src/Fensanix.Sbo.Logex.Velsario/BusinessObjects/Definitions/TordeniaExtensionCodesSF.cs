/*
 * Extension codes of the two Velsario controllers, matching their IDs.ExtCode constants.
 */
namespace Fensanix.Sbo.Logex.Velsario.BusinessObjects.Definitions
{
    public class TordeniaExtensionCodesSF
    {
        public const string DOCUMENT_SERIES_CONTROLLER_SF = "DSCTRLSF";
        public const string PICKLIST_ROBOT_CONTROLLER_SF = "PLRB_SF";
    }
}
