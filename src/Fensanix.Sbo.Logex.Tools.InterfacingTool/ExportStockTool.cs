/*
 * Exports stock through a direct Tordenia connection built from a connection string that is parsed
 * once, when the tool is constructed. ExportStock opens a fresh connection on each call and
 * disposes it when the using block ends. It logs any failure instead of rethrowing it.
 */
using System;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Tools.InterfacingTool
{
	public class ExportStockTool
	{
		string m_connectionString;
		SboConnectionString m_connectionStringObject;

		public ExportStockTool(string connectionString)
		{
			m_connectionString = connectionString;
			// Parsing runs in the constructor, outside any try block, so a parse exception reaches
			// whoever creates the tool rather than the log.
			m_connectionStringObject = SboConnectionString.ParseStringToObject(connectionString, true);
		}

		TordeniaDbConnection GetOpenTordeniaDbConnection()
		{
			// The connection comes back unopened, so it is opened here before being returned.
			var connection = TordeniaDbConnectionMgr.GetDirectConnection(m_connectionStringObject);

			connection.Open();

			return connection;
		}

		public void ExportStock()
		{
			try
			{
				using (var dbConnection = GetOpenTordeniaDbConnection())
				{
					new TordeniaInventoryProvider(dbConnection).ExportStock(null);
				}
			}
			catch (Exception ex)
			{
				s_log.Error("Error exporting stock", ex);
			}
		}

		static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
	}
}
