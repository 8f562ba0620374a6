/*
 * Imports purchase returns by opening an SBO connection, wrapping it in the purchase return
 * provider and running its import. The connection is disposed afterwards, and any exception is
 * logged, not rethrown.
 */
using System;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Tools.InterfacingTool
{
	public class ImportPurchaseReturnTool
	{
		string m_connectionString;

		public ImportPurchaseReturnTool(string connectionString)
		{
			m_connectionString = connectionString;
		}

		public void ImportPurchaseReturn()
		{
			try
			{
                using (var dbConnection = GetOpenSboDbConnection())
                {
					var provider = new TordeniaPurchaseReturnProvider(dbConnection);

					provider.ImportPurchaseReturn(null);
				}
			}
			catch (Exception ex)
			{
				s_log.Error("Error importing purchase return", ex);
			}
		}

		SboConnection GetOpenSboDbConnection()
		{
			var connection = new SboConnection(m_connectionString);

			connection.Open();

			return connection;
		}

		/// <summary>
		/// The static initializer resolves DeclaringType to this class, so log entries carry its
		/// name.
		/// </summary>
		static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
	}
}
