/*
 * Imports item master data by opening an SBO connection from the stored string and passing it to
 * the item provider. The connection is disposed after the import. Any exception is logged and
 * swallowed, so ImportItemMasterData always returns normally.
 */
using System;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Tools.InterfacingTool
{
	public class ImportItemMasterDataTool
	{
		string m_connectionString;

		public ImportItemMasterDataTool(string connectionString)
		{
			m_connectionString = connectionString;
		}

		public void ImportItemMasterData()
		{
			try
			{
                using (var dbConnection = GetOpenSboDbConnection())
                {
					// Here the provider takes the connection in its constructor, unlike the
					// parameterless construction used for the item export.
					var provider = new TordeniaItemProvider(dbConnection);

					provider.ImportItemMasterData(null);
				}
			}
			catch (Exception ex)
			{
				s_log.Error("Error importing business partner", ex);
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
