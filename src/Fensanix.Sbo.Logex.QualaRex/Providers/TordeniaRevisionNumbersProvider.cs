/*
 * Provider for TordeniaRevisionNumbers, named in that business object's attribute. It adds nothing
 * beyond choosing the generic base type and setting the connection.
 */
using System.Reflection;
using Fensanix.Foundation;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Sbo.Logex.QualaRex.BusinessObjects;

namespace Fensanix.Sbo.Logex.QualaRex.Providers
{
    public class TordeniaRevisionNumbersProvider : TordeniaUserTableMasterDataProvider<TordeniaRevisionNumbers>
    {
        static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public TordeniaRevisionNumbersProvider()
        { }

        /// <summary>
        /// Takes a TordeniaDbConnection, while the item provider takes an SboConnection.
        /// </summary>
        public TordeniaRevisionNumbersProvider(TordeniaDbConnection connection)
        {
            Connection = connection;
        }
    }
}
