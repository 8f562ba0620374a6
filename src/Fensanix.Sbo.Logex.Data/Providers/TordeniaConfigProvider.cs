/*
 * Provides TordeniaConfig master data and adds one delete rule to the inherited checks: a record
 * flagged IsSystemConfig cannot be deleted.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using System.Collections.ObjectModel;
using System.Reflection;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public class TordeniaConfigProvider : TordeniaUserTableMasterDataProvider<TordeniaConfig>
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Constructors

        public TordeniaConfigProvider()
            : base()
        {
        }

        /// <summary>
        /// Binds the provider to the given connection after the base constructor has run; the
        /// parameterless form leaves Connection as the base class sets it.
        /// </summary>
        public TordeniaConfigProvider(TordeniaDbConnection conn)
            : base()
        {
            base.Connection = conn;
        }

        #endregion

        #region Overrides

        /// <inheritdoc/>
        public override Collection<FensanixError> IsDeleteBOValid(TordeniaConfig bo)
        {
            // Starting from the base result means the system-config error is added alongside any
            // inherited errors rather than replacing them.
            Collection<FensanixError> result = base.IsDeleteBOValid(bo);

            if (bo.IsSystemConfig)
            {
                result.Add(FensanixErrors.CannotDeleteSystemConfig(s_log, bo.Code));
            }

            return result;
        }

        #endregion
    }
}
