/*
 * Imports purchase orders through the purchase order provider over one SBO connection per call.
 * The connection is disposed when the using block ends. Every exception is caught and logged, so
 * callers never see a failure.
 */
using System;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Tools.InterfacingTool
{
	public class ImportPurchaseOrderTool
	{
		string m_connectionString;

		public ImportPurchaseOrderTool(string connectionString)
		{
			m_connectionString = connectionString;
		}

		public void ImportPurchaseOrder()
		{
			try
			{
                using (var dbConnection = GetOpenSboDbConnection())
                {
					var provider = new TordeniaPurchaseOrderProvider(dbConnection);

					provider.ImportPurchaseOrder(null);
				}
			}
			catch (Exception ex)
			{
				s_log.Error("Error importing purchase order", ex);
			}
		}

		/// <summary>
		/// Returns an opened connection whose disposal is left to the caller.
		/// </summary>
		SboConnection GetOpenSboDbConnection()
		{
			var connection = new SboConnection(m_connectionString);

			connection.Open();

			return connection;
		}

		static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
	}
}
