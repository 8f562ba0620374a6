using System.Reflection;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Provider of the bills of material (product trees) with the product's own fields.
    /// </summary>
    public class TordeniaProductTreeProvider : SboProductTreeProvider<TordeniaProductTree, TordeniaProductTreeLine>
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public TordeniaProductTreeProvider()
        {
        }

        public TordeniaProductTreeProvider(TordeniaDbConnection conn)
        {
            Connection = conn;
        }

        /// <summary>
        /// A null native product tree converts to null.
        /// </summary>
        [System.CLSCompliant(false)]
        protected override TordeniaProductTree ConvertSboObjectToBO(SAPbobsCOM.IProductTrees obj, bool isNewDocument)
        {
            if (obj == null)
            {
                return null;
            }
            return new TordeniaProductTree(obj, isNewDocument);
        }
    }
}
