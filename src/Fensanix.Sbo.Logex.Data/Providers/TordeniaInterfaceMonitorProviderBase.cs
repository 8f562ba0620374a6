using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Reads and writes the interface monitor documents (one header per run of an interface, one
    /// line per record it handled) as basic documents.
    /// </summary>
    public class TordeniaInterfaceMonitorProviderBase : TordeniaBasicDocumentProvider<TordeniaInterfaceMonitor, TordeniaInterfaceMonitorLine>
    {
        public TordeniaInterfaceMonitorProviderBase()
        {
        }

        public TordeniaInterfaceMonitorProviderBase(TordeniaDbConnection conn)
        {
            this.Connection = conn;
        }
    }
}
