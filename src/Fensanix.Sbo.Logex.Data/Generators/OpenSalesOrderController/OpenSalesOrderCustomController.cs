/*
 * Builds the open sales order screen query from a configured view. The view name and sort fields
 * come from the OSO-VN and OSO-OB parameters and are passed with the warehouse code to
 * SboCommands. The localization key is read separately from the OSOCTRL parameter group through
 * the given connection, not from the passed parameters. Connection is a settable property and
 * there is no constructor, so the caller must assign it before building the query.
 */
using System.Collections.Generic;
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
	public class OpenSalesOrderCustomController : IOpenSalesOrderController
	{
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public static class IDs
		{
			public const string ExtCode = "OSORCC";
			public const string ExtParamViewName = ExtCode + ".OSO-VN";
			public const string ExtParamLocalKey = ExtCode + ".OSO-LK";
			public const string ExtParamGuiSortFields = ExtCode + ".OSO-OB";
		}

		public static class Grouping
		{
			public const string General = "General";
		}

		public TordeniaDbConnection Connection { get; set; }

		public string GetOpenSalesOrderQuery(TordeniaDictionary<string, TordeniaParameterValue> parameters, string tordeniaWarehouseCode)
		{
			// No default sort is applied here and no ORDER BY is added; sorting is left to
			// GetOpenSalesOrdersScreenQuery together with the view name.
			string viewName = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "OSO-VN");//OSO-VN
			string orderBy = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "OSO-OB");//OSO-OB
			return SboCommands.GetOpenSalesOrdersScreenQuery(viewName, orderBy, tordeniaWarehouseCode, Connection.DbTool);
		}

		public string GetLocalizationKey(TordeniaDbConnection dbConn)
		{
			// The OSOCTRL values are fetched through a new provider on dbConn each time this
			// method is called.
			IDictionary<string, TordeniaParameterValue> dicExtParameterValues = new TordeniaParameterValueProvider(dbConn).GetParameterValuesAsDictionary("OSOCTRL", true, true, true, true);
			// An empty string is returned when OSO-LK yields its default.
			return TordeniaParameterValueProvider.GetParameterValue<string>(dicExtParameterValues, "OSO-LK", "");//OSO-LK
		}
	}
}
