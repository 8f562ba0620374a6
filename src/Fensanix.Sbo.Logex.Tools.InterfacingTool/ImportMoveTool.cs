/*
 * Imports moves through TordeniaMoveProvider over one SBO connection, which is opened per call and
 * disposed afterwards. Any exception is logged and swallowed.
 */
using System;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Tools.InterfacingTool
{
	public class ImportMoveTool
	{
		string m_connectionString;

		public ImportMoveTool(string connectionString)
		{
			m_connectionString = connectionString;
		}

		public void ImportMove()
		{
			try
			{
                using (var dbConnection = GetOpenSboDbConnection())
                {
					// Typed as the base class, so only members of TordeniaMoveProviderBase are
					// used here.
					TordeniaMoveProviderBase provider = new TordeniaMoveProvider(dbConnection);

					// ImportMove takes no argument, unlike most imports in these tools, which
					// receive null.
					provider.ImportMove();
				}
			}
			catch (Exception ex)
			{
				s_log.Error("Error importing move", ex);
			}
		}

		/// <summary>
		/// Open is called before returning, so the provider always receives an open connection, and
		/// an Open failure lands in the caller's catch.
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
