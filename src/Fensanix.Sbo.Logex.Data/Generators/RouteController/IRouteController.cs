/*
 * Declares only a write-only connection property for routes.
 */
using Fensanix.Foundation.Data.Sbo;


namespace Fensanix.Sbo.Logex.Data.Generators.RouteController
{
    public interface IRouteController
    {
        TordeniaDbConnection Connection { set; }
    }
}
