/*
 * The test prepares three report folders in the job's folder, one report in Reports, a copy of the
 * shipped ProgramSettings.xml and a ReportSettings.xml listing that report. It then runs the tool
 * with -sil. The output line and the copies in Reports64 and ReportsOld32 show the shipped
 * settings resolve to these folder names.
 */
using System.IO;
using Fensanix.Sbo.Logex.Tools.HanaReportSettingTool;
using Xunit;

namespace Fensanix.Tests.ToolsJobs
{
    /// <summary>
    /// The report-setting tool's silent run with the ProgramSettings.xml it ships and a report list: each
    /// report is copied into the 64-bit folder and repointed there, backed up and repointed in place.
    /// </summary>
    public class HanaReportSettingJobTests
    {
        [Fact]
        public void SilentRun_RepointsTheListedReports()
        {
            using (var job = new ToolJob())
            {
                // The tool's own folder, from CodeBase, holds the ProgramSettings.xml the tool
                // ships with.
                string bin = Path.GetDirectoryName(new System.Uri(typeof(ReportSettings).Assembly.CodeBase).LocalPath);
                foreach (string folder in new[] { "Reports", "Reports64", "ReportsOld32" })
                    Directory.CreateDirectory(Path.Combine(job.Folder, folder));
                File.WriteAllText(Path.Combine(job.Folder, "Reports", "PickList.rpt"), "report");
                File.Copy(Path.Combine(bin, "ProgramSettings.xml"), Path.Combine(job.Folder, "ProgramSettings.xml"));
                // The one listed report has an empty PathName and AssignedDbType 0.
                File.WriteAllText(Path.Combine(job.Folder, "ReportSettings.xml"),
                    "<ReportSettings><ReportFolders><ReportFolder><PathName></PathName><ReportFiles>" +
                    "<ReportFile><FileName>PickList.rpt</FileName><AssignedDbType>0</AssignedDbType></ReportFile>" +
                    "</ReportFiles></ReportFolder></ReportFolders></ReportSettings>");

                string output = job.Run(typeof(ReportSettings).Assembly, null, "-sil");

                // The output carries one line per report in the form "file: result".
                Assert.Contains("PickList.rpt: HDBODBC32 setting is OK", output);
                Assert.True(File.Exists(Path.Combine(job.Folder, "Reports64", "PickList.rpt")));
                Assert.True(File.Exists(Path.Combine(job.Folder, "ReportsOld32", "PickList.rpt")));
            }
        }
    }
}
