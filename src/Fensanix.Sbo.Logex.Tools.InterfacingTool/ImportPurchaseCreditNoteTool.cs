/*
 * Imports purchase credit notes through a provider that works on an SBO connection opened for one
 * call. The using block disposes the connection, even on failure. Any exception is caught and
 * logged instead of propagated.
 */
using System;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Tools.InterfacingTool
{
	public class ImportPurchaseCreditNoteTool
	{
		string m_connectionString;

		public ImportPurchaseCreditNoteTool(string connectionString)
		{
			m_connectionString = connectionString;
		}

		public void ImportPurchaseCreditNote()
		{
			try
			{
                using (var dbConnection = GetOpenSboDbConnection())
                {
					var provider = new TordeniaPurchaseCreditNoteProvider(dbConnection);

					provider.ImportPurchaseCreditNote(null);
				}
			}
			catch (Exception ex)
			{
				// Opening the connection happens inside the try, so connection failures are logged
				// here as well.
				s_log.Error("Error importing purchase credit note", ex);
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
