using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    /// <summary>
    /// Provider class for the CRUD operations of the SboSalesDeliveryNote business object.
    /// </summary>
    public class SboSalesDeliveryNoteProvider : Generics.SboSalesDeliveryNoteProvider<SboSalesDeliveryNote, SboSalesDeliveryNoteLine>
    {
        #region Constructors
        /// <summary>
        /// Create a new instance of a SboSalesDeliveryNoteProvider.
        /// </summary>
        public SboSalesDeliveryNoteProvider()
        {
        }

        /// <summary>
        /// Create a new instance of a SboSalesDeliveryNoteProvider.
        /// </summary>
        public SboSalesDeliveryNoteProvider(SboConnection conn)
        {
            // Only an SboConnection can be supplied through this constructor.
            Connection = conn;
        }
        #endregion Constructors
    }
}
