/*
 * Imports sales orders through the sales order provider over one SBO connection opened per call.
 * The connection is disposed at the end of the using block. Exceptions are logged and not
 * rethrown.
 */
using System;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Tools.InterfacingTool
{
	public class ImportSalesOrderTool
	{
		string m_connectionString;

		public ImportSalesOrderTool(string connectionString)
		{
			m_connectionString = connectionString;
		}

		public void ImportSalesOrder()
		{
			try
			{
                using (var dbConnection = GetOpenSboDbConnection())
                {
					var provider = new TordeniaSalesOrderProvider(dbConnection);

					provider.ImportSalesOrder(null);
				}
			}
			catch (Exception ex)
			{
				// The exception is logged together with the message, so the stack trace is kept in
				// the log.
				s_log.Error("Error importing sales order", ex);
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
