/*
 * Imports purchase delivery documents through TordeniaPurchaseDeliveryNoteProvider over an SBO
 * connection that is opened per call and disposed afterwards. Errors are logged and the method
 * returns normally.
 */
using System;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Tools.InterfacingTool
{
	public class ImportPurchaseDeliveryTool
	{
		string m_connectionString;

		public ImportPurchaseDeliveryTool(string connectionString)
		{
			m_connectionString = connectionString;
		}

		public void ImportPurchaseDelivery()
		{
			try
			{
                using (var dbConnection = GetOpenSboDbConnection())
                {
					var provider = new TordeniaPurchaseDeliveryNoteProvider(dbConnection);

					provider.ImportPurchaseDelivery(null);
				}
			}
			catch (Exception ex)
			{
				s_log.Error("Error importing purchase order", ex);
			}
		}

		/// <summary>
		/// The connection is opened before the provider is constructed, so the provider is handed a
		/// live connection.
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
