using System.Reflection;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    /// <summary>
    /// The <b>TordeniaFeedbackConfigurationProvider</b> is the repository implementation for the TORDENIA_FEEDBACKCONFIG table.
    /// </summary>
    public class TordeniaFeedbackConfigurationProvider : TordeniaUserTableMasterDataProvider<TordeniaFeedbackConfiguration>
    {
        /// <summary>
        /// Thin repository for feedback settings. Every behaviour comes from the generic base
        /// class.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Populates a new instance of the <b>TordeniaFeedbackConfigurationProvider</b> class with an empty <b>Connection</b> object.
        /// </summary>
        public TordeniaFeedbackConfigurationProvider()
        {
        }

        /// <summary>
        /// Populates a new instance of the <b>TordeniaFeedbackConfigurationProvider</b> class with the <paramref name="conn"/> as Connection.
        /// </summary>
        /// <param name="conn"></param>
        public TordeniaFeedbackConfigurationProvider(TordeniaDbConnection conn)
        {
            // The connection is only assigned here. The parameterless constructor leaves
            // Connection unset, and it must be set before use.
            Connection = conn;
        }
    }
}
