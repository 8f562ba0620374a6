/*
 * Supplies the open sales order query and a localization key for the open sales order form.
 * Connection must be set before GetOpenSalesOrderQuery is called, because the query is built from
 * its DbCultureInfo alone; the parameters and warehouse code are not used. GetLocalizationKey
 * returns the same key whatever connection it is given.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Generators.OpenSalesOrderController;

namespace Fensanix.Sbo.Logex.Minera.Generators.OpenSalesOrderController
{
    public class MINERAOpenSalesOrderWithStockController : IOpenSalesOrderController
    {
        private TordeniaDbConnection m_connection;

        public string GetOpenSalesOrderQuery(TordeniaDictionary<string, TordeniaParameterValue> parameters, string tordeniaWarehouseCode)
        {
            return SboCommands.GetQueryGetAllOpenSalesOrderWithStockNotDeliveredMINERA(Connection.DbCultureInfo);
        }

        public string GetLocalizationKey(TordeniaDbConnection conn)
        {
            return "Logex.AddOn.OpenSalesOrderForm.MatrixLines";
        }

        public TordeniaDbConnection Connection { get => this.m_connection; set => this.m_connection = value; }
    }
}
