using System.Reflection;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Provider of the thin clients (devices) of the organization structure; the code is the
    /// device instance id, the workflow code names the workflow the device runs.
    /// </summary>
    public class TordeniaOseThinClientProvider : TordeniaOseBaseProvider<TordeniaOseThinClient>
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public TordeniaOseThinClientProvider() { }

        public TordeniaOseThinClientProvider(TordeniaDbConnection conn) { this.Connection = conn; }
    }
}
