/*
 * Exports item master data over a connection obtained from TordeniaDbConnectionMgr.GI, so this
 * class holds no connection string of its own and needs no constructor arguments.
 */
using System;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Tools.InterfacingTool
{
	public class ExportItemMasterDataTool
	{
		public void ExportItemMasterData()
		{
			try
			{
				using (var dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDirectConnection(false))
				{
					// This provider is built without a connection; the connection is passed to the
					// export call instead.
					var provider = new TordeniaItemProvider();

					provider.ExportItemMasterData(null, null, dbConnection);
				}
			}
			catch (Exception ex)
			{
				s_log.Error("Error exporting stock", ex);
			}
		}

		static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
	}
}
