/*
 * Loads localization data from the database into the resource store base class through three
 * overrides. One maps user language codes to .NET cultures, one reloads the convertor extensions
 * into ExtensionData, and one passes every localization row for the given application codes to
 * AddLocalizationProperty along with a code-to-culture map. Each override opens its own connection
 * from TordeniaDbConnectionMgr.GI and disposes both the connection and the view it reads. Views
 * are read forward with EoF and MoveNext.
 */
using System;
using System.Globalization;
using System.Reflection;

using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.ViewObjects;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Sbo.Globalization;
using Fensanix.Foundation.Sbo.Globalization.DataObjects;
using Fensanix.Foundation.Data.Sbo.Globalization.ViewObjects;
using Fensanix.Foundation.Sbo.Globalization.ViewObjects;
using Fensanix.Foundation.Sbo.Globalization.ResourceExtensions;



namespace Fensanix.Foundation.Data.Sbo.Globalization
{
	public class TordeniaResourceStore : TordeniaResourceStoreBase, Fensanix.Foundation.Data.Sbo.Providers.ITordeniaDbConnectionProvider
	{

		string m_sboConnectionString;
		/// <summary>
		/// Holds the provider given to the constructor, or this store itself when none is given, so
		/// it is not null after construction.
		/// </summary>
		Fensanix.Foundation.Data.Sbo.Providers.ITordeniaDbConnectionProvider m_dbConnectionProvider;
		/// <summary>
		/// Constructor overload without the connection string
		/// </summary>
		public TordeniaResourceStore(string[] applicationCodes, Fensanix.Foundation.Data.Sbo.Providers.ITordeniaDbConnectionProvider dbConnProv, System.Globalization.CultureInfo defaultCulture)
			: this(applicationCodes, null, dbConnProv, defaultCulture)
		{}
		/// <summary>
		/// Constructor overload without the connection provider
		/// </summary>
		public TordeniaResourceStore(string[] applicationCodes, string connectionString, System.Globalization.CultureInfo defaultCulture)
			: this(applicationCodes, connectionString, null, defaultCulture)
		{}

		/// <summary>
		/// Both public overloads forward here, each passing null for the connection string or for
		/// the provider; the culture passed in becomes the base DefaultCulture.
		/// </summary>
		private TordeniaResourceStore(string[] applicationCodes, string connectionString, Fensanix.Foundation.Data.Sbo.Providers.ITordeniaDbConnectionProvider dbConnProv, System.Globalization.CultureInfo defaultCulture)
			: base(applicationCodes)
		{
			m_sboConnectionString = connectionString;
			m_dbConnectionProvider = dbConnProv ?? this;
			base.DefaultCulture = defaultCulture;
		}
		protected override TordeniaDictionary<int, CultureInfo> GetAllCultures()
		{
			TordeniaDictionary<int,CultureInfo> result = new TordeniaDictionary<int,CultureInfo>();
			using (TordeniaDbConnection tordeniaDBConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.User,null,null))
			{
				Fensanix.Foundation.Data.Sbo.Providers.TordeniaUserLanguageProvider lProvider = new Data.Sbo.Providers.TordeniaUserLanguageProvider();
				using (TordeniaUserLanguageView lView = (TordeniaUserLanguageView)lProvider.GetAllUserLanguages(tordeniaDBConn))
				{
					while (!lView.EoF)
					{
						// A language without a culture name cannot become a CultureInfo. It is
						// logged and left out of the result rather than stopping the load, and the
						// view still advances below.
						if (String.IsNullOrEmpty(lView.CultureName))
						{
							s_log.ErrorFormat("GetAllCultures - The language with code '{0}' has no culture name! This language is not used!", lView.Code);
						}
						else
						{
							// The name must be one CultureInfo recognises; an unknown name throws
							// here and ends the whole load.
							CultureInfo ci = new CultureInfo(lView.CultureName);
							result.Add(lView.Code, ci);
						}
						lView.MoveNext();
					}
				}
			}
			return result;
		}
		protected override void GetAllConvertors()
		{
			// GetAllCultures reads user languages on a User connection, but the extension and
			// localization reads use an Admin connection.
			using (TordeniaDbConnection tordeniaDBConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Admin,null,null))
			{
				// Cleared first so a repeated load replaces the convertor entries instead of
				// adding to those left by an earlier call.
				ExtensionData.Clear();
				using (Fensanix.Foundation.Data.Sbo.ViewObjects.TordeniaExtensionView lView =
					new Data.Sbo.Providers.TordeniaExtensionProvider(tordeniaDBConn).GetLocalizedExtensionsOfType(null, "CONVERT") as Fensanix.Foundation.Data.Sbo.ViewObjects.TordeniaExtensionView)
				{
					while (!lView.EoF)
					{
						ExtensionData ext = new ExtensionData();
						ext.ExtensionCode = lView.Code;
						ext.ExtensionType = lView.Type;
						ext.ExtensionTypeCode = lView.ExtensionTypeCode;
						ExtensionData.Add(lView.Code, ext);
						lView.MoveNext();
					}
				}
			}
		}
		protected override void GetAllLocalizationData(TordeniaDictionary<int, CultureInfo> cultures, string[] applicationCodes)
		{
			using (TordeniaDbConnection tordeniaDBConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Admin,null,null))
			{
				Fensanix.Foundation.Data.Sbo.Providers.TordeniaLocalizationKeyProvider lkprovider = new Data.Sbo.Providers.TordeniaLocalizationKeyProvider(tordeniaDBConn);
				using (TordeniaLocalizationView lView = lkprovider.GetAllLocalizationData(applicationCodes))
				{
					while (!lView.EoF)
					{
						// Hands over the row's language code, key, property, string value and
						// convertor code, together with the cultures map for this load.
						AddLocalizationProperty(cultures, lView.LanguageCode, lView.LocalizationKey, lView.LocalizationProperty, lView.LocalizationValueAsString, lView.ConvertorCode);
						lView.MoveNext();
					}
				}
			}
		}

		private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

	}
}
