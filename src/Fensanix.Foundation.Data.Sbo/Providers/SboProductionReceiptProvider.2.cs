namespace Fensanix.Foundation.Data.Sbo.Providers
{
    using Fensanix.Foundation.Data.Sbo.Providers.Generics;

    /// <summary>
    /// This class provides business logic and data access for SboProductionReceipt business object.
    /// </summary>
    public class SboProductionReceiptProvider : SboProductionReceiptProvider<BusinessObjects.SboProductionReceipt, BusinessObjects.SboProductionReceiptLine>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SboProductionReceiptProvider" /> class.
        /// </summary>
        public SboProductionReceiptProvider()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SboProductionReceiptProvider" /> class.
        /// </summary>
        /// <param name="conn">Assigned SboConnection.</param>
        public SboProductionReceiptProvider(SboConnection conn)
        {
            // This overload takes an SboConnection, so production receipts go through the DI API
            // connection.
            Connection = conn;
        }
    }
}
