using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    /// <summary>
    /// The <b>SboStockTransferRequestProvider</b> is the repository handler implementation for the SAP Stock Transfer Request Document <see cref="SboStockTransferRequest"/>.
    /// </summary>
    public class SboStockTransferRequestProvider : Generics.SboStockTransferRequestProvider<SboStockTransferRequest, SboStockTransferRequestLine>
    {
        /// <summary>
        /// Populates a new instance of the <b>SboStockTransferRequestProvider</b> class with an empty <b>Connection</b> object.
        /// </summary>
        public SboStockTransferRequestProvider() : base() { }

        /// <summary>
        /// Populates a new instance of the <b>SboStockTransferRequestProvider</b> class with the <paramref name="conn"/> as cache's connection object.
        /// </summary>
        /// <param name="conn"></param>
        public SboStockTransferRequestProvider(SboConnection conn) : base()
        {
            // Unlike the sibling providers, this one takes an SboConnection, so it needs a live DI
            // company connection.
            Connection = conn;
        }

        /// <summary>
        /// Converts the <b>SAPbobsCOM.IStockTransfer</b> object instance <paramref name="obj"/> to the domain Business Object <see cref="SboStockTransferRequest"/> of the TORDENIA.
        /// </summary>
        /// <param name="obj">The SboObject can not be NULL.</param>
        /// <param name="isNewDocument">If the <paramref name="obj"/> is not corresponding to a document that already exists in the SAP Database.</param>
        /// <returns>Instance of Domain BO from <paramref name="obj"/> data.</returns>
        [System.CLSCompliant(false)]
        protected override SboStockTransferRequest ConvertSboObjectToBO(SAPbobsCOM.IStockTransfer obj, bool isNewDocument)
        {
            // A null DI object maps to null. Any other object is wrapped together with its
            // new-or-existing flag.
            if (obj == null)
            {
                return null;
            }
            else
            {
                return new SboStockTransferRequest(obj, isNewDocument);
            }
        }
    }
}
