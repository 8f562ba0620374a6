/*
 * Declares building an open sales order query string for a warehouse code, and reading a
 * localization key.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.OpenSalesOrderController
{
    public interface IOpenSalesOrderController
    {
        TordeniaDbConnection Connection { set; }

        string GetOpenSalesOrderQuery(TordeniaDictionary<string, TordeniaParameterValue> parameters, string tordeniaWarehouseCode);

        /// <summary>
        /// Takes its own connection argument besides the write-only Connection property.
        /// </summary>
        string GetLocalizationKey(TordeniaDbConnection conn);
    }
}
