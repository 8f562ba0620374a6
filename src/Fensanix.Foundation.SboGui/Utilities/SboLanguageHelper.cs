/*
 * Maps a UI API language value to a .NET CultureInfo by picking a culture name in a switch and
 * building the culture from that name. Several languages share one name, so their formats cannot
 * be told apart: Singapore and Cyprus English both use "en-GB". A language without a case is not
 * given a fallback culture. Instead it is reported as a FensanixException built through the class
 * logger, so callers must handle that exception or pass only mapped languages.
 */
using System;
using System.Globalization;
using System.Reflection;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.SboGui.Utilities
{
    /// <summary>
    /// Helper class for the SBO language codes
    /// </summary>
    public static class SboLanguageHelper
    {
        /// <summary>
        /// Used only by the default branch, which hands it to the error builder for unknown
        /// languages.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Get the culture info of the provided language enumerator
        /// </summary>
        /// <param name="language">The language of the SBO Application</param>
        /// <returns>The culture information of the provided language enumerator</returns>
        [CLSCompliant(false)]
        public static CultureInfo GetCultureInfo(SAPbouiCOM.BoLanguages language)
        {
            // Stays null only when no case matches, and the default branch throws first, so null
            // never reaches the CultureInfo constructor.
            string format = null;
            switch (language)
            {
                case SAPbouiCOM.BoLanguages.ln_Chinese://Chinese
                    format = "zh-CN";
                    break;
                case SAPbouiCOM.BoLanguages.ln_Czech_Cz://Czech
                    format = "cs-CZ";
                    break;
                case SAPbouiCOM.BoLanguages.ln_Danish://Danish
                    format = "da-DK";
                    break;
                case SAPbouiCOM.BoLanguages.ln_Dutch://Dutch
                    format = "nl-NL";
                    break;
                // US English is the only language mapped to en-US; the other English variants
                // below all take the British culture and its day-first date order.
                case SAPbouiCOM.BoLanguages.ln_English://English(US)
                    format = "en-US";
                    break;
                case SAPbouiCOM.BoLanguages.ln_English_Gb://English(GB)
                    format = "en-GB";
                    break;
                // Singapore English reuses en-GB rather than a Singapore-specific culture, so it
                // gets British date and number formats.
                case SAPbouiCOM.BoLanguages.ln_English_Sg://English(Singapore)
                    format = "en-GB";
                    break;
                case SAPbouiCOM.BoLanguages.ln_English_Cy://English(Cyprus)
                    format = "en-GB";
                    break;
                case SAPbouiCOM.BoLanguages.ln_Finnish://Finnish
                    format = "fi-FI";
                    break;
                case SAPbouiCOM.BoLanguages.ln_French://French
                    format = "fr-FR";
                    break;
                case SAPbouiCOM.BoLanguages.ln_German://German
                    format = "de-DE";
                    break;
                case SAPbouiCOM.BoLanguages.ln_Greek://Greek
                    format = "el-GR";
                    break;
                case SAPbouiCOM.BoLanguages.ln_Hebrew://Hebrew
                    format = "he-IL";
                    break;
                case SAPbouiCOM.BoLanguages.ln_Hungarian://Hungarian
                    format = "hu-HU";
                    break;
                case SAPbouiCOM.BoLanguages.ln_Italian://Italian
                    format = "it-IT";
                    break;
                case SAPbouiCOM.BoLanguages.ln_Japanese_Jp://Japanese
                    format = "ja-JP";
                    break;
                case SAPbouiCOM.BoLanguages.ln_Korean_Kr://Korean
                    format = "ko-KR";
                    break;
                case SAPbouiCOM.BoLanguages.ln_Norwegian://Norwegian
                    // Unlike the other entries, this is a bare language name with no country part.
                    format = "no";
                    break;
                case SAPbouiCOM.BoLanguages.ln_Polish://Polish
                    format = "pl-PL";
                    break;
                // Plain Portuguese maps to Portugal; the Brazilian variant below has its own
                // culture.
                case SAPbouiCOM.BoLanguages.ln_Portuguese://Portuguese
                    format = "pt-PT";
                    break;
                case SAPbouiCOM.BoLanguages.ln_Portuguese_Br://Portuguese(Br)
                    format = "pt-BR";
                    break;
                case SAPbouiCOM.BoLanguages.ln_Russian://Russian
                    format = "ru-RU";
                    break;
                case SAPbouiCOM.BoLanguages.ln_Serbian://Serbian
                    // Older culture names such as this one and "zh-CHT" must still exist on the
                    // machine, or the CultureInfo constructor throws.
                    format = "sr-SP-Latn";
                    break;
                case SAPbouiCOM.BoLanguages.ln_Slovak_Sk://Slovak
                    format = "sk-SK";
                    break;
                case SAPbouiCOM.BoLanguages.ln_Spanish://Spanish
                    format = "es-ES";
                    break;
                case SAPbouiCOM.BoLanguages.ln_Spanish_Ar://Spanish(Ar)
                    format = "es-AR";
                    break;
                // The Spanish(La) language takes the Colombian culture name, so it formats numbers
                // and dates as Colombia does.
                case SAPbouiCOM.BoLanguages.ln_Spanish_La://Spanish(La)
                    format = "es-CO";
                    break;
                case SAPbouiCOM.BoLanguages.ln_Spanish_Pa://Spanish(Pa)
                    format = "es-PA";
                    break;
                case SAPbouiCOM.BoLanguages.ln_Swedish://Swedish
                    format = "sv-SE";
                    break;
                case SAPbouiCOM.BoLanguages.ln_TrdtnlChinese_Hk://Traditional Chinese
                    format = "zh-CHT";
                    break;
                case SAPbouiCOM.BoLanguages.ln_Turkish_Tr://Turkish
                    format = "tr-TR";
                    break;
                case SAPbouiCOM.BoLanguages.ln_Ukrainian_Ua://Ukrainian
                    format = "uk-UA";
                    break;
                // Arabic is mapped to the Egyptian culture.
                case SAPbouiCOM.BoLanguages.ln_Arabic:
                    format = "ar-EG";
                    break;
                // Any language value without a case ends here, and no culture is returned.
                default:
                    throw new FensanixException(FensanixErrors.UnknownLanguage(s_log, language));
            }

            // Each call builds a new CultureInfo that is not read-only, so a caller may change its
            // separators without affecting later calls.
            return new CultureInfo(format);
        }
    }
}
