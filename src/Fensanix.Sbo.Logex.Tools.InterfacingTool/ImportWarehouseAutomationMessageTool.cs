/*
 * Imports warehouse automation text messages through the warehouse automation provider over an SBO
 * connection opened per call. The using block disposes the connection. Any exception is logged and
 * swallowed, so the caller cannot tell whether messages were imported.
 */
using System;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Tools.InterfacingTool
{
	public class ImportWarehouseAutomationMessageTool
	{
		string m_connectionString;

		public ImportWarehouseAutomationMessageTool(string connectionString)
		{
			m_connectionString = connectionString;
		}

		public void ImportWarehouseAutomationMessage()
		{
			try
			{
                using (var dbConnection = GetOpenSboDbConnection())
                {
					var provider = new TordeniaOseWarehouseAutomationProvider(dbConnection);

					// The provider's call targets text messages specifically, and its single
					// argument is left null.
					provider.ImportWarehouseAutomationTextMessage(null);
				}
			}
			catch (Exception ex)
			{
				s_log.Error("Error importing warehouse automation message", ex);
			}
		}

		SboConnection GetOpenSboDbConnection()
		{
			var connection = new SboConnection(m_connectionString);

			connection.Open();

			return connection;
		}

		static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
	}
}
