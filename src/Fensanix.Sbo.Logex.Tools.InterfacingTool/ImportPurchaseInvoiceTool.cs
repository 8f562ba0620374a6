/*
 * Imports purchase invoices by handing an SBO connection, opened from the stored string, to the
 * purchase invoice provider. The connection is disposed at the end of the using block. Exceptions
 * are logged rather than thrown.
 */
using System;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Tools.InterfacingTool
{
	public class ImportPurchaseInvoiceTool
	{
		string m_connectionString;

		/// <summary>
		/// Construction only stores the string; no connection exists until ImportPurchaseInvoice
		/// runs.
		/// </summary>
		public ImportPurchaseInvoiceTool(string connectionString)
		{
			m_connectionString = connectionString;
		}

		public void ImportPurchaseInvoice()
		{
			try
			{
                using (var dbConnection = GetOpenSboDbConnection())
                {
					var provider = new TordeniaPurchaseInvoiceProvider(dbConnection);

					provider.ImportPurchaseInvoice(null);
				}
			}
			catch (Exception ex)
			{
				s_log.Error("Error importing purchase order", ex);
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
