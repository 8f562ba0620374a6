namespace Fensanix.Sbo.Logex.Garritix.Data.BusinessObjects.Definitions
{
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

    /// <summary>
    /// Specific types of extension codes for this type of extension implementation.
    /// </summary>
    public class TordeniaGarritixExtensionTypeCodes : TordeniaExtensionTypeCodes
    {
        /// <summary>
        /// Type code for the extension above; other code compares against this exact value.
        /// </summary>
        public const string IWEGCONTROLLER = "IWEGCTRL";
    }
}
