/*
 * Contract for creating replenish orders for a list of location codes under the given parameters.
 * Connection is set-only.
 */
using System.Collections.Generic;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.ReplenishmentGenerators
{
    public interface IReplenishmentGenerator
    {
        void CreateReplenishOrders(TordeniaDictionary<string, TordeniaParameterValue> parameters, List<string> locationCodes);

        TordeniaDbConnection Connection { set; }
    }
}
