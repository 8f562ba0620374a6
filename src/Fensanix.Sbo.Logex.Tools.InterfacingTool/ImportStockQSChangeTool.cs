/*
 * Imports stock quality-status changes through the move provider, addressed via its base type,
 * over a direct Tordenia connection. Unlike the SBO-based tools, the connection string is parsed
 * inside the try block on every call, so parse errors are logged rather than thrown to the caller.
 */
using System;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Sbo.Logex.Tools.InterfacingTool
{
	/// <summary>
	/// With no access modifier, the class is internal to its assembly.
	/// </summary>
	class ImportStockQSChangeTool
	{
		string m_connectionString;

		public ImportStockQSChangeTool(string connectionString)
		{
			m_connectionString = connectionString;
		}

		public void ImportStockChangeQS()
		{
			try
			{
				var connectionStr = SboConnectionString.ParseStringToObject(m_connectionString, true);
				using (var dbConnection = TordeniaDbConnectionMgr.GetDirectConnection(connectionStr))
				{
					// GetDirectConnection returns the connection unopened, so it is opened inside
					// the using block, which still disposes it if Open throws.
					dbConnection.Open();
					TordeniaMoveProviderBase provider = new TordeniaMoveProvider(dbConnection);

					provider.ImportStockQSChange();
				}
			}
			catch (Exception ex)
			{
				s_log.Error("Error importing Stock QS Change", ex);
			}
		}

		static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

	}
}
