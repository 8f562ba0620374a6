/*
 * Internal-key provider for TordeniaAuditLog records. It adds no behaviour to its base provider;
 * the second constructor just assigns the given TordeniaDbConnection to Connection.
 */
using System.Reflection;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
	public class TordeniaAuditLogProvider : TordeniaDataInternalKeyProvider<TordeniaAuditLog>
	{
	    private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
	    #region Constructors

		public TordeniaAuditLogProvider()
	    {
	    }

		public TordeniaAuditLogProvider(TordeniaDbConnection conn)
		{
			Connection = conn;
		}

	    #endregion
	}
}
