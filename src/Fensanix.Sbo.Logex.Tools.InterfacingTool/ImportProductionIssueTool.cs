/*
 * Imports production issues through the production issue provider over an SBO connection opened
 * per call from the stored string. The connection is disposed when the using block exits. Errors
 * are logged and swallowed.
 */
using System;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Tools.InterfacingTool
{
	public class ImportProductionIssueTool
	{
		string m_connectionString;

		public ImportProductionIssueTool(string connectionString)
		{
			m_connectionString = connectionString;
		}

		public void ImportProductionIssue()
		{
			try
			{
                using (var dbConnection = GetOpenSboDbConnection())
                {
					var provider = new TordeniaProductionIssueProvider(dbConnection);

					provider.ImportProductionIssue(null);
				}
			}
			catch (Exception ex)
			{
				// Because the exception is not rethrown, a scheduler or caller cannot detect a
				// failed run from this method.
				s_log.Error("Error importing production issue", ex);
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
