using System.Collections.Generic;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.Providers
{
    /// <summary>
    /// What the special settings dialog shows of one warehouse database and, after it closes, which
    /// tables it changed.
    /// </summary>
    public class WMSSettingParameters
    {
        public string DatabaseName { get; set; }

        public int DbVersion { get; set; }

        public int BranchVersion { get; set; }

        public int WfVersion { get; set; }

        public string DbUserName { get; set; }

        public string DbPassword { get; set; }

        public string SboLicServer { get; set; }

        /// <summary>
        /// The version numbers of the trunk, offered beside the released versions; null when
        /// unknown.
        /// </summary>
        public string TrunkDbVersion { get; set; }

        /// <summary>
        /// Rows in TORDENIA_OSCO and of the 'Logex' record in TORDENIA_DBVE.
        /// </summary>
        public int OscoCount { get; set; }

        public int DbveCount { get; set; }

        public List<string> UpdatedTables { get; } = new List<string>();
    }
}
