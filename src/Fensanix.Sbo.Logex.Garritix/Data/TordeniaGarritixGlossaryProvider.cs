using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Garritix.Data.BusinessObjects;
using System.Reflection;
using System.Globalization;

namespace Fensanix.Sbo.Logex.Garritix.Data
{
    /// <summary>
    /// Master data provider for glossaries, which also exposes the query text that lists a
    /// glossary's linked records.
    /// </summary>
    public class TordeniaGarritixGlossaryProvider : TordeniaUserTableMasterDataProvider<TordeniaGarritixGlossary>
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaGarritixGlossaryProvider"/> class.
        /// </summary>
        public TordeniaGarritixGlossaryProvider()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaGarritixGlossaryProvider"/> class.
        /// </summary>
        /// <param name="conn">Database connection</param>
        public TordeniaGarritixGlossaryProvider(TordeniaDbConnection conn)
            : base(conn)
        {
        }

        /// <summary>
        /// Gets the query get all items.
        /// </summary>
        /// <param name="Code">The code.</param>
        /// <param name="cultureInfo">The culture info.</param>
        public static string GetQueryGetAllItems(string Code, CultureInfo cultureInfo)
        {
            // This returns query text only and runs nothing. It is static, so the caller must
            // supply the culture, typically the connection's DbCultureInfo.
            return SboCommands.GetQueryGetAllItems(Code, cultureInfo);
        }

        /// <summary>
        /// Gets the query get all business partners.
        /// </summary>
        /// <param name="Code">The code.</param>
        /// <param name="cultureInfo">The culture info.</param>
        public static string GetQueryGetAllBusinessPartners(string Code, CultureInfo cultureInfo)
        {
            // Business partner listing is built by SboCommands.GetQueryGetAllCustomers. The result
            // is query text for the caller to run.
            return SboCommands.GetQueryGetAllCustomers(Code, cultureInfo);
        }
    }
}
