using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Sbo.Globalization.DataObjects;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Utilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Linq;
using Fensanix.Foundation.Globalization;

namespace Fensanix.Foundation.Sbo.Globalization
{

    /// <summary>
    /// Resource store base class used by modules to store and get localization data
    /// </summary>
    public abstract class TordeniaResourceStoreBase : IResourceStore
    {

        /// <summary>
        /// These keys must match the keys used when the texts are loaded. Error texts are looked up
        /// as "Error." plus the numeric error code.
        /// </summary>
        private static class Definitions
        {

            /// <summary>
            /// Prefix for localization key with type of Error.
            /// </summary>
            public const string PREFIX_LOC_KEY_ERROR = "Error.";

            /// <summary>
            /// Localization key with type of Error that should be used when 
            /// producing final message from localized FensanixError.
            /// </summary>
            public const string LOC_KEY_ERROR_MESSAGE = "Error.Error";

            /// <summary>
            /// Localization key with type of Error - text before list of inner errors.
            /// </summary>
            public const string LOC_KEY_INNER_ERRORS_TEXT = "Error.InnerErrorsText";


            /// <summary>
            /// Returns culture information to be used when not found localization for current culture.
            /// </summary>
            static public CultureInfo CULTURE_INFO_WHEN_NO_TRANSLATION_FOUND = CultureInfo.GetCultureInfo("en-US");


        }


        /// <summary>
        /// A callback that gets called when a LocalizationProperties object isn't found for a certain CultureInfo 
        /// and LocalizationKey.
        /// </summary>
        public delegate bool LocalizationNotFoundDelegate(CultureInfo culture, string localizationKey, out LocalizationProperties localizationProperties);


        /// <summary>
        /// Consulted only after the requested culture has keys but none for the given key. When it
        /// returns true, its properties are used as if they had been found.
        /// </summary>
        public LocalizationNotFoundDelegate OnLocalizationNotFound;


        /// <summary>
        /// Field declaration with persistent log.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);


        /// <summary>
        /// Indicator if the localization data are loaded.
        /// </summary>
        private bool m_localizationDataLoaded = false;


        /// <summary>
        /// Codes applications for loading localization data.
        /// </summary>
        private readonly string[] m_applicationCodes;


        /// <summary>
        /// DefaultCulture is taken from the thread that constructs the store, not from the thread
        /// that later reads. Data is not loaded here; it loads on the first lookup.
        /// </summary>
        public TordeniaResourceStoreBase(string[] applicationCodes)
        {
            m_applicationCodes = applicationCodes;
            DefaultCulture = Thread.CurrentThread.CurrentCulture;

            m_convertors = new TordeniaDictionary<string, IConvertor>();
            ExtensionData = new TordeniaDictionary<string, ExtensionData>();
            m_localizationDataLoaded = false;
        }


        /// <summary>
        /// Maps convertor code to extension data. GetConvertor needs an entry here for every
        /// convertor code a stored value uses.
        /// </summary>
        protected TordeniaDictionary<string, ExtensionData> ExtensionData { get; }


        /// <summary>
        /// Function load the convertors.
        /// </summary>
        protected abstract void GetAllConvertors();


        /// <summary>
        /// Adds one raw value under language, key and property. A language with no mapped culture
        /// is skipped with a warning. For a duplicate property, the first value added is kept and
        /// later ones are ignored. The value is stored unconverted; conversion happens on first
        /// read.
        /// </summary>
        protected void AddLocalizationProperty(TordeniaDictionary<int, CultureInfo> cultures, int languageCode, string localizationKey, string localizationProperty, string localizationValueAsString, string convertorCode)
        {
            CultureInfo cultureInfo;
            if (cultures.TryGetValue(languageCode, out cultureInfo))
            {
                if (s_log.IsDebugEnabled && ConfigMgr.GI.DebugLocalization) s_log.DebugFormat("FillData - CultureInfo '{0}' found for SBO language with code '{1}'", cultureInfo, languageCode);
            }
            else
            {
                s_log.WarnFormat("FillData - No CultureInfo found for SBO language with code '{0}'", languageCode);
                return; //continue on to the next language
            }

            LocalizationKeys localizationKeys;
            // Requires m_cultures to exist already, so this must only run during
            // FillInternalLocalizationData.
            if (m_cultures.TryGetValue(cultureInfo, out localizationKeys))
            {
                if (ConfigMgr.GI.DebugLocalization) s_log.DebugFormat("FillData - Localization keys found for cultureInfo '{0}'", cultureInfo);
            }
            else
            {
                if (ConfigMgr.GI.DebugLocalization) s_log.DebugFormat("FillData - Creating new localization key dictionary for culture '{0}'.", cultureInfo);
                localizationKeys = new LocalizationKeys();
                m_cultures.Add(cultureInfo, localizationKeys);
            }

            Validate.IsNotNull(localizationKeys, "LocalizationKeys");
            LocalizationProperties localizationProperties;
            if (localizationKeys.TryGetValue(localizationKey, out localizationProperties))
            {
                if (s_log.IsDebugEnabled && ConfigMgr.GI.DebugLocalization) s_log.DebugFormat("FillData - Localization properties found for localization key '{0}'", localizationKey);
            }
            else
            {
                if (s_log.IsDebugEnabled && ConfigMgr.GI.DebugLocalization) s_log.DebugFormat("FillData - Creating new dictionary of localization properties for localization key '{0}'", localizationKey);
                localizationProperties = new LocalizationProperties();
                localizationKeys.Add(localizationKey, localizationProperties);
            }

            Validate.IsNotNull(localizationProperties, "LocalizationProperties");
            LocalizationValue value;
            // First value wins. Load order therefore decides which of two rows for the same
            // property survives.
            if (localizationProperties.TryGetValue(localizationProperty, out value))
            {
                s_log.WarnFormat("Localization Value '{0}' already added to the dictionary. The old value is kept.", value);
                return;
            }
            else
            {
                if (s_log.IsDebugEnabled && ConfigMgr.GI.DebugLocalization) s_log.DebugFormat("FillData - Adding new localization value '{1}' for localization property '{0}'", localizationProperty, localizationValueAsString);
                value = new LocalizationValue();
                value.NotConvertedValueAsString = localizationValueAsString;
                value.ConvertorCode = convertorCode;
                localizationProperties.Add(localizationProperty, value);
            }
        }


        /// <summary>
        /// Function load the localization data from the database.
        /// </summary>
        protected abstract void GetAllLocalizationData(TordeniaDictionary<int, CultureInfo> cultures, string[] applicationCodes);


        /// <summary>
        /// Maps language codes to cultures. A language missing from this map has its texts dropped
        /// during loading.
        /// </summary>
        protected abstract TordeniaDictionary<int, CultureInfo> GetAllCultures();


        /// <summary>
        /// Fill the localization data.
        /// </summary>
        private void FillInternalLocalizationData()
        {
            // Convertors are gathered first, and m_cultures is created before
            // GetAllLocalizationData. AddLocalizationProperty writes into m_cultures and would
            // fail on null otherwise.
            GetAllConvertors();
            TordeniaDictionary<int, CultureInfo> cultures = GetAllCultures();
            m_cultures = new TordeniaDictionary<CultureInfo, LocalizationKeys>();
            GetAllLocalizationData(cultures, m_applicationCodes);
        }


        private readonly TordeniaDictionary<string, IConvertor> m_convertors;
        private IConvertor GetConvertor(string convertorCode)
        {
            IConvertor convertor;
            // Creation and caching happen under one lock, so two threads never both create and add
            // a convertor for the same code.
            lock (m_convertors) //Prevent from multithreading-created convertors
            {
                if (m_convertors.TryGetValue(convertorCode, out convertor))
                {
                    s_log.DebugFormat("GetConvertor - Convertor '{0}' found in the cache for convertor with code '{1}'", convertor, convertorCode);
                }
                else
                {
                    s_log.DebugFormat("GetConvertor - No convertor found for convertor with code '{0}'. Trying to get the convertor type from the cache.", convertorCode);
                    ExtensionData extensionData;
                    // An unknown code throws rather than returning null, so a value with a bad
                    // convertor code fails on read, not at load.
                    if (!ExtensionData.TryGetValue(convertorCode, out extensionData))
                        throw new FensanixException(FensanixErrors.ConvertorWithSboCodeNotFound(s_log, convertorCode));

                    // Type.GetType returns null for an unresolved name. Outside the calling
                    // assembly and mscorlib, the name must be assembly-qualified.
                    Type type = Type.GetType(extensionData.ExtensionType);
                    if (type == null)
                        throw new FensanixException(FensanixErrors.ConvertorTypeCouldNotBeCreated(s_log, extensionData.ExtensionType));

                    convertor = (IConvertor)Activator.CreateInstance(type);
                    s_log.DebugFormat("GetConvertor - Convertor '{0}' created for convertor with code '{1}' and adding to cache.", convertor, convertorCode);
                    m_convertors.Add(convertorCode, convertor);
                }
            }

            return convertor;
        }


        private void LoadLocalizationDataIfNeeded()
        {
            // Double-checked lock: the flag is set only after filling succeeds. If loading throws,
            // the flag stays false and the next lookup tries again.
            if (!m_localizationDataLoaded)
                lock (this)
                {
                    if (m_localizationDataLoaded)
                        return;
                    FillInternalLocalizationData();
                    m_localizationDataLoaded = true;
                }
        }


        #region Methods - Get Localization Errors/Message

        /// <summary>
        /// Gets the localized message of a fensanix error.
        /// </summary>
        /// <param name="fensanixError">The fensanix error.</param>
        /// <param name="culture">The culture.</param>
        /// <returns></returns>
        public string GetFensanixErrorMessage(FensanixError fensanixError, CultureInfo culture)
        {
            return FensanixErrorHelper.FensanixErrorAsLocalizedString(fensanixError, LocalizeFensanixErrorFunction, LocalizeInnerErrorTextFunction, culture);
        }


        public string GetFensanixErrorMessage(FensanixError fensanixError)
        {
            return GetFensanixErrorMessage(fensanixError, DefaultCulture);
        }

        #endregion
        

        #region Methods - Existing Get Value, Get Value and Get Property Value - use the new ones in the framework itself

        public CultureInfo DefaultCulture { get; set; }


        public object GetValue(string localizationKey)
        {
            return GetValue(localizationKey, DefaultCulture);
        }


        public object GetValue(string localizationKey, CultureInfo culture)
        {
            // The plain value of a key is the property with the empty name "".
            return GetPropertyValue(localizationKey, "", culture);
        }


        public T GetValue<T>(string localizationKey)
        {
            return (T)GetValue(localizationKey);
        }


        public T GetValue<T>(string localizationKey, CultureInfo culture)
        {
            return (T)GetValue(localizationKey, culture);
        }


        //Get all the property values for a certain localization key and the default culture.
        /// <summary>
        /// Gets all the property values.
        /// </summary>
        /// <param name="localizationKey">The localization key.</param>
        /// <returns></returns>
        public IDictionary<string, object> GetPropertyValues(string localizationKey)
        {
            return GetPropertyValues(localizationKey, DefaultCulture);
        }


        //Get all the property values for a certain localization key and a certain localization culture.
        /// <summary>
        /// Gets all the property values.
        /// </summary>
        /// <param name="localizationKey">The localization key.</param>
        /// <param name="culture">The culture.</param>
        /// <returns></returns>
        public IDictionary<string, object> GetPropertyValues(string localizationKey, CultureInfo culture)
        {
            TordeniaDictionary<string, Object> propertyValues = new TordeniaDictionary<string, object>();

            Validate.IsNotNull(localizationKey, "LocalizationKey");
            Validate.IsNotNull(culture, "LocalizationCulture");

            LocalizationProperties localizationProperties;
            //Use the culture to try and get the localization properties for a certain localization key. If none are found, use the default culture 'en-US'.
            if (!GetLocalizationProperties(culture, localizationKey, null, out localizationProperties))
                if (!GetLocalizationProperties(Definitions.CULTURE_INFO_WHEN_NO_TRANSLATION_FOUND, localizationKey, null, out localizationProperties)) //No error fallback to english
                    return null;

            //Go through all the localization properties for a certian localization key and get their values. TordeniaDictionary<string, LocalizationValue>.
            foreach (string localizationProperty in localizationProperties.Keys)
            {
                object localizedValue;

                //Use the culture to try and get the localized value for a certian localization key, a certian localization property and the collected localization properties.
                if (!GetLocalizedValue(culture, localizationKey, localizationProperty, localizationProperties, out localizedValue))
                {
                    s_log.WarnFormat("GetPropertyValues - The localization value could not be found for localization key '{0}', localization property '{1}' and culture '{2}'. This is normally not possible.", localizationKey, localizationProperty, culture);
                    localizedValue = null;
                }

                propertyValues.Add(localizationProperty, localizedValue);
            }

            return propertyValues;
        }


        //Get one property value for a certain localization key, a certain localization property and the default culture.
        /// <summary>
        /// Gets the property value.
        /// </summary>
        /// <param name="localizationKey">The localization key.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns></returns>
        public object GetPropertyValue(string localizationKey, string propertyName)
        {
            return GetPropertyValue(localizationKey, propertyName, DefaultCulture);
        }


        //Get one property value for a certain localization key, a certain localization property and a certian localization culture.
        /// <summary>
        /// Gets the property value.
        /// </summary>
        /// <param name="localizationKey">The localization key.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="culture">The culture.</param>
        /// <returns></returns>
        public object GetPropertyValue(string localizationKey, string propertyName, CultureInfo culture)
        {
            Validate.IsNotNull(localizationKey, "LocalizationKey");
            Validate.IsNotNull(propertyName, "LocalizationPropertyName");
            Validate.IsNotNull(culture, "LocalizationCulture");

            object localizedValue;

            //Use the culture parameter to try and get a localized value for the given localization key and localization property.
            if (!GetLocalizedValue(culture, localizationKey, propertyName, null, out localizedValue))
                return null;

            return localizedValue;
        }


        public T GetPropertyValue<T>(string localizationKey, string propertyName)
        {

            return (T)GetPropertyValue(localizationKey, propertyName);
        }


        public T GetPropertyValue<T>(string localizationKey, string propertyName, CultureInfo culture)
        {
            return (T)GetPropertyValue(localizationKey, propertyName, culture);
        }

        #endregion


        #region Methods - Derived Methods


		/// <summary>
        /// Gets the localization culture keys.
        /// </summary>
        /// <param name="cultureInfo">The culture info.</param>
        /// <param name="localizationKeys">The localization keys.</param>
        /// <returns></returns>
        private bool GetLocalizationKeys(CultureInfo cultureInfo, out LocalizationKeys localizationKeys)
        {
            LoadLocalizationDataIfNeeded();

            if (m_cultures.TryGetValue(cultureInfo, out localizationKeys))
                return true;
            else
            {
                s_log.InfoFormat("No localization keys found for cultureInfo '{0}'", cultureInfo);
                return false;
            }
        }


        /// <summary>
        /// Gets the localization culture properties.
        /// </summary>
        /// <param name="culture">The culture.</param>
        /// <param name="localizationKey">The localization key.</param>
        /// <param name="localizationKeys">The localization keys.</param>
        /// <param name="localizationProperties">The localization properties.</param>
        /// <returns></returns>
        private bool GetLocalizationProperties(CultureInfo culture, string localizationKey, LocalizationKeys localizationKeys, out LocalizationProperties localizationProperties)
        {
            LoadLocalizationDataIfNeeded();

            localizationProperties = null;

            // A caller that passes keys skips the culture lookup and searches only the given keys.
            if (localizationKeys == null)
                if (!GetLocalizationKeys(culture, out localizationKeys))
                    return false;

            if (localizationKeys.TryGetValue(localizationKey, out localizationProperties))
                return true;

            // The callback is reached only when the culture has keys but lacks this key. A culture
            // with no keys at all returns false earlier.
            if (OnLocalizationNotFound != null)
                if (OnLocalizationNotFound(culture, localizationKey, out localizationProperties))
                    return true;

            s_log.InfoFormat("No localization properties found for localization key '{1}' and cultureInfo '{0}'", culture, localizationKey);
            return false;
        }


        /// <summary>
        /// Gets the localization culture localization value.
        /// </summary>
        /// <param name="culture">The culture.</param>
        /// <param name="localizationKey">The localization key.</param>
        /// <param name="localizationProperty">The localization property.</param>
        /// <param name="localizationProperties">The localization properties.</param>
        /// <param name="value">The value.</param>
        /// <returns>If the specified localization value can be found.</returns>
        private bool GetLocalizationValue(CultureInfo culture, string localizationKey, string localizationProperty, LocalizationProperties localizationProperties, out LocalizationValue value)
        {
            LoadLocalizationDataIfNeeded();

            value = null;

            // When properties are supplied, culture and key are used only for logging, and the
            // en-US retry in GetLocalizedValue searches the same properties again.
            if (localizationProperties == null)
            {
                LocalizationKeys localizationKeys;
                if (!GetLocalizationKeys(culture, out localizationKeys))
                    return false;

                if (!GetLocalizationProperties(culture, localizationKey, localizationKeys, out localizationProperties))
                    return false;
            }

            if (localizationProperties.TryGetValue(localizationProperty, out value))
            {
                return true;
            }

            s_log.InfoFormat("No localization value found for localization property '{2}', localization key '{1}' and cultureInfo '{0}'", culture, localizationKey, localizationProperty);
            return false;
        }


        /// <summary>
        /// Gets the localized value.
        /// </summary>
        /// <param name="culture">The culture.</param>
        /// <param name="localizationKey">The localization key.</param>
        /// <param name="localizationProperty">The localization property.</param>
        /// <param name="localizationProperties">The localization properties.</param>
        /// <param name="value">The value.</param>
        /// <returns>If the specified localized value can be found.</returns>
        private bool GetLocalizedValue(CultureInfo culture, string localizationKey, string localizationProperty, LocalizationProperties localizationProperties, out object value)
        {
            LocalizationValue localizationValue;

            // The requested culture is tried first, then en-US. The first hit is the one
            // converted.
            if (GetLocalizationValue(culture, localizationKey,
                                     localizationProperty, localizationProperties,
                                     out localizationValue)
                ||
                GetLocalizationValue(Definitions.CULTURE_INFO_WHEN_NO_TRANSLATION_FOUND,
                                     localizationKey,
                                     localizationProperty,
                                     localizationProperties,
                                     out localizationValue))
            {
                value = GetValue(localizationValue);
                return true;
            }

            value = null;
            return false;
        }


        private object GetValue(LocalizationValue value)
        {
            if (!value.ValueConverted)
            {
                IConvertor convertor = GetConvertor(value.ConvertorCode);
                value.ConvertedValue = convertor.ConvertStringToObject(value.NotConvertedValueAsString);
                // Turns the literal four characters \r\n stored in the text into a real line
                // break. Non-string and empty results are left as they are.
                if (value.ConvertedValue is string && !string.IsNullOrEmpty(value.ConvertedValue as string))
                { value.ConvertedValue = value.ConvertedValue.ToString().Replace(@"\r\n", Environment.NewLine); }
                s_log.DebugFormat("GetValue - Value converted '{0}'", value);
            }

            return value.ConvertedValue;
        }

        #endregion


        #region Methods - For Exceptions

        /// <summary>
        /// Callback function for localizing a fensanix error for the errors from Fensanix.Foundation.
        /// </summary>
        /// <param name="error">The error.</param>
        /// <param name="cultureInfo">The culture info.</param>
        /// <returns></returns>
        private string LocalizeFensanixErrorFunction(FensanixError error, CultureInfo cultureInfo)
        {
            const string prefix = "Error.";

            // The error code is formatted invariantly so the key stays the same in every culture.
            // For example, code 60001 gives "Error.60001".
            string localizationKey = prefix + error.ErrorCode.ToString(CultureInfo.InvariantCulture);
            string errorLocalizationText = GetValue<string>(Definitions.LOC_KEY_ERROR_MESSAGE, cultureInfo);

            if (errorLocalizationText == null)
            {
                s_log.WarnFormat("No localization found for the key '{0}'. Using the default error text '{1}'.", Definitions.LOC_KEY_ERROR_MESSAGE, "Error {0}: {1}");
                errorLocalizationText = "Error {0}: {1}";
            }

            string format = GetValue<string>(localizationKey, cultureInfo);
            if (format == null)
            {
                s_log.WarnFormat("No localization found for the fensanix error with code '{0}'. Using the default error text '{1}'.", error.ErrorCode, error.DefaultFormat);
                format = error.DefaultFormat;
            }

            try
            {
                List<object> parameters = new List<object>(error.GetParameters());
                // Five nulls are appended so a translated format may use up to five more
                // placeholders than the error supplies. For example, with 2 parameters, {4}
                // renders empty instead of throwing.
                parameters.AddRange(new object[5]);

                // The outer template receives the error code as {0} and the formatted text as {1}.
                // The fallback template is "Error {0}: {1}".
                return string.Format(errorLocalizationText, error.ErrorCode, string.Format(format, parameters.ToArray()));
            }
            catch
            {
                // fallback to displaying localized text and error parameters
                var parameters = error.GetParameters();
                var parameterStrings = new string[parameters.Length];
                for (int i = 0; i < parameters.Length; i++)
                {
                    parameterStrings[i] = Convert.ToString(parameters[i]);
                }

                // Reached when either format call throws, such as on a malformed template or a
                // placeholder beyond the padding. The raw format is shown with its parameters
                // joined after " § ".
                return string.Format(errorLocalizationText, error.ErrorCode, format + " § " + string.Join(", ", parameterStrings));
            }
            
        }


        /// <summary>
        /// Callback function for localizing fensanix error inner errors text.
        /// </summary>
        /// <param name="numberOfInnerErrors">The number of inner errors.</param>
        /// <param name="cultureInfo">The culture info.</param>
        /// <returns></returns>
        private string LocalizeInnerErrorTextFunction(int numberOfInnerErrors, CultureInfo cultureInfo)
        {
            // The translation receives the inner error count as {0}. For example, 3 gives "3 inner
            // error(s):" with the default text.
            return string.Format((GetValue<string>(Definitions.LOC_KEY_INNER_ERRORS_TEXT, cultureInfo) ?? "{0} inner error(s):"), numberOfInnerErrors);
        }

        #endregion


        #region Members

        //key -> 1 Culture -> * localization values
        private TordeniaDictionary<CultureInfo, LocalizationKeys> m_cultures;


        #endregion
        
    }

}
