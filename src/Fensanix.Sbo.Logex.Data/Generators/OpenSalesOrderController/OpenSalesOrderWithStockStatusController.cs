/*
 * Builds the open sales order query with stock status for one warehouse. The OSO-SUDL flag is
 * passed to the builder as showUndeliverable. Sorting from GUI-SF is then added. Both the culture
 * info and DbTool are read from Connection, so the caller must assign that property before calling
 * GetOpenSalesOrderQuery.
 */
using System.Reflection;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.Providers;
namespace Fensanix.Sbo.Logex.Data.Generators.OpenSalesOrderController
{
	public class OpenSalesOrderWithStockStatusController : IOpenSalesOrderController
	{
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public static class IDs
		{
			public const string ExtCode = "OSORWSSC";
			public const string ExtParamGuiSortFields = ExtCode + ".GUI-SF";
			public const string ExtParamShowUndeliverable = ExtCode + ".OSO-SUDL";

		}

		public static class Grouping
		{
			public const string General = "General";
		}

		public TordeniaDbConnection Connection { get; set; }

		public string GetOpenSalesOrderQuery(TordeniaDictionary<string, TordeniaParameterValue> parameters, string tordeniaWarehouseCode)
		{
			// When OSO-SUDL yields its default, false is passed as showUndeliverable.
			var showUndeliverable = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "OSO-SUDL", false);
			string queryGetAllOpenSalesOrders = SboCommands.GetQueryGetAllOpenSalesOrderWithStockStatus(showUndeliverable, tordeniaWarehouseCode, Connection.DbCultureInfo, Connection.DbTool);
			string defaultOrderby = $"{SqlCommandHelper.EscapeColumnName("CardCode")} ASC";
			string orderByFields = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "GUI-SF", defaultOrderby);//GUI-SF
			// A null, empty or all-whitespace sort value leaves the query without an added sort.
			// Any other value is added as it stands, after a comma if ORDER BY already appears in
			// the query text in any letter case.
			if (!string.IsNullOrEmpty(orderByFields) && !string.IsNullOrEmpty(orderByFields.Trim()))
			{
				queryGetAllOpenSalesOrders += (queryGetAllOpenSalesOrders.ToUpperInvariant().Contains("ORDER BY") ? ", " : " ORDER BY ") + orderByFields;
			}

			return queryGetAllOpenSalesOrders;
		}

		public string GetLocalizationKey(TordeniaDbConnection DbConn)
		{
			// Returns the same fixed key as the other two ORDER BY-appending controllers.
			return "Logex.AddOn.OpenSalesOrderForm.MatrixLines";
		}
	}
}
