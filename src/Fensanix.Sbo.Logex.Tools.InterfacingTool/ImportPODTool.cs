/*
 * Imports proof-of-delivery records by calling Import on the POD provider, using an SBO connection
 * opened for that call and disposed afterwards. Failures are logged rather than thrown.
 */
using System;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Tools.InterfacingTool
{
	public class ImportPODTool
	{
		string m_connectionString;

		public ImportPODTool(string connectionString)
		{
			m_connectionString = connectionString;
		}

		public void ImportPOD()
		{
			try
			{
                using (var dbConnection = GetOpenSboDbConnection())
                {
					var provider = new TordeniaPODProvider(dbConnection);

					provider.Import(null);
				}
			}
			catch (Exception ex)
			{
				s_log.Error("Error importing pod", ex);
			}
		}

		/// <summary>
		/// The connection is created and opened here, and is disposed only by the caller's using
		/// block.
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
