/*
 * Describes one install target, its directory and component list, and attaches itself to a
 * parent's system list through the Parent setter. When custom files are flagged, it asks the
 * subscriber of the custom files event for full paths and sorts them by the folder marker each
 * contains. Each category keeps a root path and the paths relative to it. The sorted result is
 * cached until the flag is cleared.
 */
namespace Fensanix.Sbo.Logex.Tools.GarviRa.Business.Configuration
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    public class SystemConfiguration : Configuration
    {
        /// <summary>
        /// Folder markers searched for in custom file paths; each starts and ends with a backslash,
        /// so only a whole folder name matches.
        /// </summary>
        public class Defs
        {
            public const string AddOnFolderPart             = @"\AddOn\";
            public const string CSScriptsFolderPart         = @"\CS-Script\";
            public const string LogexFolderPart             = @"\Logex\";
            public const string ToolsFolderPart             = @"\Tools\";
            public const string WorkflowScriptsFolderPart   = @"\WorkflowScripts\";
            public const string LocalizationsFolderPart     = @"\Localization\";
        }

        /// <summary>
        /// Info about customized files
        /// </summary>
        public class WorkInfoData
        {
            /// <summary>
            /// Every category starts as an empty holder; its root and relative list stay null until
            /// a file of that category is found.
            /// </summary>
            public CustomFiles CustomLogexFiles         = new CustomFiles();
            public CustomFiles CustomAddOnPlugin        = new CustomFiles();
            public CustomFiles CustomToolsFiles         = new CustomFiles();
            public CustomFiles CustomCSScripts          = new CustomFiles();
            public CustomFiles CustomWorkflowScripts    = new CustomFiles();
            public CustomFiles CustomLocalizations      = new CustomFiles();
        }

        /// <summary>
        /// Cached result of the custom file sorting; null while nothing has been built or after the
        /// flag was cleared.
        /// </summary>
        private WorkInfoData m_WorkInfo;

        #region Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="SystemConfiguration"/> class.
        /// </summary>
        /// <param name="configurationName">Name of the configuration.</param>
        public SystemConfiguration(string configurationName)
            : base(configurationName)
        {
        }

        /// <summary>
        /// This constructor should only be used for serialization.
        /// </summary>
        private SystemConfiguration()
        {
        }

        /// <summary>
        /// Sets the parent.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected override void SetParent(FensanixConfiguration parent)
        {
            // Detaching removes this instance from the old parent's list. Setting the same parent
            // again removes and re-adds it, so it moves to the end of the list.
            if(m_Parent != null )
                m_Parent.SystemConfigurations.Remove(this);
            m_Parent = parent;
            if (m_Parent != null && !m_Parent.SystemConfigurations.Contains(this))
            {
                m_Parent.SystemConfigurations.Add(this);
            }
        }

        /// <summary>
        /// Builds the work info only when none is cached and the flag is set, so later changes to
        /// the event's file list are not seen until the flag is cleared and the method runs again.
        /// With the flag clear it returns null.
        /// </summary>
        public WorkInfoData GetWorkInfo()
        {
            if (m_WorkInfo == null && HasCustomFiles)
            {
                WorkInfoData workInfoData = new WorkInfoData();
                string[] customFiles = GetCustomFiles();

                // Zero means no file of the category has been seen yet; once set the offset is at
                // least the marker length, so it cannot fall back to zero.
                int customLogexDirectoryPartStart         = 0;
                int customToolsDirectoryPartStart         = 0;
                int customAddOnDirectoryPartStart         = 0;
                int customCSScriptsDirectoryPartStart     = 0;
                int customWFScriptsDirectoryPartStart     = 0;
                int customLocalizationsDirectoryPartStart = 0;

                // Markers are tested in a fixed order, so a path holding both the Logex and the
                // Tools marker counts only as Logex; a path with none is ignored.
                foreach (string s in customFiles)
                {
                    if (s.Contains(Defs.LogexFolderPart))
                    {
                        if (customLogexDirectoryPartStart == 0)
                        {
                            // Example: for C:\Src\Logex\Forms\a.xml the marker is found at index 6
                            // and is 7 long, so the offset is 13, the root is C:\Src\Logex\ and
                            // the relative path is Forms\a.xml.
                            customLogexDirectoryPartStart = s.IndexOf(Defs.LogexFolderPart) + Defs.LogexFolderPart.Length;
                            workInfoData.CustomLogexFiles.RootPath = s.Substring(0, customLogexDirectoryPartStart);
                            workInfoData.CustomLogexFiles.RelativeFilePaths = new List<string>();
                        }

                        // Later files of the category are cut at the offset found for the first
                        // one, so their roots must have the same length.
                        workInfoData.CustomLogexFiles.RelativeFilePaths.Add(s.Substring(customLogexDirectoryPartStart));
                    }
                    else if (s.Contains(Defs.ToolsFolderPart))
                    {
                        if (customToolsDirectoryPartStart == 0)
                        {
                            customToolsDirectoryPartStart = s.IndexOf(Defs.ToolsFolderPart) + Defs.ToolsFolderPart.Length;
                            workInfoData.CustomToolsFiles.RootPath = s.Substring(0, customToolsDirectoryPartStart);
                            workInfoData.CustomToolsFiles.RelativeFilePaths = new List<string>();
                        }

                        workInfoData.CustomToolsFiles.RelativeFilePaths.Add(s.Substring(customToolsDirectoryPartStart));
                    }
                    else if (s.Contains(Defs.AddOnFolderPart))
                    {
                        if (customAddOnDirectoryPartStart == 0)
                        {
                            customAddOnDirectoryPartStart = s.IndexOf(Defs.AddOnFolderPart) + Defs.AddOnFolderPart.Length;
                            workInfoData.CustomAddOnPlugin.RootPath = s.Substring(0, customAddOnDirectoryPartStart);
                            workInfoData.CustomAddOnPlugin.RelativeFilePaths = new List<string>();
                        }
                        
                        workInfoData.CustomAddOnPlugin.RelativeFilePaths.Add(s.Substring(customAddOnDirectoryPartStart));
                    }
                    else if (s.Contains(Defs.CSScriptsFolderPart))
                    {
                        if (customCSScriptsDirectoryPartStart == 0)
                        {
                            customCSScriptsDirectoryPartStart = s.IndexOf(Defs.CSScriptsFolderPart) + Defs.CSScriptsFolderPart.Length;
                            workInfoData.CustomCSScripts.RootPath = s.Substring(0, customCSScriptsDirectoryPartStart);
                            workInfoData.CustomCSScripts.RelativeFilePaths = new List<string>();
                        }

                        workInfoData.CustomCSScripts.RelativeFilePaths.Add(s.Substring(customCSScriptsDirectoryPartStart));
                    }
                    else if (s.Contains(Defs.WorkflowScriptsFolderPart))
                    {
                        if (customWFScriptsDirectoryPartStart == 0)
                        {
                            customWFScriptsDirectoryPartStart = s.IndexOf(Defs.WorkflowScriptsFolderPart) + Defs.WorkflowScriptsFolderPart.Length;
                            workInfoData.CustomWorkflowScripts.RootPath = s.Substring(0, customWFScriptsDirectoryPartStart);
                            workInfoData.CustomWorkflowScripts.RelativeFilePaths = new List<string>();
                        }
                        
                        workInfoData.CustomWorkflowScripts.RelativeFilePaths.Add(s.Substring(customWFScriptsDirectoryPartStart));
                    }
                    else if (s.Contains(Defs.LocalizationsFolderPart))
                    {
                        if (customLocalizationsDirectoryPartStart == 0)
                        {
                            customLocalizationsDirectoryPartStart = s.IndexOf(Defs.LocalizationsFolderPart) + Defs.LocalizationsFolderPart.Length;
                            workInfoData.CustomLocalizations.RootPath = s.Substring(0, customLocalizationsDirectoryPartStart);
                            workInfoData.CustomLocalizations.RelativeFilePaths = new List<string>();
                        }

                        workInfoData.CustomLocalizations.RelativeFilePaths.Add(s.Substring(customLocalizationsDirectoryPartStart));
                    }
                }

                m_WorkInfo = workInfoData;
            }
            else if (m_WorkInfo != null && !HasCustomFiles)
            {
                // Clearing the flag drops the cache so a later call rebuilds it.
                m_WorkInfo = null;
            }

            return m_WorkInfo;
        }

        #endregion Methods

        #region Properties

        public delegate string[] GetCustomFilesDelegate();
        /// <summary>
        /// Supplies the full paths of the custom files; GetWorkInfo invokes it only when it builds
        /// a new cache.
        /// </summary>
        public event GetCustomFilesDelegate GetCustomFiles;

        /// <summary>
        /// Gets or sets the directory to install software in.
        /// </summary>
        public string InstallDirectory { get; set; }

        /// <summary>
        /// Gets or sets the components to install into this directory.
        /// </summary>
        public List<FensanixComponentConfiguration> Components { get; set; }

        /// <summary>
        /// Gates the custom file sorting in GetWorkInfo; clearing it also drops the cached work
        /// info.
        /// </summary>
        public bool HasCustomFiles { get; set; }
        #endregion Properties
    }
}
