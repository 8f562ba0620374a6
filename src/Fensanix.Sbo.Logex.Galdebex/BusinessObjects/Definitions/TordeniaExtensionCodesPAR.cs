/*
 * Holds the extension code that identifies the pick list robot.
 */
namespace Fensanix.Sbo.Logex.Galdebex.BusinessObjects.Definitions
{
    public class TordeniaExtensionCodesPAR
    {
        /// <summary>Pick list robot  </summary>
        public const string PICKLIST_ROBOT = "PAR_PLRB";
    }
}
