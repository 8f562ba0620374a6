/*
 * Imports move orders through a move order provider bound to an SBO connection opened for the
 * duration of one call. Disposal happens at the end of the using block. Exceptions from opening or
 * importing are logged and not rethrown.
 */
using System;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Tools.InterfacingTool
{
	public class ImportMoveOrderTool
	{
		/// <summary>
		/// Read on every call, so each import gets its own new connection and the tool can be
		/// called repeatedly.
		/// </summary>
		string m_connectionString;

		public ImportMoveOrderTool(string connectionString)
		{
			m_connectionString = connectionString;
		}

		public void ImportMoveOrder()
		{
			try
			{
                using (var dbConnection = GetOpenSboDbConnection())
                {
					var provider = new TordeniaMoveOrderProvider(dbConnection);

					provider.ImportMoveOrder(null);
				}
			}
			catch (Exception ex)
			{
				s_log.Error("Error importing move order", ex);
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
