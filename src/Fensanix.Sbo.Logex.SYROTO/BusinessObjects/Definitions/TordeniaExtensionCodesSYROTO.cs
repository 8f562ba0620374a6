/*
 * Holds the SYROTO picklist robot extension code as a string constant.
 */
namespace Fensanix.Sbo.Logex.SYROTO.BusinessObjects.Definitions
{
    public class TordeniaExtensionCodesSYROTO
    {
        public const string PICKLIST_ROBOT = "SYROTO_PLRB";

    }
}
