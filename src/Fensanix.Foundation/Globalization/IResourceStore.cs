using System.Collections.Generic;
using System.Globalization;

namespace Fensanix.Foundation.Globalization
{
    /// <summary>
    /// Provides convenient access to the localized texts.
    /// </summary>
    public interface IResourceStore
    {
        /// <summary>
        /// This is the default culture, which is used when a particular
        /// localization is not requested.
        /// </summary>
        CultureInfo DefaultCulture { get; set; }

        #region Error methods

        /// <summary>
        /// Gets the error message for specific FensanixError.
        /// </summary>
        /// <param name="fensanixError">FensanixError (can be null)</param>
        /// <param name="culture">Language which should be used (can be null)</param>
        /// <returns>Error message</returns>
        string GetFensanixErrorMessage(FensanixError fensanixError, CultureInfo culture);

        /// <summary>
        /// Gets the error message for specific FensanixError.
        /// </summary>
        /// <param name="fensanixError">FensanixError (can be null)</param>
        /// <returns>Error message</returns>
        string GetFensanixErrorMessage(FensanixError fensanixError);

        #endregion

        #region GetValue methods

        /// <summary>
        /// Gets a localized value.
        /// </summary>
        /// <param name="localizationKey">Key to the localized text</param>
        /// <returns>Value for the key with the default language</returns>
        object GetValue(string localizationKey);
        /// <summary>
        /// Gets a localized value.
        /// </summary>
        /// <param name="localizationKey">Key to the localized text</param>
        /// <param name="culture">The language to be returned</param>
        /// <returns>Value for the key with the given language</returns>
        object GetValue(string localizationKey, CultureInfo culture);

        /// <summary>
        /// Gets a localized value.
        /// </summary>
        /// <typeparam name="T">The value must have this type!</typeparam>
        /// <param name="localizationKey">Key to the localized text</param>
        /// <returns>Value for the key with the default language</returns>
        T GetValue<T>(string localizationKey);
        /// <summary>
        /// Gets a localized value.
        /// </summary>
        /// <typeparam name="T">The value must have this type!</typeparam>
        /// <param name="localizationKey">Key to the localized text</param>
        /// <param name="culture">The language to be returned</param>
        /// <returns>Value for the key with the given language</returns>
        T GetValue<T>(string localizationKey, CultureInfo culture);

        #endregion

        #region GetPropertyValues methods

        /// <summary>
        /// Gets all the properties for a localization key 
        /// with the default culture.
        /// </summary>
        /// <param name="localizationKey">The key to the property values</param>
        /// <returns>Dictionary of available properties/values</returns>
        IDictionary<string, object> GetPropertyValues(string localizationKey);
        /// <summary>
        /// Gets all the properties for a localization key 
        /// with the given culture.
        /// </summary>
        /// <param name="localizationKey">The key to the properties</param>
        /// <param name="culture">The language to be returned</param>
        /// <returns>Dictionary of available properties/values</returns>
        IDictionary<string, object> GetPropertyValues(string localizationKey, CultureInfo culture);

        #endregion

        #region GetPropertyValue methods

        /// <summary>
        /// Returns one named property of the entry under localizationKey, the same entry whose
        /// properties GetPropertyValues returns as a dictionary. This overload takes no culture, so
        /// like the other lookups without one it is meant to use DefaultCulture. The contract does
        /// not say what is returned for an unknown key or property name.
        /// </summary>
        object GetPropertyValue(string localizationKey, string propertyName);
        /// <summary>
        /// Same lookup for an explicit culture. The error-message overloads state that their
        /// culture may be null, but this one makes no such promise.
        /// </summary>
        object GetPropertyValue(string localizationKey, string propertyName, CultureInfo culture);

        /// <summary>
        /// As with GetValue&lt;T&gt;, the stored value must already have type T. The contract does
        /// not say whether a mismatch throws or converts.
        /// </summary>
        T GetPropertyValue<T>(string localizationKey, string propertyName);
        /// <summary>
        /// Typed lookup for an explicit culture, under the same type rule as the overload without
        /// one.
        /// </summary>
        T GetPropertyValue<T>(string localizationKey, string propertyName, CultureInfo culture);

        #endregion

    }
}
