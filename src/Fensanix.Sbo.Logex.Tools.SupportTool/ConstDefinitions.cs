/*
 * Defines the string constants used to locate support tool updates: a base download site, download
 * folders and update XML names for Hana and MsSql, zip name parts, and the values of the channel
 * in use. It also declares two small enums.
 */
using Fensanix.Sbo.Logex.Tools.SupportTool.XmlStructures;
using Fensanix.Sbo.Logex.Tools.SupportTool.TreeNodeTypes;
using System.Windows.Forms;
using Fensanix.Foundation;
using Fensanix.Sbo.Logex.Tools.SupportTool.Forms;

namespace Fensanix.Sbo.Logex.Tools.SupportTool
{
    /// <summary>
    /// The BUILD_TYPE, DOWNLOAD_FOLDER and XML file settings select the MsSql update channel; the
    /// Hana values are defined separately.
    /// </summary>
    public static class ConstDefinitions
    {
        /// <summary>
        /// The trailing slash lets a download folder, which has no leading slash, be appended
        /// directly.
        /// </summary>
        public const string URL_DOWNLOAD_SITE = "http://builds.example/";
        public const string DOWNLOAD_FOLDER_HANA = "FensanixSupportTool/Hana/";
        public const string DOWNLOAD_FOLDER_MSSQL = "FensanixSupportTool/MsSql/";
        public const string UPDATE_HANA_XML_FILE = "SupportToolHanaUpdate.xml";
        public const string UPDATE_MSSQL_XML_FILE = "SupportToolSqlUpdate.xml";
        public const string ZIP_FILE_PREFIX = "SupportTool_";
        /// <summary>
        /// Must stay equal to URL_DOWNLOAD_SITE + DOWNLOAD_FOLDER + XML_FILENAME.
        /// </summary>
        public const string URL_TO_UPDATE_XML = "http://builds.example/FensanixSupportTool/MsSql/SupportToolSqlUpdate.xml";
        /// <summary>
        /// Same text as UPDATE_MSSQL_XML_FILE, just as DOWNLOAD_FOLDER repeats
        /// DOWNLOAD_FOLDER_MSSQL.
        /// </summary>
        public const string XML_FILENAME = "SupportToolSqlUpdate.xml";
        public const string BUILD_TYPE = "MsSql";
        public const string DOWNLOAD_FOLDER = "FensanixSupportTool/MsSql/";
        /// <summary>
        /// Embeds the BUILD_TYPE text "MsSql", so the two should be kept matching.
        /// </summary>
        public const string ZIP_FILE_SUFFIX = "_MsSql.zip";
        public const string PROG_FENSANIX = "Fensanix";
    }
    public enum OrderBy { No, Desc }
    public enum HighLightMode { Red, Green, Yellow, Unknown }
}
