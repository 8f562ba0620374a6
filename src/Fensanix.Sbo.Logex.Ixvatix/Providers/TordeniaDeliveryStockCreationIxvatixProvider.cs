/*
 * Gives typed load and save access to TORDENIA_Q_DESC rows through the generic internal-key
 * provider, which supplies the lookup and update methods. This class adds only logging and the
 * connection setup.
 */
using System.Reflection;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Ixvatix.BusinessObjects;

namespace Fensanix.Sbo.Logex.Ixvatix.Providers
{
    /// <summary>
    /// Loads and saves TORDENIA_Q_DESC rows by their internal key for the delivery controller.
    /// </summary>
    public class TordeniaDeliveryStockCreationIxvatixProvider : TordeniaDataInternalKeyProvider<TordeniaDeliveryStockCreationIxvatix>
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public TordeniaDeliveryStockCreationIxvatixProvider()
        {
        }

        /// <summary>
        /// Stores the given connection on the inherited Connection property; the parameterless
        /// constructor leaves that for the caller to assign.
        /// </summary>
        public TordeniaDeliveryStockCreationIxvatixProvider(TordeniaDbConnection conn)
        {
            Connection = conn;
        }
    }
}
