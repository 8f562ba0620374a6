/*
 * Reads every property record from the database as TordeniaProperty objects through the shared
 * internal business-object helper. No filter is applied, and the rows come back in the order given
 * by the ORDER BY clause built by SboCommands.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using System.Collections.ObjectModel;
using System.Reflection;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    public class TordeniaPropertyProvider : TordeniaUserTableMasterDataProvider<TordeniaProperty>
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public TordeniaPropertyProvider()
            : base()
        {
        }

        public TordeniaPropertyProvider(TordeniaDbConnection conn)
            : base()
        {
            Connection = conn;
        }

        /// <summary>
        /// Gets all defined properties from the database as objects
        /// </summary>
        /// <returns>Properties as objects</returns>
        public Collection<TordeniaProperty> GetPropertiesAsObjects()
        {
            Collection<TordeniaProperty> retVal = new Collection<TordeniaProperty>();

            //String formatting not necessary as no parameters are being used
            string where = "";
            // The order-by clause is built from both the culture and the DbTool of the connection,
            // so Connection must be set before this call.
            string orderBy = SboCommands.GetOrderByClauseProperties(Connection.DbCultureInfo, Connection.DbTool);

            // The helper fills retVal in place, so an empty result still returns an empty
            // collection rather than null.
            TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log, Connection, typeof(TordeniaProperty), where, orderBy, false, retVal);

            return retVal;
        }
    }
}
