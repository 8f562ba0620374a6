/*
 * Builds the SQL text that lists open sales documents not yet delivered for one warehouse, adds
 * sorting taken from the GUI-SF parameter, and returns a fixed localization key for the matrix
 * lines. The base query comes from SboCommands and uses the connection's DbTool. Connection must
 * therefore be set before GetOpenSalesOrderQuery is called, either through the SboConnection
 * constructor or afterwards.
 */
using System.Reflection;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.SearchObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.OpenSalesOrderController
{
	public class OpenSalesOrderController : SboProvider, IOpenSalesOrderController
	{
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		
		public static class IDs
		{
			public const string ExtCode = "DEOSORDC";
			public static readonly string ExtParamGuiSortFields = $"{ExtCode}.GUI-SF";
		}
        public static class Grouping
		{
			public const string General = "General";
		}
        public OpenSalesOrderController()
		{
		}

		public OpenSalesOrderController(SboConnection conn)
		{
			Connection = conn;
		}

		public string GetOpenSalesOrderQuery(TordeniaDictionary<string, TordeniaParameterValue> parameters, string tordeniaWarehouseCode)
		{
			string queryGetAllOpenSalesDocsNotDelivered = SboCommands.GetQueryGetAllOpenSalesDocsNotDelivered(tordeniaWarehouseCode, Connection.DbTool);
			string defaultOrderby = $"{SqlCommandHelper.EscapeColumnName("CardCode")} ASC";
			// When GUI-SF gives its default, rows are sorted by the escaped CardCode column,
			// ascending.
			string orderByFields = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "GUI-SF", defaultOrderby);
			// A null, empty or all-whitespace sort value adds no sort clause, and the base query
			// is returned unchanged.
			if (!string.IsNullOrEmpty(orderByFields) && !string.IsNullOrEmpty(orderByFields.Trim()))
			{
				// If the base query already contains ORDER BY in any letter case, the fields are
				// added after a comma as extra sort keys; otherwise a new ORDER BY clause is
				// started. Example: a base ending in ORDER BY DocNum, with GUI-SF set to CardCode
				// ASC, becomes ORDER BY DocNum, CardCode ASC.
				queryGetAllOpenSalesDocsNotDelivered += (queryGetAllOpenSalesDocsNotDelivered.ToUpperInvariant().Contains("ORDER BY") ? ", " : " ORDER BY ") + orderByFields;
			}

			return queryGetAllOpenSalesDocsNotDelivered;
		}

		/// <summary>
		/// Returns the same constant key as the two stock-based controllers.
		/// </summary>
		public string GetLocalizationKey(TordeniaDbConnection DbConn)
		{
			return "Logex.AddOn.OpenSalesOrderForm.MatrixLines";
		}
	}
}
