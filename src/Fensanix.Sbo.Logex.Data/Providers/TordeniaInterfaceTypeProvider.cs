using System.Reflection;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// The TORDENIA InterfaceType provider object
    /// </summary>
    public class TordeniaInterfaceTypeProvider : TordeniaUserTableMasterDataProvider<TordeniaInterfaceType>
    {
        /// <summary>
        /// Logger
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Constructs a new instance
        /// </summary>
        public TordeniaInterfaceTypeProvider()
        {
        }

        /// <summary>
        /// Constructs a new instance
        /// </summary>
        /// <param name="conn">The connection to use to retrieve the data</param>
        public TordeniaInterfaceTypeProvider(TordeniaDbConnection conn)
        {
            // Sets the inherited connection that every inherited query uses.
            this.Connection = conn;
        }
    }
}
