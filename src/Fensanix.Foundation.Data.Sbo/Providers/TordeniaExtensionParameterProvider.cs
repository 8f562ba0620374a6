namespace Fensanix.Foundation.Data.Sbo.Providers
{
    using System.Collections.ObjectModel;
    using System.Reflection;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Foundation.Data.Sbo.Providers.Generics;
    using Fensanix.Foundation.Data.Sbo.Utilities;
    using Fensanix.Foundation.Diagnostics;

    /// <summary>
    /// This class provides access to TordeniaExtensionParameter data.
    /// </summary>
    public class TordeniaExtensionParameterProvider : TordeniaUserTableMasterDataProvider<TordeniaExtensionParameter>
    {
        /// <summary>
        /// The log instance.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The parameter set.
        /// </summary>
        private static string s_parameterSet = "DEFAULT"; // $NON-NLS$

        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaExtensionParameterProvider" /> class.
        /// </summary>
        public TordeniaExtensionParameterProvider()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaExtensionParameterProvider" /> class.
        /// </summary>
        /// <param name="conn">Assigned TordeniaDbConnection.</param>
        public TordeniaExtensionParameterProvider(TordeniaDbConnection conn)
        {
            // The parameter set is static, so it is shared across instances regardless of this
            // connection.
            Connection = conn;
        }

        /// <summary>
        /// Sets the parameter set.
        /// </summary>
        /// <value>The parameter set.</value>
        public static string ParameterSet
        {
            // The getter is private, so outside code can set the value but never read it.
            private get
            {
                return s_parameterSet;
            }

            set
            {
                // v2.5.0 a nem lesz ilyen állapot, amikor több Paraméter Szettet használunk
                // addig fixen a DEFAULT-ot használjuk konstans garanciával
                s_parameterSet = "DEFAULT";     // $NON-NLS$
            }
        }

        /// <summary>
        /// Gets the parameters.
        /// </summary>
        /// <param name="extensionCode">The extension code.</param>
        /// <returns>A recordset of the parameters of the extension.</returns>
        public ISboRecordset GetParameters(string extensionCode)
        {
            // The caller owns the returned recordset and must dispose it.
            var query = SboCommands.GetQueryGetParameter(extensionCode, ParameterSet, Connection.DbCultureInfo);
            var commandProvider = new TordeniaCommandProviderInternal(Connection);

            return commandProvider.RunQuery(query);
        }

        /// <summary>
        /// Gets the parameters as objects.
        /// </summary>
        /// <param name="extensionCode">The extension code.</param>
        /// <returns>Collection of TordeniaExtensionParameter BOs.</returns>
        public Collection<TordeniaExtensionParameter> GetParametersAsObjects(string extensionCode)
        {
            var parameters = new Collection<TordeniaExtensionParameter>();
            var whereClause = SboCommands.GetWhereClauseGetParametersOfExtension(extensionCode, ParameterSet, Connection.DbCultureInfo);
            var orderby = SboCommands.GetOrderByClauseGetParametersOfExtension(Connection.DbCultureInfo);
            // Results are ordered by the extension's order-by clause, so the collection keeps that
            // order.
            TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log, Connection, typeof(TordeniaExtensionParameter), whereClause, orderby, false, parameters);
            return parameters;
        }
    }
}
