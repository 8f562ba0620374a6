/*
 * Defines the setup steps for the fat client component: a program-files step and a configuration
 * step, each bound to callbacks that report their outcome through a SetupTaskResult. Installing
 * program files copies the component's source directory into the install directory, then overlays
 * any custom files listed in the parent's work info. The configuration step only rewrites
 * connection strings and has no remove callback. Both verify callbacks do nothing.
 */
#region

using System.Collections.Generic;
using System.IO;
using Fensanix.Sbo.Logex.Tools.GarviRa.Business;
using Fensanix.Sbo.Logex.Tools.GarviRa.Business.Configuration;
using Fensanix.Sbo.Logex.Tools.GarviRa.Common;

#endregion

namespace Fensanix.Sbo.Logex.Tools.GarviRa.Providers
{
    [FensanixComponent("Fensanix.Sbo.Logex.FatClient")]
    public class FatClientSetupProvider : BaseSetupProvider
    {
        #region Overrides

        public override IList<SetupTaskProvider> GetSetupTasks() {
            return new List<SetupTaskProvider> {
                new SetupTaskProvider(this, "Program Files", CopyFiles_Install, CopyFiles_Remove, CopyFiles_Verify),
                new SetupTaskProvider(this, "Configuration", Configuration_Install, null, Configuration_Verify)
            };
        }

        #endregion

        #region Task - Configuration

        private void Configuration_Install(SetupTaskResult result) {
            UpdateConnectionStrings();

            result.State = SetupTaskState.InstallSuccess;
        }

        private void Configuration_Verify(SetupTaskResult result) {}

        #endregion

        #region Task - Program Files

        private void CopyFiles_Install(SetupTaskResult result) {
            var workInfo = Configuration.Parent.GetWorkInfo();
            InstallFiles(Configuration.AvailableComponent.SourceDirectory, Configuration.InstallDirectory);

            // The custom-file overlay is skipped when there is no work info or it lists no
            // relative paths.
            if (workInfo != null && workInfo.CustomLogexFiles.RelativeFilePaths != null) {
                // Each relative path is resolved against both roots, so "a\b.dll" is copied from
                // RootPath\a\b.dll to InstallDirectory\a\b.dll. The overwrite flag lets it replace
                // a file placed there by InstallFiles.
                foreach (var filePath in workInfo.CustomLogexFiles.RelativeFilePaths) {
                    var sourceFile = Path.Combine(workInfo.CustomLogexFiles.RootPath, filePath);
                    var destFile = Path.Combine(Configuration.InstallDirectory, filePath);
                    var dirDest = Path.GetDirectoryName(destFile);

                    // File.Copy does not create folders, so a missing destination subfolder is
                    // created first.
                    if (!Directory.Exists(dirDest))
                        Directory.CreateDirectory(dirDest);

                    File.Copy(sourceFile, Path.Combine(Configuration.InstallDirectory, filePath), true);
                }
            }

            result.State = SetupTaskState.InstallSuccess;
        }

        private void CopyFiles_Remove(SetupTaskResult result) {
            RemoveFiles(Configuration.InstallDirectory, null);

            result.State = SetupTaskState.RemoveSuccess;
        }

        private void CopyFiles_Verify(SetupTaskResult result) {}

        #endregion
    }
}
