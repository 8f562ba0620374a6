/*
 * Builds the query for open sales orders not yet delivered in a warehouse, with stock data, and
 * passes the connection's culture info and DbTool to SboCommands. Sorting from the GUI-SF
 * parameter is then added the same way as in the plain open sales order controller. Connection is
 * a property with no constructor, so the caller must set it first. The localization key is
 * constant.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.SearchObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.OpenSalesOrderController
{
	public class OpenSalesOrderWithStockController : IOpenSalesOrderController
	{
		public static class IDs
		{
			public const string ExtCode = "OSORDWSC";
			public static readonly string ExtParamGuiSortFields = $"{ExtCode}.GUI-SF";
		}

		public static class Grouping
		{
			public const string General = "General";
		}

		public string GetOpenSalesOrderQuery(TordeniaDictionary<string, TordeniaParameterValue> parameters, string tordeniaWarehouseCode)
		{
			// Unlike the plain controller, the connection's DbCultureInfo is also passed to the
			// query builder.
			string queryGetAllOpenSalesOrders = SboCommands.GetQueryGetAllOpenSalesOrderWithStockNotDelivered(tordeniaWarehouseCode, Connection.DbCultureInfo, Connection.DbTool);
			string defaultOrderby = $"{SqlCommandHelper.EscapeColumnName("CardCode")} ASC";
			string orderByFields = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "GUI-SF", defaultOrderby);
			if (!string.IsNullOrEmpty(orderByFields) && !string.IsNullOrEmpty(orderByFields.Trim()))
			{
				// The fields are added after a comma when ORDER BY already appears in the base
				// query; otherwise a new clause is opened. With the default value, ORDER BY and
				// the escaped CardCode ASC are added.
				queryGetAllOpenSalesOrders += (queryGetAllOpenSalesOrders.ToUpperInvariant().Contains("ORDER BY") ? ", " : " ORDER BY ") + orderByFields;
			}

			return queryGetAllOpenSalesOrders;
		}


		public TordeniaDbConnection Connection { get; set; }

		public string GetLocalizationKey(TordeniaDbConnection DbConn)
		{
			return "Logex.AddOn.OpenSalesOrderForm.MatrixLines";
		}
	}
}
