/*
 * Defines the Logex add-on object on top of SboAddOnMaster and passes the add-on name, UI
 * application and company to the base. Its one method, LocalizationNotFound, records each missing
 * localization key once per instance. For each new key it writes an XML skeleton, which has one
 * property and three language values. That skeleton is appended to a text file at a fixed path on
 * drive C. The method always returns false and sets the out properties to null.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using SAPbobsCOM;
using SAPbouiCOM;
using System;
using System.Globalization;
using System.Reflection;
using System.IO;
using System.Xml.Serialization;

namespace Fensanix.Sbo.Logex.AddOn
{
    /// <summary>
    /// Fensanix Logex GUI main class.
    /// </summary>
    public class TordeniaAddOn : SboAddOnMaster
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Used as a set of keys already reported. The values are always null.
        /// </summary>
        private TordeniaSortedDictionary<string, string> m_NotFoundLocalizations = new TordeniaSortedDictionary<string, string>();

        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaAddOn"/> class.
        /// </summary>
        /// <param name="addonName">Name of the addon.</param>
        /// <param name="application">The application.</param>
        [CLSCompliant(false)]
        public TordeniaAddOn(string addonName, SAPbouiCOM.Application application, SAPbobsCOM.Company company)
            : base(addonName, application, company)
        {
        }

        private bool LocalizationNotFound(CultureInfo culture, string locKey, out Fensanix.Foundation.Sbo.Globalization.DataObjects.LocalizationProperties locProps)
        {
            locProps = null;

            // A repeated key returns at once without writing, so each key is written at most once
            // per instance.
            if (this.m_NotFoundLocalizations.ContainsKey(locKey))
            {
                return false;
            }

            this.m_NotFoundLocalizations.Add(locKey, null);

            // Generovani kodu pro chybejici lokalizacni retezec
            var locKeyObj = new TordeniaLocalizationKey();
            locKeyObj.LocalizationKey = locKey;
            locKeyObj.ApplicationTypeCode = "SBOGUIAP";

            var locProp = new TordeniaLocalizationProperty();
            // The generated entry uses "?" as the property name and "CONVSTR" as the extension
            // code.
            locProp.LocalizationProperty = "?";
            locProp.ExtensionCode = "CONVSTR";

            var locVal = new TordeniaLocalizationValue();
            // English, Dutch and French entries are added, each holding that language's own name
            // as its text.
            locVal.LanguageCode = (int)BoSuppLangs.ln_English;
            locVal.LocalizationValue = "English";
            locProp.LocalizationValues.Add(locVal);

            locVal = new TordeniaLocalizationValue();
            locVal.LanguageCode = (int)BoSuppLangs.ln_Dutch;
            locVal.LocalizationValue = "Nederlands";
            locProp.LocalizationValues.Add(locVal);

            locVal = new TordeniaLocalizationValue();
            locVal.LanguageCode = (int)BoSuppLangs.ln_French;
            locVal.LocalizationValue = "Français";
            locProp.LocalizationValues.Add(locVal);

            locKeyObj.LocalizationProperties.Add(locProp);

            XmlSerializer ser = new XmlSerializer(locKeyObj.GetType());
            StringWriter writer = new StringWriter();

            XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
            // Mapping the empty prefix to the empty namespace stops the serializer from adding its
            // default xsi and xsd declarations to the root element.
            namespaces.Add("", "");
            ser.Serialize(writer, locKeyObj, namespaces);

            var xmlString = writer.ToString();
            // The +2 moves past the closing "?>" of the XML declaration, so only the element
            // markup is appended.
            var start = xmlString.IndexOf("?>") + 2;

            // AppendAllText creates the file if it is absent and adds no separator between
            // entries.
            File.AppendAllText(@"C:\MissingLocalizationKeys.txt", xmlString.Substring(start));

            // The method returns false here as it does for a repeated key, and locProps stays
            // null.
            return false;
        }
    }
}
