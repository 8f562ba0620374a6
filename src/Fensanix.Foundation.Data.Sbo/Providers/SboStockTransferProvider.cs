using System.Linq;
using Fensanix.Foundation.Common;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.ViewObjects;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    /// <summary>
    /// Provider class for the CRUD operations of the SboStockTransfer business object.
    /// </summary>
    public class SboStockTransferProvider : Generics.SboStockTransferProvider<SboStockTransfer, SboStockTransferLine>
    {
        /// <summary>
        /// Create a new instance of a SboStockTransferProvider.
        /// </summary>
        public SboStockTransferProvider()
        {
        }

        /// <summary>
        /// Create a new instance of a SboStockTransferProvider.
        /// </summary>
        public SboStockTransferProvider(TordeniaDbConnection conn)
        {
            // This constructor accepts any TordeniaDbConnection, whereas the invoice and return
            // providers require an SboConnection.
            Connection = conn;
        }

        /// <summary>
        /// Convert object from sbo to SboBusinessObject.
        /// </summary>
        /// <param name="obj">SboObject to be converted.</param>
        /// <param name="isNewDocument">Specifies that the business object will be a new document.</param>
        /// <returns>The converted SboStockTransfer business object.</returns>
        [System.CLSCompliant(false)]
        protected override SboStockTransfer ConvertSboObjectToBO(SAPbobsCOM.IStockTransfer obj, bool isNewDocument)
        {
            // A null native object yields null instead of an exception, so callers of the
            // conversion must check for null.
            if (obj == null)
            {
                return null;
            }

            return new SboStockTransfer(obj, isNewDocument);
        }
    }
}
