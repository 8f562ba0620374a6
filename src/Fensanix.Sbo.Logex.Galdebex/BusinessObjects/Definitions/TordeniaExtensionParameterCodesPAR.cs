/*
 * Holds the parameter code PickListRobot reads as its per-pick-list limit.
 */
namespace Fensanix.Sbo.Logex.Galdebex.BusinessObjects.Definitions
{
    public class TordeniaExtensionParameterCodesPAR
    {
        public const string PICKLIST_ROBOT_MAX_lINES = "PAR_PRML";
    }
}
