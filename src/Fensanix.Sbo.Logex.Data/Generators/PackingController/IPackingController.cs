/*
 * Declares only a write-only connection property for packing.
 */
using Fensanix.Foundation.Data.Sbo;

namespace Fensanix.Sbo.Logex.Data.Generators.PackingController
{
    public interface IPackingController
    {
        TordeniaDbConnection Connection { set; }
    }
}
