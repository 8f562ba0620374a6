/*
 * Imports sales returns by opening an SBO connection, wrapping it in the sales return provider and
 * calling its import. The connection is disposed when the call ends. Exceptions are logged rather
 * than propagated.
 */
using System;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Tools.InterfacingTool
{
	public class ImportSalesReturnTool
	{
		string m_connectionString;

		public ImportSalesReturnTool(string connectionString)
		{
			// No validation takes place here; an invalid string fails later, inside the try, and
			// is logged.
			m_connectionString = connectionString;
		}

		public void ImportSalesReturn()
		{
			try
			{
                using (var dbConnection = GetOpenSboDbConnection())
                {
					var provider = new TordeniaSalesReturnProvider(dbConnection);

					provider.ImportSalesReturn(null);
				}
			}
			catch (Exception ex)
			{
				s_log.Error("Error importing sales credit note", ex);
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
