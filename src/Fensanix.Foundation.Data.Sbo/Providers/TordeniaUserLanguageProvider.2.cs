/*
 * Accesses SAP Business One user languages. It wraps their COM objects as TordeniaUserLanguage,
 * lists all languages through a query view, and maps a language code to a .NET CultureInfo or a
 * short name to a language code.
 */
using System.Globalization;
using System.Reflection;
using Fensanix.Foundation.Common.Settings;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Base;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo.ViewObjects;
using Fensanix.Foundation.Diagnostics;
using SAPbobsCOM;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.Utilities.Messages;
using Fensanix.Foundation.Data.Common.ViewObjects;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    public class TordeniaUserLanguageProvider :
        SboUserLanguageProvider<TordeniaUserLanguage>
    {
        static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public TordeniaUserLanguageProvider()
        {
        }

        public TordeniaUserLanguageProvider(TordeniaDbConnection conn)
        {
            Connection = conn;
        }

        #region data converters

        /// <summary>
        /// Null yields null; any other object must implement IUserLanguages before it is wrapped.
        /// </summary>
        protected override TordeniaUserLanguage ConvertSboObjectToBO(object obj)
        {
            if (obj == null)
                return null;

            Validate.IsNotNull(obj, "SboObject");
            Validate.IsOfType(obj, "SboObject", typeof(IUserLanguages));
            return new TordeniaUserLanguage((IUserLanguages)obj);
        }

        #endregion

        #region TordeniaUserLanguage        

        public TordeniaUserLanguageView GetAllUserLanguages()
        {
            return GetAllUserLanguages(Connection);
        }

        /// <summary>
        /// Runs against the connection passed in rather than the provider's own; the parameterless
        /// overload passes Connection.
        /// </summary>
        public TordeniaUserLanguageView GetAllUserLanguages(TordeniaDbConnection conn)
        {
            var provider = new TordeniaCommandProviderInternal(conn);

            TordeniaUserLanguageView result = provider.RunQuery<TordeniaUserLanguageView>(SboCommands.GetQueryGetAllUserLanguages());

            return result;
        }        

        /// <summary>
        /// Loads the language business object by code and disposes it on return. A missing language
        /// is logged at info level and returns null. A CultureName that .NET does not recognise
        /// makes the CultureInfo constructor throw CultureNotFoundException.
        /// </summary>
        public CultureInfo GetCultureInfo(int languageCode)
        {
            using (TordeniaUserLanguage KODO = GetBO(languageCode))
            {
                if (KODO == null)
                {
                    s_log.InfoFormat("No culture info found for languagecode '{0}'", languageCode);
                    return null;
                }
                return new CultureInfo(KODO.CultureName);
            }
        }

        /// <summary>
        /// Looks the language up by short name on the given connection, whose culture info also
        /// builds the query. With no row it throws a FensanixException instead of returning a
        /// sentinel value; otherwise it returns the Code column as an int.
        /// </summary>
        public int GetLanguageCode(string shortName, TordeniaDbConnection dbConn)
        {
            string query = SboCommands.GetLanguageCodeByShortName(shortName, dbConn.DbCultureInfo);

            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, dbConn))
            {
                if (rs.RecordCount < 1)
                {
                    throw new FensanixException(FensanixErrors.LanguageNotFoundWithCode(s_log, 0));
                }
                return rs.GetTypedValue<int>(@"Code");
            }
        }
        #endregion
    }
}
