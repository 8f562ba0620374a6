/*
 * Declares a single operation driven only by a parameter dictionary, plus a write-only connection.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.MinimumCustomerStockLevelController
{
    public interface IMinimumCustomerStockLevelController
    {
        /// <summary>
        /// Sets the connection.
        /// </summary>
        TordeniaDbConnection Connection { set; }

        /// <summary>
        /// Void, so any effect happens through side effects rather than a return value.
        /// </summary>
        void PerformMinimumCustomerStockLevelController(TordeniaDictionary<string, TordeniaParameterValue> parameters);

    }
}
