/*
 * Data-access provider for UPS tracking records, built on the generic internal-key provider base.
 * It adds only construction on a given connection and a validation hook that forwards to the base
 * check.
 */
using System.Collections.ObjectModel;
using System.Reflection;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.MiviRex.BusinessObjects;

namespace Fensanix.Sbo.Logex.MiviRex.Providers
{
    public class TordeniaUPSTrackingProvider : TordeniaDataInternalKeyProvider<TordeniaUPSTracking>
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Constructors
        
        public TordeniaUPSTrackingProvider()
            : base()
        { }

        /// <summary>
        /// Assigns the inherited Connection after the base constructor has run, so later provider
        /// calls use this connection.
        /// </summary>
        public TordeniaUPSTrackingProvider(TordeniaDbConnection conn)
            : base()
        {
            Connection = conn;
        }

        #endregion

        #region Methods for SBO
        /// <summary>
        /// Validates a tracking object by handing it to the base check with the flag argument fixed
        /// to false.
        /// </summary>
        protected void CheckBO(Collection<FensanixError> errors, TordeniaUPSTracking bo)
        {
            base.CheckBO(errors, bo, false);
        }
        #endregion
    }
}
