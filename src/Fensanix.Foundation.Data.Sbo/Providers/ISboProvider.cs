using SAPbobsCOM;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    /// <summary>
    /// Every provider needs this connection set before any of its methods is called.
    /// </summary>
    public interface ISboProvider
    {
        /// <summary>
        /// Connection property.
        /// This variable stores the current connection which will be used by the provider.
        /// </summary>
        TordeniaDbConnection Connection { get; set; }
    }
}
