using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using System.Reflection;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    public class TordeniaQueryProvider : SboProvider
    {
        #region Variables

        /// <summary>
        /// The logger is taken from the declaring type, so log entries from this provider carry
        /// TordeniaQueryProvider as their source.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Constructors

        public TordeniaQueryProvider()
            : base()
        {
        }

        public TordeniaQueryProvider(TordeniaDbConnection conn)
            : base()
        {
            // Without a connection passed in, Connection keeps whatever the base class sets, and
            // queries run against that.
            this.Connection = conn;
        }

        #endregion

        public ISboRecordset GetLanguage(int languageCode)
        {
            string query = SboCommands.GetQueryGetUserLanguage(languageCode);
            // The rows of the language query are returned unchecked, and an empty result is not
            // treated as an error here.
            return SboRecordsetHelper.RunQuery(s_log, query, Connection);
        }
    }
}
