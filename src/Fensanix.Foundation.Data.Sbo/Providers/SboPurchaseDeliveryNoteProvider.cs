/*
 * Closes the generic purchase delivery note provider over the concrete SboPurchaseDeliveryNote
 * header and SboPurchaseDeliveryNoteLine line types; all behaviour is inherited.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    public class SboPurchaseDeliveryNoteProvider : SboPurchaseDeliveryNoteProvider<SboPurchaseDeliveryNote, SboPurchaseDeliveryNoteLine>
    {
        // ----------------------------------------------------------------------------

        #region Constructors

        /// <summary>
        /// Public constructor.
        /// </summary> 
        public SboPurchaseDeliveryNoteProvider()
        {
        }

        /// <summary>
        /// Accepts only an SboConnection and stores it in Connection.
        /// </summary>
        public SboPurchaseDeliveryNoteProvider(SboConnection conn)
        {
            Connection = conn;
        }

        #endregion

        // ----------------------------------------------------------------------------
    }
}
