/*
 * Supplies the base resource store with data read from the database: the cultures of the user
 * languages, the extensions of type "CONVERT" used as converters, and the localized key and
 * property values for the store's application codes. Each override opens its own connection
 * through TordeniaDbConnectionMgr, walks a forward-only view with MoveNext until EoF, and disposes
 * the view and the connection through using blocks. The constructors take either a connection
 * provider or a connection string.
 */
using System;
using System.Globalization;
using System.Transactions;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.ViewObjects;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Sbo.Globalization.DataObjects;
using Fensanix.Foundation.Sbo.Globalization;

namespace Fensanix.Foundation.Data.Sbo.Globalization
{
    public class TordeniaResourceStore : TordeniaResourceStoreBase, ITordeniaDbConnectionProvider
    {
        //..Log
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region Class Members

        /// <summary>
        /// Set from the connection-string constructor and null when a provider is passed instead.
        /// </summary>
        private string m_sboConnectionString;
        /// <summary>
        /// Falls back to this instance when no provider is passed, so it is never null after
        /// construction.
        /// </summary>
        private ITordeniaDbConnectionProvider m_dbConnectionProvider;

        #endregion

        #region Constructors

        public TordeniaResourceStore(string[] applicationCodes, ITordeniaDbConnectionProvider dbConnProv, CultureInfo defaultCulture)
            : this( applicationCodes, null, dbConnProv, defaultCulture )
        {
        }

        public TordeniaResourceStore( string[] applicationCodes, string connectionString, CultureInfo defaultCulture )
            : this( applicationCodes, connectionString, null, defaultCulture )
        {
        }

        /// <summary>
        /// Both public constructors end here, with exactly one of connectionString and dbConnProv
        /// supplied; DefaultCulture is assigned after the base constructor has stored the
        /// application codes.
        /// </summary>
        private TordeniaResourceStore( string[] applicationCodes, string connectionString, ITordeniaDbConnectionProvider dbConnProv, CultureInfo defaultCulture )
            : base( applicationCodes )
        {
            this.m_sboConnectionString = connectionString;
            this.m_dbConnectionProvider = dbConnProv ?? this;
            DefaultCulture = defaultCulture;
        }

        #endregion

        #region Class Methods

        /// <summary>
        /// Builds a map from user language code to CultureInfo. Languages without a culture name
        /// are logged and left out of the map. This call opens a Direct connection, while the other
        /// two loaders open a Default one.
        /// </summary>
        protected override TordeniaDictionary<int, CultureInfo> GetAllCultures()
        {
            TordeniaDictionary<int, CultureInfo> retDict = new TordeniaDictionary<int, CultureInfo>();

            using ( TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection( TordeniaDbConnectionType.Direct, null, null ) )
            {
                TordeniaUserLanguageProvider userLanguageProvider = new TordeniaUserLanguageProvider();
                using ( TordeniaUserLanguageView userLanguageView = userLanguageProvider.GetAllUserLanguages( dbConn ) )
                {
                    while ( !userLanguageView.EoF )
                    {
                        if ( String.IsNullOrEmpty( userLanguageView.CultureName ) )
                        {
                            s_log.ErrorFormat( "GetAllCultures - The language with code '{0}' has no culture name! This language is not used!", userLanguageView.Code );
                        }
                        else
                        {
                            // An unknown culture name makes the CultureInfo constructor throw,
                            // which ends the whole load.
                            CultureInfo ci = new CultureInfo( userLanguageView.CultureName );
                            retDict.Add( userLanguageView.Code, ci );
                        }
                        userLanguageView.MoveNext();
                    }
                    //..We have the complete language list avaliable. EoF is true
                }
            }

            return retDict;
        }

        /// <summary>
        /// The ExtensionData cache is cleared before reloading, so a repeated call rebuilds it from
        /// the database rather than adding to stale entries. Entries are keyed by extension code.
        /// </summary>
        protected override void GetAllConvertors()
        {
            using ( TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection( TordeniaDbConnectionType.Default, null, null ) )
            {
                ExtensionData.Clear();

                TordeniaExtensionProvider extProv = new TordeniaExtensionProvider( dbConn );
                using ( TordeniaExtensionView convertors = extProv.GetLocalizedExtensionsOfType( null, "CONVERT" ) )
                {
                    while ( !convertors.EoF )
                    {
                        ExtensionData ed = new ExtensionData();

                        ed.ExtensionCode = convertors.Code; ;
                        ed.ExtensionType = convertors.Type;
                        ed.ExtensionTypeCode = convertors.ExtensionTypeCode;

                        ExtensionData.Add( convertors.Code, ed );

                        convertors.MoveNext();
                    }
                    //..We ran out of convertors. EoF is true
                }
            }
        }
        
        /// <summary>
        /// Each localization row is handed to AddLocalizationProperty together with the cultures
        /// map, such as the one GetAllCultures builds, and carries its language code, key,
        /// property, value text and converter code.
        /// </summary>
        protected override void GetAllLocalizationData( TordeniaDictionary<int, CultureInfo> cultures, string[] applicationCodes )
        {
            using ( TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection( TordeniaDbConnectionType.Default, null, null ) )
            {
                TordeniaLocalizationKeyProvider locKeysProv = new TordeniaLocalizationKeyProvider( dbConn );
                using ( TordeniaLocalizationView locales = locKeysProv.GetAllLocalizationData( applicationCodes ) )
                {
                    while ( !locales.EoF )
                    {
                        AddLocalizationProperty( cultures, locales.LanguageCode, locales.LocalizationKey, locales.LocalizationProperty, locales.LocalizationValueAsString, locales.ConvertorCode );
                        locales.MoveNext();
                    }
                    //..We ran out of locales. EoF is true
                }
            }
        }

        #endregion
    }
}
