/*
 * Lets a TordeniaDbConnection be assigned to an implementer, but offers no getter.
 */
using Fensanix.Foundation.Data.Sbo;

namespace Fensanix.Sbo.Logex.GARRITIX.Data.Generators.GarritixController
{
    public interface IGarritixController
    {
        TordeniaDbConnection Connection { set; }
    }
}
