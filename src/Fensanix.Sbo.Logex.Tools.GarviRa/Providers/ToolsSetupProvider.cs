/*
 * Installs and removes the tools component as a set of setup tasks. The program files task copies
 * the component's source into the install directory, then copies the parent system configuration's
 * custom files into fixed custom folders. The configuration task updates connection strings
 * through the base provider. Removal deletes the install directory's files and reports failure
 * instead of throwing.
 */
namespace Fensanix.Sbo.Logex.Tools.GarviRa.Providers
{
    using System.Collections.Generic;
    using System.IO;
    using Fensanix.Sbo.Logex.Tools.GarviRa.Business;
    using Fensanix.Sbo.Logex.Tools.GarviRa.Business.Configuration;

    /// <summary>
    /// The attribute code ties this provider to the "Fensanix.Sbo.Logex.Tools" entry in the
    /// component list, so it must match that constant exactly.
    /// </summary>
    [FensanixComponent(FensanixComponentCodes.FensanixSboLogexTools)]
    public class ToolsSetupProvider : BaseSetupProvider
    {
        #region Overrides of BaseSetupProvider

        /// <summary>
        /// Two tasks: program files with install, remove and verify, and configuration with install
        /// and verify only, since its remove handler is null.
        /// </summary>
        public override IList<SetupTaskProvider> GetSetupTasks()
        {
            List<SetupTaskProvider> providers = new List<SetupTaskProvider>()
                                                { new SetupTaskProvider(this, @"Program Files",
                                                                        CopyFiles_Install,
                                                                        CopyFiles_Remove,
                                                                        CopyFiles_Verify),
                                                  new SetupTaskProvider(this, @"Configuration",
                                                                        Configuration_Install,
                                                                        null,
                                                                        Configuration_Verify)
                                                };
            return providers;
        }

        private void Configuration_Install(SetupTaskResult result)
        {
            // The task reports success as soon as the call returns.
            UpdateConnectionStrings(null, true, null);
            result.State = SetupTaskState.InstallSuccess;
        }
        
        private void Configuration_Verify(SetupTaskResult result)
        {
        }
        private void CopyFiles_Install(SetupTaskResult result)
        {
            // Null when the system configuration has no custom files, in which case only the
            // standard files are copied.
            SystemConfiguration.WorkInfoData workInfo = this.Configuration.Parent.GetWorkInfo();

            InstallFiles(this.Configuration.AvailableComponent.SourceDirectory, this.Configuration.InstallDirectory);

            if (workInfo != null)
            {
                string addOnDirectory = null;
                string csScriptsDirectory = null;
                string workflowScriptsDirectory = null;
                string customLocalizationsDirectory = null;

                // The add-on folder is created for custom Logex files too, since those are also
                // copied into it below.
                if (!string.IsNullOrEmpty(workInfo.CustomAddOnPlugin.RootPath) || !string.IsNullOrEmpty(workInfo.CustomLogexFiles.RootPath))
                {
                    addOnDirectory = Path.Combine(this.Configuration.InstallDirectory, "Custom.AddOnPlugin");
                    Directory.CreateDirectory(addOnDirectory);
                }

                if (!string.IsNullOrEmpty(workInfo.CustomCSScripts.RootPath))
                {
                    csScriptsDirectory = Path.Combine(this.Configuration.InstallDirectory, "Custom.CSScripts");
                    Directory.CreateDirectory(csScriptsDirectory);

                    // The source tree is mirrored in advance, so the per-file copies below need no
                    // directory creation. Example: root D:\X\CS-Script\ and subfolder
                    // D:\X\CS-Script\Lib give Custom.CSScripts\Lib.
                    string[] subDirectories = Directory.GetDirectories(workInfo.CustomCSScripts.RootPath, "*", SearchOption.AllDirectories);
                    foreach (string subDirectory in subDirectories)
                    {
                        string s = subDirectory.Substring(workInfo.CustomCSScripts.RootPath.Length);
                        Directory.CreateDirectory(Path.Combine(csScriptsDirectory, s));
                    }
                }

                if (!string.IsNullOrEmpty(workInfo.CustomWorkflowScripts.RootPath))
                {
                    workflowScriptsDirectory = Path.Combine(this.Configuration.InstallDirectory, "Custom.WorkflowScripts");
                    Directory.CreateDirectory(workflowScriptsDirectory);
                }

                if (!string.IsNullOrEmpty(workInfo.CustomLocalizations.RootPath))
                {
                    customLocalizationsDirectory = Path.Combine(this.Configuration.InstallDirectory, "Custom.Localizations");
                    Directory.CreateDirectory(customLocalizationsDirectory);
                }
                
                if (workInfo.CustomLogexFiles.RelativeFilePaths != null)
                {
                    // Each custom Logex file lands in three places: under the install directory at
                    // its relative path, under Logex.AddOnPlugin, and under the custom add-on
                    // folder; each copy overwrites an existing file.
                    foreach (string relativePath in workInfo.CustomLogexFiles.RelativeFilePaths)
                    {
                        string directory = Path.GetDirectoryName(Path.Combine(this.Configuration.InstallDirectory, relativePath));
                        if (!Directory.Exists(directory))
                        {
                            Directory.CreateDirectory(directory);
                        }
                        File.Copy(Path.Combine(workInfo.CustomLogexFiles.RootPath, relativePath), Path.Combine(this.Configuration.InstallDirectory, relativePath), true);

                        directory = Path.GetDirectoryName(Path.Combine(Path.Combine(this.Configuration.InstallDirectory, "Logex.AddOnPlugin"), relativePath));
                        if (!Directory.Exists(directory))
                        {
                            Directory.CreateDirectory(directory);
                        }
                        File.Copy(Path.Combine(workInfo.CustomLogexFiles.RootPath, relativePath), Path.Combine(Path.Combine(this.Configuration.InstallDirectory, "Logex.AddOnPlugin"), relativePath), true);

                        if (addOnDirectory != null)
                        {
                            directory = Path.GetDirectoryName(Path.Combine(addOnDirectory, relativePath));
                            if (!Directory.Exists(directory))
                            {
                                Directory.CreateDirectory(directory);
                            }
                            File.Copy(Path.Combine(workInfo.CustomLogexFiles.RootPath, relativePath), Path.Combine(addOnDirectory, relativePath), true);
                        }
                    }
                }
                if (workInfo.CustomToolsFiles.RelativeFilePaths != null)
                {
                    foreach (string relativePath in workInfo.CustomToolsFiles.RelativeFilePaths)
                    {
                        string directory = Path.GetDirectoryName(Path.Combine(this.Configuration.InstallDirectory, relativePath));
                        if (!Directory.Exists(directory))
                        {
                            Directory.CreateDirectory(directory);
                        }
                        File.Copy(Path.Combine(workInfo.CustomToolsFiles.RootPath, relativePath), Path.Combine(this.Configuration.InstallDirectory, relativePath), true);
                    }
                }
                // The add-on folder is set here, because add-on files exist only when the add-on
                // root was set above.
                if (workInfo.CustomAddOnPlugin.RelativeFilePaths != null)
                {
                    foreach (string relativePath in workInfo.CustomAddOnPlugin.RelativeFilePaths)
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(addOnDirectory, relativePath)));
                        File.Copy(Path.Combine(workInfo.CustomAddOnPlugin.RootPath, relativePath), Path.Combine(addOnDirectory, relativePath), true);
                    }
                }
                if (workInfo.CustomCSScripts.RelativeFilePaths != null)
                {
                    foreach (string relativePath in workInfo.CustomCSScripts.RelativeFilePaths)
                    {
                        File.Copy(Path.Combine(workInfo.CustomCSScripts.RootPath, relativePath), Path.Combine(csScriptsDirectory, relativePath), true);
                    }
                }
                if (workInfo.CustomWorkflowScripts.RelativeFilePaths != null)
                {
                    // Workflow scripts are flattened to their file names, so two scripts with the
                    // same name in different subfolders end as one file, the later copy winning.
                    foreach (string relativePath in workInfo.CustomWorkflowScripts.RelativeFilePaths)
                    {
                        File.Copy(Path.Combine(workInfo.CustomWorkflowScripts.RootPath, relativePath), Path.Combine(workflowScriptsDirectory,
                                                                                                                         Path.GetFileName(relativePath)), true);
                    }
                }
                if (workInfo.CustomLocalizations.RelativeFilePaths != null)
                {
                    foreach (string relativePath in workInfo.CustomLocalizations.RelativeFilePaths)
                    {
                        // Localizations keep their relative path; their subfolders are created
                        // per file rather than in advance, unlike the CS scripts.
                        Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(customLocalizationsDirectory, relativePath)));
                        File.Copy(Path.Combine(workInfo.CustomLocalizations.RootPath, relativePath), Path.Combine(customLocalizationsDirectory, relativePath), true);
                    }
                }
            }
            // Success is set only after every copy; an exception from any copy leaves the state
            // unchanged.
            result.State = SetupTaskState.InstallSuccess;
        }

        private void CopyFiles_Remove(SetupTaskResult result)
        {
            // Any exception during removal is caught and reported as a failed state rather than
            // passed on.
            try
            {
                RemoveFiles(this.Configuration.InstallDirectory, null);
                result.State = SetupTaskState.RemoveSuccess;
            }
            catch
            {
                result.State = SetupTaskState.RemoveFailed;
            }
        }

        private void CopyFiles_Verify(SetupTaskResult result)
        {
        }
        #endregion Overrides of BaseSetupProvider
    }
}
