using System.Globalization;
using System.Reflection;
using Fensanix.Foundation;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo.ViewObjects;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    /// <summary>
    /// Provider class for the CRUD operations of the TordeniaUserLanguge business object.
    /// </summary>
    public class TordeniaUserLanguageProvider : Generics.SboUserLanguageProvider<TordeniaUserLanguage>
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Create a new instance of a TordeniaUserLanguageProvider.
        /// </summary>
        public TordeniaUserLanguageProvider()
        {
        }

        /// <summary>
        /// Create a new instance of a TordeniaUserLanguageProvider.
        /// </summary>
        public TordeniaUserLanguageProvider(TordeniaDbConnection conn)
        {
            Connection = conn;
        }

        /// <summary>
        /// Convert object from sbo to TordeniaUserLanguage.
        /// </summary>
        /// <param name="obj">SboObject to be converted.</param>
        /// <returns>The converted TordeniaUserLanguage business object.</returns>
        protected override TordeniaUserLanguage ConvertSboObjectToBO(object obj)
        {
            // A null native object converts to null rather than throwing.
            if (obj == null)
            {
                return null;
            }

            Validate.IsNotNull(obj, "SboObject");
            // The object must implement IUserLanguages, so the type check runs before the cast.
            Validate.IsOfType(obj, "SboObject", typeof(SAPbobsCOM.IUserLanguages));
            return new TordeniaUserLanguage((SAPbobsCOM.IUserLanguages)obj);
        }

        /// <summary>
        /// Get all user language settings of all users.
        /// </summary>
        /// <returns>UserLanguage view</returns>
        public TordeniaUserLanguageView GetAllUserLanguages()
        {
            // This overload uses the provider's own connection. The other overload lets the caller
            // query through a different connection.
            return GetAllUserLanguages(this.Connection);
        }

        /// <summary>
        /// Get all user language settings of all users.
        /// </summary>
        /// <returns>UserLanguage view</returns>
        public TordeniaUserLanguageView GetAllUserLanguages(TordeniaDbConnection conn)
        {
            var cmdProvider = new TordeniaCommandProviderInternal(conn);
            // Unlike the other queries here, this one is built without the database culture.
            var queryString = SboCommands.GetQueryGetAllUserLanguages();
            return cmdProvider.RunQuery<TordeniaUserLanguageView>(queryString);
        }

        /// <summary>
        /// Gets the culture info for the given language code or returns null if the culture info cannot be found.
        /// </summary>
        /// <param name="languageCode">The code of the culture info.</param>
        /// <returns>The queried culture info if it could be found, null in other cases.</returns>
        public CultureInfo GetCultureInfo(int languageCode)
        {
            // The business object is disposed as soon as its culture name has been read.
            using (TordeniaUserLanguage userLanguageBo = this.GetBO(languageCode))
            {
                if (userLanguageBo == null)
                {
                    s_log.InfoFormat("No culture info found for languagecode '{0}'", languageCode);
                    return null;
                }

                // Null is returned only for a missing record. An unknown culture name makes the
                // CultureInfo constructor throw, and a null name does too.
                return new CultureInfo(userLanguageBo.CultureName);
            }
        }

        /// <summary>
        /// Get language code by it's short name 
        /// </summary>
        /// <param name="shortName">User language culture name ex. en-us or bg-bg</param>
        /// <param name="dbConn">database connection</param>
        /// <returns>User language code</returns>
        public int GetLanguageCode( string shortName, TordeniaDbConnection dbConn)
        {
            // The short name is a culture name such as en-us or bg-bg.
            var queryString = SboCommands.GetLanguageCodeByShortName(shortName, dbConn.DbCultureInfo);

            using (ISboRecordset rec = SboRecordsetHelper.RunQuery(s_log, queryString, dbConn))
            {
                int commandRecordCount = rec.RecordCount;

                // A short name with no match throws instead of returning a default code.
                if (commandRecordCount < 1)
                {
                    throw new FensanixException(FensanixErrors.LanguageNotFoundWithCode(s_log, 0));
                }

                // Only one Code is read, so if several rows match the short name, the others are
                // ignored.
                return rec.GetTypedValue<int>("Code");

            }

        }

    }
}
