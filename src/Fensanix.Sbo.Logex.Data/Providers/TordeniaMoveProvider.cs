using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Providers;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public class TordeniaMoveProvider : TordeniaMoveProviderBase
    {
        /// <summary>
        /// Sets a static in the base class, so it runs before any instance of this type exists and
        /// affects every TordeniaMoveProviderBase user.
        /// </summary>
        static TordeniaMoveProvider()
        {
            TordeniaMoveProviderBase.s_stockTransferProvider = new TordeniaStockTransferProvider();
        }

        public TordeniaMoveProvider() : base() { }

        public TordeniaMoveProvider(TordeniaDbConnection conn) : base(conn) { }
    }
}
