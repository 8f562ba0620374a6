/*
 * Exposes one localized value per recordset row: the key and property it belongs to, its convertor
 * code, the value kept as text and its language. Column keys are literal strings matching the
 * query's column names.
 */
using System;
using System.Globalization;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Foundation.Data.Sbo.ViewObjects
{
    /// <summary>
    /// Localized values of the localization keys, as SboCommands.GetAllLocalizationData selects them.
    /// </summary>
    public class TordeniaLocalizationView
        : SboRecordsetWrapper
    {
        public TordeniaLocalizationView() { }

        public string LocalizationKey
        {
            get { return Convert.ToString(this["LocalizationKey"], CultureInfo.InvariantCulture); }
        }

        public string LocalizationProperty
        {
            get { return Convert.ToString(this["LocalizationProperty"], CultureInfo.InvariantCulture); }
        }

        public string ConvertorCode
        {
            get { return Convert.ToString(this["ConvertorCode"], CultureInfo.InvariantCulture); }
        }

        public string LocalizationValueAsString
        {
            get { return Convert.ToString(this["LocalizationValueAsString"], CultureInfo.InvariantCulture); }
        }

        public int LanguageCode
        {
            // Convert.ToInt32 with the invariant culture reads a value such as the text "3" as 3
            // under any thread culture, and turns null into 0.
            get { return Convert.ToInt32(this["LanguageCode"], CultureInfo.InvariantCulture); }
        }
    }
}
