using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using System.Collections.ObjectModel;
using System.Reflection;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    /// <summary>
    /// Provider for the valid values of parameters, loaded by internal key.
    /// </summary>
    public class TordeniaParameterValidValuesProvider : TordeniaDataInternalKeyProvider<TordeniaParameterValidValues>
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public TordeniaParameterValidValuesProvider()
            : base()
        {
        }

        public TordeniaParameterValidValuesProvider(TordeniaDbConnection conn)
            : base()
        {
            Connection = conn;
        }

        /// <summary>
        /// Gets all valid values for a given parameter code
        /// </summary>
        /// <param name="parameterCode">Parameter code</param>
        /// <returns>Collection of valid values</returns>
        public Collection<TordeniaParameterValidValues> GetAllParameterValidValues(string parameterCode)
        {
            // An unknown parameter code gives an empty collection, never null.
            Collection<TordeniaParameterValidValues> retVal = new Collection<TordeniaParameterValidValues>();

            //String formatting not necessary as code of parameter is stored as string and serves as the key
            string where = SboCommands.GetWhereClauseGetParametersValidValuesOfExtension(parameterCode, Connection.DbCultureInfo);

            GetBOsByWhereClause(typeof(TordeniaParameterValidValues), where, null, false, retVal);

            return retVal;
        }

        /// <summary>
        /// Gets valid value of a given parameter
        /// </summary>
        /// <param name="parameterCode">Parameter code</param>
        /// <param name="parameterValidValue">Parameter valid value</param>
        /// <returns>Business Object TordeniaParameterValidValues or null</returns>
        public TordeniaParameterValidValues GetParameterValidValue(string parameterCode, string parameterValidValue)
        {
            TordeniaParameterValidValues tordeniaParameterValidValues = null;

            // The query only locates the internal key, and the business object is then loaded by
            // that key in a second read.
            string query = SboCommands.GetQueryGetParameterValidValue(parameterCode, parameterValidValue, Connection.DbCultureInfo);

            using (var record = SboRecordsetHelper.RunQuery(s_log, query, Connection, null))
            {
                // Only the first row is used. When no row matches, the method returns null.
                if (!record.EoF)
                {
                    tordeniaParameterValidValues = GetBO(record.GetTypedValue<int>("InternalKey"));
                }
            }

            return tordeniaParameterValidValues;
        }
    }
}
