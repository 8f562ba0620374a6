namespace Fensanix.Sbo.Logex.Elravik.BusinessObjects.Definitions
{
    /// <summary>
    /// Parameter codes for the QSP extension, combined with the extension code into the full
    /// parameter code.
    /// </summary>
    public class TordeniaQSPExtensionParameterCodes
    {
        /// <summary>
        /// Item groups for quantity calculation
        /// </summary>
        public const string ITEM_GROUPS_FOR_QUANTITY_CALCULATION = "QSP-IGQC";
    }

    class TordeniaQSPExtensionCodes
    {
    }
}
