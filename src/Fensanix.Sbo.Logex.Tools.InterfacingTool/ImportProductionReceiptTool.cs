/*
 * Imports production receipts by opening an SBO connection, wrapping it in the production receipt
 * provider and calling its import. The connection is disposed when the call finishes, whether it
 * succeeds or throws. Exceptions are logged, not rethrown.
 */
using System;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Tools.InterfacingTool
{
	public class ImportProductionReceiptTool
	{
		/// <summary>
		/// Kept as a raw string; it is parsed only when the SBO connection is constructed inside
		/// the try block.
		/// </summary>
		string m_connectionString;

		public ImportProductionReceiptTool(string connectionString)
		{
			m_connectionString = connectionString;
		}

		public void ImportProductionReceipt()
		{
			try
			{
                using (var dbConnection = GetOpenSboDbConnection())
                {
					var provider = new TordeniaProductionReceiptProvider(dbConnection);

					provider.ImportProductionReceipt(null);
				}
			}
			catch (Exception ex)
			{
				s_log.Error("Error importing production receipt", ex);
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
