using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    /// <summary>
    /// Provider class for the CRUD operations of the SboPurchaseReturn business object. 
    /// </summary>
    public class SboPurchaseReturnProvider : Generics.SboPurchaseReturnProvider<SboPurchaseReturn, SboPurchaseReturnLine>
    {
        /// <summary>
        /// Create a new instance of a SboPurchaseReturnProvider.
        /// </summary>
        public SboPurchaseReturnProvider()
        {
        }

        /// <summary>
        /// Create a new instance of a SboPurchaseReturnProvider.
        /// </summary>
        public SboPurchaseReturnProvider(SboConnection conn)
        {
            // Only an SboConnection can be supplied through this constructor.
            Connection = conn;
        }
    }
}
