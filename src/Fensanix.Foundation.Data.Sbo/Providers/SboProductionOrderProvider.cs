using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    /// <summary>
    /// Provider class for the CRUD operations of the SboProductionOrder business object. 
    /// </summary>
    public class SboProductionOrderProvider : Generics.SboProductionOrderProvider<SboProductionOrder, SboProductionOrderLine>
    {
        #region Constructors
        /// <summary>
        /// Create a new instance of a SboProductionOrderProvider.
        /// </summary>
        public SboProductionOrderProvider()
        {
        }

        /// <summary>
        /// Create a new instance of a SboProductionOrderProvider.
        /// </summary>
        public SboProductionOrderProvider(TordeniaDbConnection conn)
        {
            // This constructor accepts any TordeniaDbConnection, not only an SboConnection as the
            // issue and receipt providers require.
            Connection = conn;
        }
        #endregion Constructors

        /// <summary>
        /// Convert an object from the SBO to SboProductionOrder business object.
        /// </summary>
        /// <param name="obj">The object to be converted.</param>
        /// <param name="isNewDocument">True if the created SboProductionOrder document will be a new document.</param>
        /// <returns>The converted SboProductionOrder business object.</returns>
        [System.CLSCompliant(false)]
        protected override SboProductionOrder ConvertSboObjectToBO(SAPbobsCOM.IProductionOrders obj, bool isNewDocument)
        {
            // A null native production order converts to null, so callers must handle a null
            // result.
            if (obj == null)
            {
                return null;
            }
            return new SboProductionOrder(obj, isNewDocument);
        }
    }
}
