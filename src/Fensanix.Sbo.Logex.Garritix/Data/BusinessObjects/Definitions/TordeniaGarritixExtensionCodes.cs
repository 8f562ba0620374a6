namespace Fensanix.Sbo.Logex.Garritix.Data.BusinessObjects.Definitions
{
    /// <summary>
    /// Specific codes for this class of extensions.
    /// </summary>
    public class TordeniaGarritixExtensionCodes
    {
        /// <summary>
        /// Extension code string; renaming it breaks lookups of stored records that hold the old
        /// value.
        /// </summary>
        public const string WEGCONTROLLER = "GARRITIX";

        public const string GARRITIX_BENELUX_SALES_ORDER_INTERFACE = "WBESOINT";
    }
}
