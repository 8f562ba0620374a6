/*
 * Builds signed plain-text license files and reads them back into license rows, and also loads a
 * list of license types from XML. Generation turns each request into a new row filled from a
 * template, signs a fixed key=value text of that row, wraps that same text and the signature
 * between marker lines, writes one file per request to a fresh temporary folder and zips the
 * folder. Loading runs a line-based state machine over that layout and splits the composite
 * hardware field back into three separate fields. The composite field must be merged before the
 * text is built, because the signed text includes it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BxLibCore;
using TxDataSets;
using TxExtensionModulesBoImpl.TxLicensingBOImplementations;
using TxExtensionModulesBoImpl.TxLicensingModule;

namespace Fensanix.Foundation.Licensing {
    /// <summary>
    /// a kisegito osztaly, amiben csupa ujrahasznositott es a tesztelhetoseg miatt duplikalt kodreszletek vannak
    /// </summary>
    static internal class BxInternalHelper
    {
        #region license file format constants
        /// <summary>
        /// Internal names for a license types file and a private key setting; nothing in this class
        /// reads them.
        /// </summary>
        internal const string BX_LICTYPES_FILE = "bxlicensetypes.xml";
        internal const string BX_LICPRIVATEKEY = "licenseprivatekey";

        /// <summary>
        /// Marker lines framing a license file: the start marker, then the tagged key=value lines,
        /// then the signature marker, the wrapped signature lines, and the end marker.
        /// </summary>
        private const string BX_LICFILE_START       = "---Bx License---";
        private const string BX_LICFILE_END         = "---Bx License End---";
        private const string BX_LICFILE_SIGNATURESTART = "-Signature-";

        /// <summary>
        /// Used both to write and to parse ExpirationDate and StartDate, so the two sides must stay
        /// the same.
        /// </summary>
        private const string BX_LICFILE_DATEFORMAT = "yyyy-MM-dd";

        //license properties
        private const string BX_LICFILETAG_LICENSESETNAME       = "LicenseSetName";
        private const string BX_LICFILETAG_Description          = "Description";
        private const string BX_LICFILETAG_ExpirationDate       = "ExpirationDate";
        private const string BX_LICFILETAG_StartDate            = "StartDate";
        private const string BX_LICFILETAG_HardwareAndOtherKeys = "HardwareAndOtherKeys";
        private const string BX_LICFILETAG_Version              = "Version";
        /// <summary>
        /// Holds the same text as BX_LICFILETAG_LicenseVersion: the writer emits that one and the
        /// loader matches this one, and a round trip works only because the strings are equal.
        /// </summary>
        private const string BX_LICFILETAG_LicenseFormatVersion = "LicenseVersion";
        private const string BX_LICFILETAG_NumberOfUsers        = "NumberOfUsers";
        private const string BX_LICFILETAG_NumberOfEmployees    = "NumberOfEmployees";
        private const string BX_LICFILETAG_NumberOfTerminals    = "NumberOfTerminals";
        private const string BX_LICFILETAG_ModuleTokenList      = "ModuleTokenList";
        private const string BX_LICFILETAG_SignatureKeyID       = "SignatureKeyID";

        private const string BX_LICFILETAG_LicenseVersion       = "LicenseVersion";

        //license version constant
        private const string BX_LICENSE_VERSION_1_0             = "v1.0";

        /// <summary>
        /// Loader states in the order a well-formed file moves through them; End stops the read
        /// loop.
        /// </summary>
        private enum BxLicenseFileReadStates { SeekingStart, TaggedPart, SignaturePart, End }
        #endregion

        #region license generation

        /// <summary>
        /// Method for generating licenses. Each generated license is written as a signed text file
        /// with the filled out "HardwareAndOtherKeys" field, and all of them are packed into a zip file
        /// </summary>
        /// <param name="genRequest">License generation request information</param>
        /// <param name="licSettings">Gloabal settings for generation, loaded from configuration and application variables</param>
        /// <param name="isGenerating">'StartDate' field of the licenses are the current date?</param>
        /// <param name="startDate">'StartDate' field of the licenses when not generating with the current date</param>
        /// <param name="saveFile">license will be written into this file</param>
        internal static void GenerateBxLicense(
            GeneratorLicenseRequestParams genRequest,
            LicenseGeneratorSettings licSettings,
            bool isGenerating,
            DateTime startDate,
            string saveFile)
        {
            // save and work on files in a temporary folder
            string tempFolder = GetTempDirectory();

            // Each request yields one signed file; a request whose code has no template throws
            // before the zip is created.
            foreach (RequestRec req in genRequest.Requests)
            {
                // find related license template
                TxDataSets.TxDataSet.LicenseSetsRow template = licSettings.GetLicenseForCode(req.LicenseSetCode);
                if (template == null)
                {
                    throw new Exception("Template is null, cannot find for code: " + req.LicenseSetCode);
                }

                TxDataSets.TxDataSet.LicenseSetsRow row = TxDataSets.TxDataSet.Me.LicenseSets.NewLicenseSetsRow();

                // For license codes starting with "BXTC", a non-empty web server key replaces the
                // hardware key, and the installation and system fields are left empty, so the
                // merged field reads "ISH,<webkey>,,".
                bool isWebServerHwKeyUsed = req.LicenseSetCode.StartsWith("BXTC") && !String.IsNullOrEmpty(genRequest.WebServerHardwareKey);

                row.LicensedHardwareKeyTrans = isWebServerHwKeyUsed ? genRequest.WebServerHardwareKey : genRequest.HardwareKey;
                row.LicensedInstallationIDTrans = isWebServerHwKeyUsed ? string.Empty : genRequest.InstallNumber;
                row.LicensedSystemTrans = isWebServerHwKeyUsed ? string.Empty : genRequest.SystemNumber;

                row.Code = template.Code;
                row.Description = template.Description;
                row.ModuleTokenList = template.ModuleTokenList;
                row.NumberOfUsers = req.Quantity;
                row.NumberOfEmployees = req.EmployeeQuantity;
                // Any server request gets 999 terminals; that value is above zero, so
                // CreateTextualRepresentation always switches server licenses to the newer format
                // with employee and terminal lines.
                row.NumberOfTerminals = req.IsServerLicense ? 999 : req.TerminalQuantity; // Server has no limit
                row.StartDate = isGenerating ? DateTime.Now : startDate;
                row.ExpirationDate = req.Expiration;
                row.Version = 1000;

                // Must come before the export: signing merges the hardware field and may raise
                // LicenseFormatVersion, and the export rebuilds the same text from those settled
                // values, so the file holds exactly the text that was signed.
                SignLicense(row, licSettings.KeyID, licSettings.PrivateKey);

                string txt = LicenseSetExportToText(row);
                // The text is built and signed with "\n" endings, and only the written file uses
                // "\r\n"; the loader reads with ReadLine, which removes either ending.
                txt = txt.Replace("\n", "\r\n");
                // Gives names like CODE-INSTALLID-yyyyMMdd_license.txt; for a web server license
                // the installation ID is empty, giving CODE--yyyyMMdd_license.txt. Because append
                // is false, an existing file with the same name is overwritten.
                string fileName = row.Code + "-" + row.LicensedInstallationIDTrans + "-" + row.StartDate.ToString("yyyyMMdd") + "_license.txt";

                StreamWriter sw = new StreamWriter(Path.Combine(tempFolder, fileName), false);
                sw.Write(txt);
                sw.Close();
            }

            // Pack all the licenses into the save file
            ZipFiles(tempFolder, saveFile);
        }
        /// <summary>
        /// Makes a new folder with a random name under the system temp path, so each generation run
        /// zips only the files written in that run.
        /// </summary>
        private static String GetTempDirectory()
        {
            string path;
            path = Path.GetRandomFileName();
            path = Path.Combine(Path.GetTempPath(), path);
            Directory.CreateDirectory(path);
            return path;
        }
        private static void ZipFiles(string sourceDir, string outputZip)
        {
            using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile())
            {
                // Directory.GetFiles returns paths that already include sourceDir, which is
                // absolute, so the Path.Combine below returns each path unchanged.
                string[] licenses = Directory.GetFiles(sourceDir);
                foreach (string license in licenses)
                {
                    // An empty directory-in-archive puts every license at the root of the zip.
                    zip.AddFile(Path.Combine(sourceDir, license), String.Empty);
                }
                zip.Save(outputZip);
            }
        }

        /// <summary>
        /// Signs the textual representation of the license and stores the signature in the license.
        /// The document specifying the license txt file format defines exactly what is signed.
        /// </summary>
        private static void SignLicense(TxDataSets.TxDataSet.LicenseSetsRow lic, string keyID, string privateKey)
        {
            // The key ID is set before the text is built, because the signed text ends with the
            // SignatureKeyID line.
            lic.SignatureKeyID = keyID;
            MergeHardwareAndOtherKeysIntoField(lic);
            lic.Signature = TxLicensingCryptUtil.SignData(CreateTextualRepresentation(lic), privateKey);
        }

        /// <summary>
        /// Export license set to text file
        /// </summary>
        private static string LicenseSetExportToText(TxDataSets.TxDataSet.LicenseSetsRow lic)
        {
            // Merges again, so the exported HardwareAndOtherKeys line matches the three separate
            // fields even when this method is called without signing first.
            MergeHardwareAndOtherKeysIntoField(lic);

            string s = "";
            // tagged part
            s += BX_LICFILE_START + "\n";
            {
                s += CreateTextualRepresentation(lic);
            }
            s += BX_LICFILE_SIGNATURESTART + "\n";
            // signature part
            {
                s += WrapSignatureTextForExport(lic.Signature);
            }
            s += BX_LICFILE_END + "\n";

            return s;
        }

        // szetvalasztva hogy jobban lehessen tesztelni
        private static void MergeHardwareAndOtherKeysIntoField(TxDataSets.TxDataSet.LicenseSetsRow lic)
        {
            // Produces "ISH,hw,install,system"; SplitHardwareAndOtherKeysToBxTransientFields
            // reverses it by removing the prefix and splitting on commas, so a comma inside any of
            // the three values would shift the parts.
            lic.HardwareAndOtherKeys =
                BX_HWFIELDCOMPOSITEPREFIX +
                lic.LicensedHardwareKeyTrans + "," +
                lic.LicensedInstallationIDTrans + "," +
                lic.LicensedSystemTrans;
        }
        /// <summary>
        /// Generates a custom formatted text from a license set. This is used for signature checking for import and export files
        /// </summary>
        private static string CreateTextualRepresentation(TxDataSets.TxDataSet.LicenseSetsRow lic)
        {
            string licFormatVersion = BX_LICENSE_VERSION_1_0;

            // In case of users with access right model other then 1 user 1 application, we need to set the newer format
            if ((lic.NumberOfEmployees > 0) || (lic.NumberOfTerminals > 0) || (lic.LicenseFormatVersion > 100000))
            {
                lic.LicenseFormatVersion = 100100;
                licFormatVersion = lic.LicenseFormatVersion.ToString();
            }

            string s = "";
            s += BX_LICFILETAG_LICENSESETNAME + "=" + lic.Code + "\n";
            s += BX_LICFILETAG_Description + "=" + lic.Description + "\n";
            s += BX_LICFILETAG_ExpirationDate + "=" + lic.ExpirationDate.ToString(BX_LICFILE_DATEFORMAT) + "\n";
            s += BX_LICFILETAG_HardwareAndOtherKeys + "=" + lic.HardwareAndOtherKeys + "\n";
            s += BX_LICFILETAG_ModuleTokenList + "=" + lic.ModuleTokenList + "\n";
            s += BX_LICFILETAG_NumberOfUsers + "=" + lic.NumberOfUsers + "\n";

            // Can only be true when the block above has run, so the employee and terminal lines
            // appear exactly in the newer format.
            if (lic.LicenseFormatVersion >= 100100)
            {
                s += BX_LICFILETAG_NumberOfEmployees + "=" + lic.NumberOfEmployees + "\n";
                s += BX_LICFILETAG_NumberOfTerminals + "=" + lic.NumberOfTerminals + "\n";
            }

            // The line order is fixed and is part of what the signature covers; reordering or
            // adding lines changes every signature made from now on.
            s += BX_LICFILETAG_StartDate + "=" + lic.StartDate.ToString(BX_LICFILE_DATEFORMAT) + "\n";
            s += BX_LICFILETAG_Version + "=" + lic.Version + "\n";
            s += BX_LICFILETAG_LicenseVersion + "=" + licFormatVersion + "\n";
            s += BX_LICFILETAG_SignatureKeyID + "=" + lic.SignatureKeyID + "\n";

            return s;
        }

        /// <summary>
        /// Splits the signature into lines of 60 characters. For 130 characters, i=0 and i=60 take
        /// 60 each, and at i=120 the check 130-60-120 is below zero, so len becomes 10. The result
        /// is three lines, each ending in "\n". An empty signature gives an empty string.
        /// </summary>
        private static string WrapSignatureTextForExport(string text)
        {
            int columnsNum = 60;
            string s = "";
            for (int i = 0; i < text.Length; i += columnsNum)
            {
                int len = columnsNum;
                if (text.Length - columnsNum - i < 0)
                {
                    len = text.Length - i;
                }
                s += text.Substring(i, len) + "\n";
            }
            return s;
        }
        #endregion

        #region Loading
        /// <summary>
        /// Returns null instead of throwing when anything fails, including a missing or malformed
        /// hardware field, since the catch below swallows every exception.
        /// </summary>
        internal static TxDataSets.TxDataSet.LicenseSetsRow LoadBxLicense(Stream stream)
        {
            try
            {
                StreamReader sr = new StreamReader(stream);
                TxDataSets.TxDataSet.LicenseSetsRow lic = TxDataSets.TxDataSet.Me.LicenseSets.NewLicenseSetsRow();
                BxLicenseFileReadStates state = BxLicenseFileReadStates.SeekingStart;

                // Signature starts empty so the signature lines can be appended; the counts
                // default to 0 because format v1.0 files have no employee or terminal lines.
                lic.Signature = "";
                lic.NumberOfEmployees = 0;
                lic.NumberOfTerminals = 0;

                string line;
                // The state check stops reading right after the end marker, so later text is never
                // parsed. Without an end marker, every line after the signature marker is appended
                // to the signature.
                while ((line = sr.ReadLine()) != null && state != BxLicenseFileReadStates.End)
                {
                    switch (state)
                    {
                        // Any text before the start marker is skipped.
                        case BxLicenseFileReadStates.SeekingStart:
                            if (line.StartsWith(BX_LICFILE_START))
                            {
                                state = BxLicenseFileReadStates.TaggedPart;
                            }
                            break;
                        case BxLicenseFileReadStates.TaggedPart:
                            if (line.StartsWith(BX_LICFILE_SIGNATURESTART))
                            {
                                state = BxLicenseFileReadStates.SignaturePart;
                            }
                            else if (line.IndexOf("=") > 0)
                            {
                                string name = line.Substring(0, line.IndexOf("="));      // field name
                                string value = line.Substring(line.IndexOf("=") + 1);   // field value

                                // Tags that are not listed are ignored, and a repeated tag keeps
                                // its last value.
                                switch (name)
                                {
                                    case BX_LICFILETAG_LICENSESETNAME:
                                        {
                                            lic.Code = value;
                                            break;
                                        }
                                    case BX_LICFILETAG_Description:
                                        {
                                            lic.Description = value;
                                            break;
                                        }
                                    case BX_LICFILETAG_ExpirationDate:
                                        {
                                            lic.ExpirationDate = ParseDateFromBxLicenseFile(value);
                                            break;
                                        }
                                    case BX_LICFILETAG_StartDate:
                                        {
                                            lic.StartDate = ParseDateFromBxLicenseFile(value);
                                            break;
                                        }
                                    case BX_LICFILETAG_HardwareAndOtherKeys:
                                        {
                                            lic.HardwareAndOtherKeys = value;
                                            break;
                                        }
                                    case BX_LICFILETAG_Version:
                                        {
                                            lic.Version = BxCoreUtility.IntParse(value);
                                            break;
                                        }
                                    case BX_LICFILETAG_NumberOfUsers:
                                        {
                                            lic.NumberOfUsers = BxCoreUtility.IntParse(value);
                                            break;
                                        }
                                    case BX_LICFILETAG_NumberOfEmployees:
                                        {
                                            lic.NumberOfEmployees = BxCoreUtility.IntParse(value);
                                            break;
                                        }
                                    case BX_LICFILETAG_NumberOfTerminals:
                                        {
                                            lic.NumberOfTerminals = BxCoreUtility.IntParse(value);
                                            break;
                                        }
                                    case BX_LICFILETAG_ModuleTokenList:
                                        {
                                            lic.ModuleTokenList = value;
                                            break;
                                        }
                                    case BX_LICFILETAG_SignatureKeyID:
                                        {
                                            lic.SignatureKeyID = value;
                                            break;
                                        }
                                    case BX_LICFILETAG_LicenseFormatVersion:
                                        {
                                            // "v1.0" maps to 100000 and any other text is parsed
                                            // as a number, so "100100" stays 100100. A parsed
                                            // value of 0 also falls back to 100000.
                                            lic.LicenseFormatVersion = value == BX_LICENSE_VERSION_1_0 ? 100000 : BxCoreUtility.IntParse(value);
                                            if (lic.LicenseFormatVersion == 0)          // if not given set it to old compatibilty mode
                                            {
                                                lic.LicenseFormatVersion = 100000;
                                            }
                                            break;
                                        }
                                }
                            }
                            break;
                        case BxLicenseFileReadStates.SignaturePart:
                            if (line.StartsWith(BX_LICFILE_END))
                            {
                                state = BxLicenseFileReadStates.End;
                            }
                            else
                            {
                                // The wrapped lines are joined with no separator, which rebuilds
                                // the single-line signature produced by SignData.
                                lic.Signature += line;
                            }
                            break;
                        default:
                            break;
                    }
                }
                sr.Close();

                // Name is copied from Code, because the file has no separate name line.
                lic.Name = lic.Code;
                // Must run after parsing, because it needs HardwareAndOtherKeys; if this throws,
                // the catch makes the method return null.
                SplitHardwareAndOtherKeysToBxTransientFields(lic);

                return lic;
            }
            catch { }

            return null;
        }

        /// <summary>
        /// Reads license set rows from an XML file and reduces them to one entry per code, keeping
        /// the first row seen for each code and the order of the file.
        /// </summary>
        internal static List<BxInternalHelper.BxLicType> LoadBxLicenseTypes(string filename)
        {
            TxDataSet.LicenseSetsDataTable licenseList = TxDataSet.Me.NewLicenseSetsDataTable();
            licenseList.Clear();

            // Limits Name values to 200 characters for the ReadXml call that follows.
            licenseList.NameColumn.MaxLength = 200;
            if (!File.Exists(filename))
            {
                throw new Exception("Cannot load BX license types from file: " + filename);
            }
            licenseList.ReadXml(filename);
            if (licenseList.Count <= 0)
            {
                throw new Exception("BX license types file: " + filename + " is empty, no BX licenses can be loaded.");
            }

            List<BxInternalHelper.BxLicType> list = new List<BxInternalHelper.BxLicType>();

            foreach (TxDataSet.LicenseSetsRow licRow in licenseList)
            {
                // Linear search per row, so a later row with a code already listed is skipped.
                if (!list.Any(l => l.Code == licRow.Code))
                {
                    BxInternalHelper.BxLicType licType = new BxInternalHelper.BxLicType();
                    licType.Code = licRow.Code;
                    licType.Name = BxInternalHelper.GetLicName(licRow.Name);
                    licType.Desc = licRow.Description;
                    list.Add(licType);
                }
            }

            return list;
        }
        /// <summary>
        /// Small display record, filled only by LoadBxLicenseTypes, holding a code, a cleaned name
        /// and a description.
        /// </summary>
        public class BxLicType
        {
            public string Code { get; set; }
            public string Name { get; set; }
            public string Desc { get; set; }
        }

        /// <summary>
        /// Removes every "WEB: ", cuts at the last "|" and trims. For example, "WEB: Payroll | X"
        /// becomes "Payroll | X", the last "|" is at index 8, so it becomes "Payroll " and then
        /// "Payroll". A "|" at index 0 is not treated as a separator.
        /// </summary>
        internal static string GetLicName(string originalName)
        {
            string s = originalName;
            s = s.Replace("WEB: ", String.Empty);
            int separatorIndex = s.LastIndexOf("|");
            s = (separatorIndex > 0) ? s.Substring(0, separatorIndex) : s;
            return s.Trim();
        }

        /// <summary>
        /// Prefix that marks a composite hardware field; both merging and splitting depend on it.
        /// </summary>
        const string BX_HWFIELDCOMPOSITEPREFIX = "ISH,";
        private static void SplitHardwareAndOtherKeysToBxTransientFields(TxDataSets.TxDataSet.LicenseSetsRow licRow)
        {
            // Locks on the row object so two threads splitting the same row cannot interleave the
            // three field writes.
            lock (licRow)
            {
                if (BxCoreUtility.IsEmpty(licRow.HardwareAndOtherKeys) || !licRow.HardwareAndOtherKeys.StartsWith(BX_HWFIELDCOMPOSITEPREFIX))
                {
                    throw new Exception("License field: hardware and other keys is invalid");
                }
                // "ISH,HW1,INST,SYS" gives ["HW1","INST","SYS"], and "ISH,WK,," gives
                // ["WK","",""], which also passes. Parts after the third are ignored, and fewer
                // than three parts throws.
                string[] keys = licRow.HardwareAndOtherKeys.Substring(BX_HWFIELDCOMPOSITEPREFIX.Length).Split(',');
                if (keys.Length < 3)
                {
                    throw new Exception("License field: hardware and other keys is invalid (,)");
                }
                licRow.LicensedHardwareKeyTrans = keys[0];
                licRow.LicensedInstallationIDTrans = keys[1];
                licRow.LicensedSystemTrans = keys[2];
            }
        }
        #endregion


        #region license value, license file helpers

        /// <summary>
        /// Uses the same format constant as the writer, so a date written as yyyy-MM-dd is parsed
        /// back the same way.
        /// </summary>
        private static DateTime ParseDateFromBxLicenseFile(string dateStr)
        {
            return BxCoreUtility.DateParse(dateStr, BX_LICFILE_DATEFORMAT);
        }
        #endregion
    }
}
