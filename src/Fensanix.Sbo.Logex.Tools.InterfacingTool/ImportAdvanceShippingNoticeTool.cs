/*
 * Imports advance shipping notices through a provider bound to one SBO connection, opened anew for
 * each call. The connection is opened before the provider is built and is disposed when the using
 * block ends. Any exception, including one thrown by Open, is caught, logged and not rethrown.
 */
using System;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Tools.InterfacingTool
{
	public class ImportAdvanceShippingNoticeTool
	{
		string m_connectionString;

		public ImportAdvanceShippingNoticeTool(string connectionString)
		{
			m_connectionString = connectionString;
		}

		public void ImportAdvanceShippingNotice()
		{
			try
			{
                using (var dbConnection = GetOpenSboDbConnection())
                {
					var provider = new TordeniaAdvanceShippingNoticeProvider(dbConnection);

					provider.ImportTordeniaAdvanceShippingNotice(null);
				}
			}
			catch (Exception ex)
			{
				s_log.Error("Error importing advance shipping notice", ex);
			}
		}

		/// <summary>
		/// Returns a connection that is already open, so the caller owns it and must dispose it, as
		/// the using block does.
		/// </summary>
		SboConnection GetOpenSboDbConnection()
		{
			var connection = new SboConnection(m_connectionString);

			connection.Open();

			return connection;
		}

		static readonly ILog s_log = LogProviderCommon.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
	}
}
