#region UsedNamespaces

using System;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;

#endregion UsedNamespaces

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    /// <summary>
    /// Type-specific provider class for SboStockTransferRequest BO.
    /// </summary>
    public class SboStockTransferRequestProvider : Generics.SboStockTransferRequestProvider<SboStockTransferRequest, SboStockTransferRequestLine>
    {
        #region constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        public SboStockTransferRequestProvider()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="conn">XS database connection to database with SboStockTransferRequest object.</param>
        public SboStockTransferRequestProvider(SboConnection conn)
        {
            // Binds the generic stock transfer request provider to its header and line types.
            this.Connection = conn;
        }
        #endregion

        #region methods
        /// <summary>
        /// Converts the sbo object to BO.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="isNewDocument">if set to <c>true</c> [is new document].</param>
        /// <returns>SboStockTransferRequest object.</returns>
        [CLSCompliant(false)]
        protected override SboStockTransferRequest ConvertSboObjectToBO(SAPbobsCOM.IStockTransfer obj, bool isNewDocument)
        {
            // A null input gives null. isNewDocument is passed on to the wrapper unchanged.
            if (obj == null)
            {
                return null;
            }

            return new SboStockTransferRequest(obj, isNewDocument);
        }
        #endregion
    }
}
