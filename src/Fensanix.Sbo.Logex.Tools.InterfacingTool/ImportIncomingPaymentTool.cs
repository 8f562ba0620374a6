/*
 * Imports incoming payments through an incoming payment provider that works on one SBO connection
 * per call. The connection is disposed when the using block ends. Errors are logged instead of
 * propagated, so the caller sees no difference between success and failure.
 */
using System;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Tools.InterfacingTool
{
	public class ImportIncomingPaymentTool
	{
		string m_connectionString;

		public ImportIncomingPaymentTool(string connectionString)
		{
			// The string is stored without checks; a bad value only surfaces when an import opens
			// the connection, and is then logged.
			m_connectionString = connectionString;
		}

		public void ImportIncomingPayment()
		{
			try
			{
                using (var dbConnection = GetOpenSboDbConnection())
                {
					var provider = new TordeniaIncomingPaymentProvider(dbConnection);

					provider.ImportIncomingPayment(null);
				}
			}
			catch (Exception ex)
			{
				s_log.Error("Error importing incoming payment", ex);
			}
		}

		SboConnection GetOpenSboDbConnection()
		{
			var connection = new SboConnection(m_connectionString);

			connection.Open();

			return connection;
		}

		static readonly ILog s_log = LogProviderCommon.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
	}
}
