/*
 * Holds the parameter code that names the view for picking requirements status changes.
 */
namespace Fensanix.Sbo.Logex.MelroLor.BusinessObjects.Definitions
{
    public class TordeniaExtensionParameterCodesWHD
    {
        public const string PICK_LIST_ROBOT_PICKING_REQUIREMENTS_STATUS_CHANGE_VIEW_NAME = "PLR_PRSC";
    }
}
