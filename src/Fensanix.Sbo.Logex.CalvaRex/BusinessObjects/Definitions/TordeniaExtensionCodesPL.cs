namespace Fensanix.Sbo.Logex.CalvaRex.BusinessObjects.Definitions
{
    /// <summary>
    /// Extension codes for the licence version
    /// </summary>
    public class TordeniaExtensionCodesPL
    {
        /// <summary>
        /// Code for Replenishment Generator
        /// </summary>
        public const string REPLENISHMENT_GENERATOR = "PL_RPGE";

        /// <summary>
        /// Code for Picklist Robot
        /// </summary>
        public const string PICKLIST_ROBOT = "PL_PLRB";
    }
}
