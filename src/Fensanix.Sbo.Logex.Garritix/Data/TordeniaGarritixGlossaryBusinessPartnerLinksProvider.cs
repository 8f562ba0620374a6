/*
 * Loads and validates the links between a glossary and business partners, which are kept as
 * business objects identified by an internal key. GetBusinessPartners builds a where clause from
 * the glossary code and the connection's database culture. It then has a shared helper load the
 * matching records into a new collection. CheckBusinessPartner runs the base class checks on one
 * link and turns any collected errors into a single exception that names the record's internal
 * key. Both methods work through the connection held by the base provider.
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
    public class TordeniaGarritixGlossaryBusinessPartnerLinksProvider : TordeniaDataInternalKeyProvider<TordeniaGarritixGlossaryBusinessPartners>
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaGarritixGlossaryBusinessPartnerLinksProvider"/> class.
        /// </summary>
        public TordeniaGarritixGlossaryBusinessPartnerLinksProvider()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaGarritixGlossaryBusinessPartnerLinksProvider"/> class.
        /// </summary>
        /// <param name="conn">Database connection</param>
        public TordeniaGarritixGlossaryBusinessPartnerLinksProvider(TordeniaDbConnection conn)
            : base(conn)
        {
        }

        /// <summary>
        /// Checks the business partners.
        /// </summary>
        /// <param name="bo">The BO.</param>
        public void CheckBusinessPartner(TordeniaGarritixGlossaryBusinessPartners bo)
        {
            Collection<FensanixError> errors = new Collection<FensanixError>();            
            // The base check reports problems through the errors collection, which the next step
            // reads back.
            base.CheckBO(errors, bo, false);

            if (FensanixErrorHelper.HasErrors(errors))
            {
                // All collected errors go into one exception labelled with the business object
                // type and the link's internal key; when the collection holds no errors, the
                // method simply returns.
                throw new FensanixException(FensanixErrors.ErrorUpdatingBO(s_log, typeof(TordeniaGarritixGlossaryBusinessPartners).ToString(), Convert.ToString(bo.InternalKey), errors));
            }
        }

        /// <summary>
        /// Gets the business partners.
        /// </summary>
        /// <param name="glossaryCode">The glossary code.</param>
        public Collection<TordeniaGarritixGlossaryBusinessPartners> GetBusinessPartners(string glossaryCode)
        {
            s_log.DebugFormat("Getting business partners for glossary with code '{0}'", glossaryCode);

            Collection<TordeniaGarritixGlossaryBusinessPartners> ret = new Collection<TordeniaGarritixGlossaryBusinessPartners>();

            // The glossary code and the connection's database culture both feed the generated
            // clause that selects this glossary's partner links.
            string whereClause = SboCommands.GetWhereClauseGetBusinessPartners(glossaryCode, base.Connection.DbCultureInfo);
            // The helper fills ret in place, so a glossary with no partner links yields an empty
            // collection rather than null.
            TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log, base.Connection, typeof(TordeniaGarritixGlossaryBusinessPartners), whereClause, null, false, ret);

            return ret;
        }
    }
}
