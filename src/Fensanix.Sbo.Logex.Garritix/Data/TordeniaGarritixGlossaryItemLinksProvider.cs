/*
 * Loads and validates the links between a glossary and items, which are kept as business objects
 * identified by an internal key. GetItems turns a glossary code into a where clause, using the
 * connection's database culture. It then fills a fresh collection with the matching records
 * through a shared helper. CheckItems runs the base provider's checks on one link and raises a
 * single exception that carries every error found. Both methods rely on the connection held by the
 * base provider.
 */
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Garritix.Data.BusinessObjects;
using System;
using System.Reflection;
using System.Collections.ObjectModel;
using Fensanix.Foundation;
using FensanixErrors = Fensanix.Foundation.Data.Sbo.FensanixErrors;

namespace Fensanix.Sbo.Logex.Garritix.Data
{
    public class TordeniaGarritixGlossaryItemLinksProvider : TordeniaDataInternalKeyProvider<TordeniaGarritixGlossaryItems>
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaGarritixGlossaryItemLinksProvider"/> class.
        /// </summary>
        public TordeniaGarritixGlossaryItemLinksProvider()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaGarritixGlossaryItemLinksProvider"/> class.
        /// </summary>
        /// <param name="conn">Database connection</param>
        public TordeniaGarritixGlossaryItemLinksProvider(TordeniaDbConnection conn)
            : base(conn)
        {
        }

        /// <summary>
        /// Checks the items.
        /// </summary>
        /// <param name="bo">The BO.</param>
        public void CheckItems(TordeniaGarritixGlossaryItems bo)
        {
            Collection<FensanixError> errors = new Collection<FensanixError>();
            // Problems found by the base check accumulate in the errors collection instead of
            // stopping at the first one.
            base.CheckBO(errors, bo, false);

            if (FensanixErrorHelper.HasErrors(errors))
            {
                // The exception message identifies the failing link by its business object type
                // name and internal key, and includes every error gathered.
                throw new FensanixException(FensanixErrors.ErrorUpdatingBO(s_log, typeof(TordeniaGarritixGlossaryItems).ToString(), Convert.ToString(bo.InternalKey), errors));
            }
        }

        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <param name="glossaryCode">The glossary code.</param>
        public Collection<TordeniaGarritixGlossaryItems> GetItems(string glossaryCode)
        {
            s_log.DebugFormat("Getting items for glossary with code '{0}'", glossaryCode);

            Collection<TordeniaGarritixGlossaryItems> ret = new Collection<TordeniaGarritixGlossaryItems>();

            // The clause restricts the query to links of the given glossary and is built with the
            // database culture taken from the connection.
            string whereClause = SboCommands.GetWhereClauseGetItems(glossaryCode, base.Connection.DbCultureInfo);
            TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log, base.Connection, typeof(TordeniaGarritixGlossaryItems), whereClause, null, false, ret);

            // The collection is created here and only filled by the helper, so the caller always
            // receives a non-null collection, which is empty when nothing matches.
            return ret;
        }
    }
}
