/*
 * Reads the packaging-type rows stored for one item transactional info key. The provider builds a
 * where clause and an order-by clause, then a shared helper fills a collection with the matching
 * business objects. Queries read the culture from base.Connection, so a connection must be set
 * before any read.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using System.Collections.ObjectModel;
using System.Reflection;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Reads the packaging types stored for one batch record.
    /// </summary>
    public class TordeniaItemTransactionalPackagingTypeProvider : TordeniaDataInternalKeyProvider<TordeniaItemTransactionalPackagingType>
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public TordeniaItemTransactionalPackagingTypeProvider()
            : base()
        {
        }

        /// <summary>
        /// Sets base.Connection after the base constructor runs; the parameterless constructor
        /// leaves the connection to the base.
        /// </summary>
        public TordeniaItemTransactionalPackagingTypeProvider(TordeniaDbConnection conn)
            : base()
        {
            base.Connection = conn;
        }




        /// <summary>
        /// Rows are sorted by quantity, descending when orderQuantityDesc is true; no match returns
        /// an empty collection, never null.
        /// </summary>
        public Collection<TordeniaItemTransactionalPackagingType> GetTransactionalPackagingTypes(int itriKey, bool orderQuantityDesc = false)
        {
            s_log.DebugFormat("Getting transactional packaging types for item with itri key '{0}'", itriKey);
            Collection<TordeniaItemTransactionalPackagingType> boCollection = new Collection<TordeniaItemTransactionalPackagingType>();
            // Filters on itriKey, with the value formatted for the connection's database culture.
            string whereClause = SboCommands.GetWhereClauseGetTransactionalPackagingTypes(itriKey, base.Connection.DbCultureInfo);
            // Depends only on the flag, not on the connection, so it needs no culture.
            string orderByClause = SboCommands.GetOrderByClauseGetTransactionalPackagingTypes(orderQuantityDesc);
            // The helper adds rows into boCollection in place and returns nothing used here.
            TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log, base.Connection, typeof(TordeniaItemTransactionalPackagingType), whereClause, orderByClause, false, boCollection);
            return boCollection;
        }

    }
}
