/*
 * Declares only a write-only connection property for sales returns.
 */
using Fensanix.Foundation.Data.Sbo;

namespace Fensanix.Sbo.Logex.Data.Generators.SalesReturnGenerators
{
    /// <summary>
    /// Sales Return Generator
    /// </summary>
    public interface ISalesReturnGenerator
    {
        TordeniaDbConnection Connection { set; }
    }
}
