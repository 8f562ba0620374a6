/*
 * Maps a language code to the DI API BoSuppLangs value. The code is upper-cased before lookup, and
 * an empty or unlisted code falls back to English with a log entry.
 */
using Fensanix.Foundation.Diagnostics;
using System;
using System.Reflection;

namespace Fensanix.Foundation.Data.Sbo.Utilities
{
    internal static class SboCompanyLanguageHelper
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Gets the SBO company language enum.
        /// </summary>
        /// <param name="language"></param>
        /// <returns>BoSuppLangs</returns>
        public static SAPbobsCOM.BoSuppLangs GetSboCompanyLanguageEnum(string language)
        {
            // Null or empty input is logged at info level; unknown codes are logged as warnings
            // further down.
            if(String.IsNullOrEmpty(language))
            {
                s_log.InfoFormat("The language with code '{0}' is not supported. Returning 'BoSuppLangs.ln_English'.", language);
                return SAPbobsCOM.BoSuppLangs.ln_English;
            }

            // Upper-casing lets "nl" or "Nl" match "NL". Some entries use country codes rather
            // than language codes, such as "GB" for British English, "BR" for Brazilian
            // Portuguese, "CO" for Latin-American Spanish, "CZ" for Czech and "DK" for Danish.
            switch (language.ToUpper())
            {
                case "NL":
                    return SAPbobsCOM.BoSuppLangs.ln_Dutch;
                case "FR":
                    return SAPbobsCOM.BoSuppLangs.ln_French;
                case "ES":
                    return SAPbobsCOM.BoSuppLangs.ln_Spanish;
                case "CO":
                    return SAPbobsCOM.BoSuppLangs.ln_Spanish_La;
                case "EN":
                    return SAPbobsCOM.BoSuppLangs.ln_English;
                case "GB":
                    return SAPbobsCOM.BoSuppLangs.ln_English_Gb;
                case "DE":
                    return SAPbobsCOM.BoSuppLangs.ln_German;
                case "CN":
                    return SAPbobsCOM.BoSuppLangs.ln_Chinese;
                case "AR":
                    return SAPbobsCOM.BoSuppLangs.ln_Arabic;
                case "BR":
                    return SAPbobsCOM.BoSuppLangs.ln_Portuguese_Br;
                case "RU":
                    return SAPbobsCOM.BoSuppLangs.ln_Russian;
                case "TR":
                    return SAPbobsCOM.BoSuppLangs.ln_Turkish_Tr;
                case "CZ":
                    return SAPbobsCOM.BoSuppLangs.ln_Czech_Cz;
                case "DK":
                    return SAPbobsCOM.BoSuppLangs.ln_Danish;
                case "PL":
                    return SAPbobsCOM.BoSuppLangs.ln_Polish;
            }

            // Any code not in the switch, such as "IT", ends here and also yields English.
            s_log.WarnFormat("The language with code '{0}' is not supported. Returning 'BoSuppLangs.ln_English'.", language);
            return SAPbobsCOM.BoSuppLangs.ln_English;
        }
    }
}
