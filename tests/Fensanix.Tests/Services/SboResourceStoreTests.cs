/*
 * Lookup tests against a Store that fills the three data hooks of TordeniaResourceStoreBase in
 * code: convertors keyed by code, cultures keyed by the numbers 3 and 9, and localization rows
 * carrying a language number, key, property, value and convertor code. The tests see this data
 * only through GetValue and GetPropertyValue. They check which row wins, how a culture falls back
 * to en-US, how values are converted, and what happens to rows whose language or convertor is
 * unknown.
 */
using System.Globalization;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Sbo.Globalization;
using Fensanix.Foundation.Sbo.Globalization.DataObjects;
using Xunit;

namespace Fensanix.Tests.Services
{
    public class SboResourceStoreTests
    {
        private class Store : TordeniaResourceStoreBase
        {
            /// <summary>
            /// "APP" is the application code list handed to the base class, which passes it on to
            /// GetAllLocalizationData.
            /// </summary>
            public Store() : base(new[] { "APP" }) { }

            protected override void GetAllConvertors()
            {
                // Each convertor code maps to the assembly-qualified name of its convertor type;
                // STR and BOOL are the only codes defined.
                ExtensionData["STR"] = new ExtensionData { ExtensionCode = "STR", ExtensionType = typeof(SystemStringConvertor).AssemblyQualifiedName };
                ExtensionData["BOOL"] = new ExtensionData { ExtensionCode = "BOOL", ExtensionType = typeof(SystemBooleanConvertor).AssemblyQualifiedName };
            }

            protected override TordeniaDictionary<int, CultureInfo> GetAllCultures()
            {
                var cultures = new TordeniaDictionary<int, CultureInfo>();
                cultures[3] = CultureInfo.GetCultureInfo("en-US");
                cultures[9] = CultureInfo.GetCultureInfo("de-DE");
                return cultures;
            }

            protected override void GetAllLocalizationData(TordeniaDictionary<int, CultureInfo> cultures, string[] applicationCodes)
            {
                // The verbatim string holds a literal backslash-r-backslash-n, yet the lookup
                // returns Environment.NewLine, so the escapes are turned into a real line break.
                AddLocalizationProperty(cultures, 3, "Hello", "", @"Hello\r\nWorld", "STR");
                AddLocalizationProperty(cultures, 9, "Hello", "", "Hallo", "STR");
                // A second value for the same key and culture; the first one, Hallo, is kept.
                AddLocalizationProperty(cultures, 9, "Hello", "", "Servus", "STR");
                AddLocalizationProperty(cultures, 3, "Flag", "Visible", "True", "BOOL");
                // NOPE has no ExtensionData entry. The store is still built, and GetValue on
                // Broken throws.
                AddLocalizationProperty(cultures, 3, "Broken", "", "x", "NOPE");
                // Language 42 has no culture in GetAllCultures, so this row is dropped and Lost is
                // not found.
                AddLocalizationProperty(cultures, 42, "Lost", "", "never", "STR");
            }
        }

        [Fact]
        public void Lookup_UsesCultureThenEnglishAndConverts()
        {
            var store = new Store();
            var german = CultureInfo.GetCultureInfo("de-DE");

            Assert.Equal("Hallo", store.GetValue("Hello", german));              // first value kept
            Assert.Equal("Hello" + System.Environment.NewLine + "World", store.GetValue("Hello", CultureInfo.GetCultureInfo("en-US")));
            // BOOL turns the text True into a boolean true, returned as object.
            Assert.Equal(true, store.GetPropertyValue("Flag", "Visible", german)); // falls back to en-US
            Assert.Null(store.GetValue("Lost", german));                          // language without culture dropped
        }

        [Fact]
        public void Lookup_WithUnknownConvertorCode_Throws()
        {
            var store = new Store();
            Assert.Throws<FensanixException>(() => store.GetValue("Broken", CultureInfo.GetCultureInfo("en-US")));
        }
    }
}
