/*
 * Imports sales invoices by passing an SBO connection, opened for this call, to the sales invoice
 * provider. The connection is disposed afterwards. Any exception is caught and logged, so the
 * method returns normally either way.
 */
using System;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Tools.InterfacingTool
{
	public class ImportSalesInvoiceTool
	{
		string m_connectionString;

		public ImportSalesInvoiceTool(string connectionString)
		{
			m_connectionString = connectionString;
		}

		public void ImportSalesInvoice()
		{
			try
			{
                using (var dbConnection = GetOpenSboDbConnection())
                {
					var provider = new TordeniaSalesInvoiceProvider(dbConnection);

					provider.ImportSalesInvoice(null);
				}
			}
			catch (Exception ex)
			{
				s_log.Error("Error importing sales invoice", ex);
			}
		}

		/// <summary>
		/// Because the connection is opened inside this helper, the caller's using block owns an
		/// already-open connection.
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
