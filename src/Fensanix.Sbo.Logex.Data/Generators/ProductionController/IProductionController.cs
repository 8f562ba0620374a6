/*
 * Declares only a write-only connection property for production.
 */
using Fensanix.Foundation.Data.Sbo;

namespace Fensanix.Sbo.Logex.Data.Generators.ProductionController
{
    public interface IProductionController
    {
        TordeniaDbConnection Connection { set; }
    }
}
