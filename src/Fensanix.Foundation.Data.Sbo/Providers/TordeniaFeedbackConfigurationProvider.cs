#region UsedNamespaces

using System.Reflection;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;

#endregion UsedNamespaces

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    /// <summary>
    /// Type-specific provider class for TordeniaFeedbackConfiguration BO.
    /// </summary>
    public class TordeniaFeedbackConfigurationProvider : TordeniaUserTableMasterDataProvider<TordeniaFeedbackConfiguration>
    {
        #region logging
        /// <summary>
        /// Provider for the feedback configuration user table. SaveFeedbackDataToDatabase reads its
        /// first record to decide whether feedback is stored at all.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #region constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        public TordeniaFeedbackConfigurationProvider()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="conn">XS database connection to database with TordeniaFeedbackConfiguration object.</param>
        public TordeniaFeedbackConfigurationProvider(TordeniaDbConnection conn)
        {
            // All loads and saves go through this connection.
            this.Connection = conn;
        }
        #endregion
    }
}
