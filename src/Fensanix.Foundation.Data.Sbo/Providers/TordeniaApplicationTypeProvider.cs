using System.Reflection;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    /// <summary>
    /// Provider class for the CRUD operations of the TordeniaApplicationType business object.
    /// </summary>
    public class TordeniaApplicationTypeProvider : Generics.TordeniaUserTableMasterDataProvider<TordeniaApplicationType>
    {
        /// <summary>
        /// The logger is static and keyed by the declaring type, so it is shared by all instances.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Create a new instance of a TordeniaApplicationTypeProvider.
        /// </summary>
        public TordeniaApplicationTypeProvider()
        {
        }

        /// <summary>
        /// Create a new instance of a TordeniaApplicationTypeProvider.
        /// </summary>
        public TordeniaApplicationTypeProvider(TordeniaDbConnection conn)
        {
            // Accepts any TordeniaDbConnection, not only an SboConnection.
            Connection = conn;
        }
    }
}
