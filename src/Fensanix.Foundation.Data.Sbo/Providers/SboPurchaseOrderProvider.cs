/*
 * Closes the generic purchase order provider over the concrete SboPurchaseOrder header and line
 * types, adding only constructors.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    public class SboPurchaseOrderProvider : SboPurchaseOrderProvider<SboPurchaseOrder, SboPurchaseOrderLine>
    {
        // ----------------------------------------------------------------------------

        #region Constructors
        /// <summary> 
        /// Public constructor.
        /// </summary> 
        public SboPurchaseOrderProvider() { }

        /// <summary>
        /// Takes any TordeniaDbConnection, not just an SboConnection, and stores it in Connection.
        /// </summary>
        public SboPurchaseOrderProvider(TordeniaDbConnection conn)
        {
            Connection = conn;
        }
        #endregion

        // ----------------------------------------------------------------------------
    }
}
