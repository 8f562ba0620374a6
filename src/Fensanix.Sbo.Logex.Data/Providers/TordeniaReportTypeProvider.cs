/*
 * Reads report types for display through one query. The constructor that takes a connection sets
 * Connection, which GetLocalizedReportTypes uses to run that query. The parameterless constructor
 * does not set it, so Connection has to be assigned before the call.
 */
using System.Globalization;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.ViewObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Report types (table TORDENIA_RPTY) the reports are assigned to.
    /// </summary>
    public class TordeniaReportTypeProvider : TordeniaUserTableMasterDataProvider<TordeniaReportType>
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public TordeniaReportTypeProvider()
        {
        }

        public TordeniaReportTypeProvider(TordeniaDbConnection conn)
        {
            Connection = conn;
        }

        /// <summary>
        /// Lists the report types (Code, Name) sorted by name.
        /// </summary>
        public TordeniaReportTypeView GetLocalizedReportTypes(CultureInfo cultureInfo)
        {
            // cultureInfo only reaches this log line. The query is built without it, so the rows
            // returned do not depend on the culture passed in.
            s_log.DebugFormat("Getting all localized report types for culture {0}", new object[] { cultureInfo });
            var sQuery = SboCommands.GetQueryGetReportTypesLocalized();
            return SboRecordsetHelper.RunQuery<TordeniaReportTypeView>(s_log, sQuery, Connection);
        }
    }
}
