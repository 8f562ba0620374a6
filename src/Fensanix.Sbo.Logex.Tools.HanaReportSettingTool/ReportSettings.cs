using System.Collections.Generic;

namespace Fensanix.Sbo.Logex.Tools.HanaReportSettingTool
{
    /// <summary>
    /// Defines a list of report folders.
    /// </summary>
    public class ReportSettings
    {
        /// <summary>
        /// List of report folders based on PathName.
        /// </summary>
        public List<ReportFolder> ReportFolders;
        
        /// <summary>
        /// This constructor does not create the list, so ReportFolders stays null until it is
        /// assigned, and readers must check for null before looping over it.
        /// </summary>
        public ReportSettings() { }
    }

    /// <summary>
    /// Defines a report folder for folder and files assigment.
    /// </summary>
    public class ReportFolder
    {
        /// <summary>
        /// The path of report folder.
        /// </summary>
        public string PathName;

        /// <summary>
        /// The list of report file assigmnets.
        /// </summary>
        public List<ReportFile> ReportFiles;

        /// <summary>
        /// PathName and ReportFiles both stay null here until they are set, so a folder can exist
        /// with no file list.
        /// </summary>
        public ReportFolder() { }
    }

    /// <summary>
    /// Define report file and settings for special DB.
    /// </summary>
    public class ReportFile
    {
        /// <summary>
        /// The file name of report file.
        /// </summary>
        public string FileName;

        /// <summary>
        /// The target DB gourp for which Reports are assigned to.
        /// </summary>
        public int AssignedDbType;

        /// <summary>
        /// AssignedDbType starts at 0 until it is set.
        /// </summary>
        public ReportFile() { }
    }
}
