/*
 * Master-data provider for TordeniaApplicationType user-table records. It adds no behaviour to its
 * base provider; the second constructor just assigns the given TordeniaDbConnection to Connection.
 */
using System.Reflection;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
	public class TordeniaApplicationTypeProvider : TordeniaUserTableMasterDataProvider<TordeniaApplicationType>
	{
	    private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #region Constructors

		public TordeniaApplicationTypeProvider()
		{
		}

		public TordeniaApplicationTypeProvider(TordeniaDbConnection conn)
		{
			Connection = conn;
		}

	    #endregion
	}
}
