using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    /// <summary>
    /// Provider class for the CRUD operations of the SboProductionReceipt business object.
    /// </summary>
    public class SboProductionReceiptProvider : Generics.SboProductionReceiptProvider<SboProductionReceipt, SboProductionReceiptLine>
    {
        #region Constructors
        /// <summary>
        /// Create a new instance of a SboProductionReceiptProvider.
        /// </summary>
        public SboProductionReceiptProvider()
        {
        }

        /// <summary>
        /// Create a new instance of a SboProductionReceiptProvider.
        /// </summary>
        public SboProductionReceiptProvider(SboConnection conn)
        {
            // Takes an SboConnection, unlike the production order provider, which accepts any
            // TordeniaDbConnection.
            Connection = conn;
        }
        #endregion Constructors
    }
}
