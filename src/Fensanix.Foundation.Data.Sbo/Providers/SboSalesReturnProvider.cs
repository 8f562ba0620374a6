using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    /// <summary>
    /// Provider class for the CRUD operations of the SboSalesReturn business object.
    /// </summary>
    public class SboSalesReturnProvider : Generics.SboSalesReturnProvider<SboSalesReturn, SboSalesReturnLine>
    {
        /// <summary>
        /// Create a new instance of a SboSalesReturnProvider.
        /// </summary>
        public SboSalesReturnProvider()
        {
        }

        /// <summary>
        /// Create a new instance of a SboSalesReturnProvider.
        /// </summary>
        public SboSalesReturnProvider(SboConnection conn)
        {
            // Only an SboConnection can be supplied through this constructor.
            Connection = conn;
        }
    }
}
