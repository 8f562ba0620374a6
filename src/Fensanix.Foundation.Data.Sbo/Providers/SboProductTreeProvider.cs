using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    /// <summary>
    /// Provider class for the CRUD operations of the SboProductTree business object.
    /// </summary>
    public class SboProductTreeProvider : Generics.SboProductTreeProvider<SboProductTree, SboProductTreeLine>
    {
        #region Constructors
        /// <summary>
        /// Create a new instance of a SboProductTreeProvider.
        /// </summary>
        public SboProductTreeProvider()
        {
        }

        /// <summary>
        /// Create a new instance of a SboProductTreeProvider.
        /// </summary>
        public SboProductTreeProvider(TordeniaDbConnection conn)
        {
            // This constructor accepts any TordeniaDbConnection, not only an SboConnection as
            // several document providers require.
            Connection = conn;
        }
        #endregion Constructors

        /// <summary>
        /// Convert a native SAP product tree business object to SboProductTree smart patch business object.
        /// </summary>
        /// <param name="obj">The object to be converted to a SboProductTree business object.</param>
        /// <param name="isNewDocument">True if the created SboProductTree business object will be a new document.</param>
        /// <returns>The converted SboProductTree business object, null if the original object param was null.</returns>
        [System.CLSCompliant(false)]
        protected override SboProductTree ConvertSboObjectToBO(SAPbobsCOM.IProductTrees obj, bool isNewDocument)
        {
            // A null native product tree converts to null, which matches the documented return
            // value.
            if (obj == null)
            {
                return null;
            }
            return new SboProductTree(obj, isNewDocument);
        }
    }
}
