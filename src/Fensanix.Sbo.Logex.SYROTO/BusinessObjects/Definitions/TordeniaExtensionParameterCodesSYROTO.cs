/*
 * Holds string constants for the two SYROTO picklist robot parameter codes: report key and
 * location code.
 */
namespace Fensanix.Sbo.Logex.SYROTO.BusinessObjects.Definitions
{
    public class TordeniaExtensionParameterCodesSYROTO
    {
        public const string PICKLIST_ROBOT_REPORT_KEY = "SYROTO_PRRK";
        public const string PICKLIST_ROBOT_LOCATIONCODE = "SYROTO_PRLC";
    }
}
