/*
 * Provides data access for TordeniaPODImage records through the generic internal-key provider
 * base. The second constructor binds the given connection after the base constructor runs, while
 * the parameterless one leaves the connection as the base sets it.
 */
namespace Fensanix.Sbo.Logex.Data.Providers
{
#region Using Directives

using System.Reflection;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;


#endregion

    public class TordeniaPODImageProvider : TordeniaDataInternalKeyProvider<TordeniaPODImage>
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region ctor

        public TordeniaPODImageProvider() : base()
        {
        }

        public TordeniaPODImageProvider(TordeniaDbConnection conn) : base()
        {
            Connection = conn;
        }

        #endregion
    }
}
