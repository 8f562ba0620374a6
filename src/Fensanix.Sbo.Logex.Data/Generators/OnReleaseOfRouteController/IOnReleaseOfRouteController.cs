/*
 * Contract for running actions when a route is released, given parameters and the route's document
 * key, and returning a string. Connection is set-only.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.OnReleaseOfRouteController
{
    public interface IOnReleaseOfRouteController
    {
        TordeniaDbConnection Connection { set; }
        string PerformActions(TordeniaDictionary<string, TordeniaParameterValue> parameters, int routeDocKey);
    }
}
