/*
 * Both tests call the report-setting provider directly with ProgramSettings built over three temp
 * folders. The boolean argument picks the 64-bit mode (true) or the 32-bit mode (false). The
 * constructor puts an a.rpt containing "new" into the 32-bit folder, and Dispose removes the whole
 * root.
 */
using System;
using System.IO;
using Fensanix.Foundation.Collections;
using Fensanix.Sbo.Logex.Tools.HanaReportSettingTool;
using Xunit;

namespace Fensanix.Tests.ToolsB
{
    public class HanaReportSettingToolTests : IDisposable
    {
        private readonly string m_root = Path.Combine(Path.GetTempPath(), "hrst_" + Guid.NewGuid().ToString("N"));
        private readonly ProgramSettings m_settings;

        public HanaReportSettingToolTests()
        {
            // The driver names set here show up in the recorded results, for example "HDBODBC
            // setting is OK" in 64-bit mode.
            m_settings = new ProgramSettings
            {
                DbServer = "DB1@host:30015",
                OdbcDriver32 = "HDBODBC32",
                OdbcDriver64 = "HDBODBC",
                FolderOfReportFiles32 = Path.Combine(m_root, "32"),
                FolderOfReportFiles64 = Path.Combine(m_root, "64"),
                FolderOfOld32bitReportFiles = Path.Combine(m_root, "old"),
            };
            Directory.CreateDirectory(m_settings.FolderOfReportFiles32);
            Directory.CreateDirectory(m_settings.FolderOfReportFiles64);
            Directory.CreateDirectory(m_settings.FolderOfOld32bitReportFiles);
            File.WriteAllText(Path.Combine(m_settings.FolderOfReportFiles32, "a.rpt"), "new");
        }

        public void Dispose()
        {
            Directory.Delete(m_root, true);
        }

        [Fact]
        public void Mode64_ReplacesStaleCopyFrom32BitFolderAndRecordsResult()
        {
            // A stale copy is already in place, so the assertion below proves the copy from the
            // 32-bit folder overwrites it.
            File.WriteAllText(Path.Combine(m_settings.FolderOfReportFiles64, "a.rpt"), "stale");
            var list = new TordeniaDictionary<string, ReportSettingWithResult>();
            list["a.rpt"] = new ReportSettingWithResult { AssignedDb = "SCHEMA" };

            new TordeniaHanaReportSettingProvider().ReportSetting(m_settings, list, true);

            Assert.Equal("new", File.ReadAllText(Path.Combine(m_settings.FolderOfReportFiles64, "a.rpt")));
            // The result names the 64-bit driver.
            Assert.Equal("HDBODBC setting is OK", list["a.rpt"].ActionResult);
        }

        [Fact]
        public void Mode32_BacksUpOriginalFirst_AndFirstFailureStopsTheLoop()
        {
            var list = new TordeniaDictionary<string, ReportSettingWithResult>();
            list["a.rpt"] = new ReportSettingWithResult { AssignedDb = "SCHEMA" };
            // missing.rpt has no file and is listed between a.rpt and b.rpt. The throw together
            // with b.rpt's null result shows that processing stopped at the missing file even
            // though b.rpt exists.
            list["missing.rpt"] = new ReportSettingWithResult { AssignedDb = "SCHEMA" };
            list["b.rpt"] = new ReportSettingWithResult { AssignedDb = "SCHEMA" };
            File.WriteAllText(Path.Combine(m_settings.FolderOfReportFiles32, "b.rpt"), "b");

            Assert.ThrowsAny<Exception>(() => new TordeniaHanaReportSettingProvider().ReportSetting(m_settings, list, false));

            // a.rpt was handled before the failure, so its backup is in the old folder and its
            // result names the 32-bit driver.
            Assert.True(File.Exists(Path.Combine(m_settings.FolderOfOld32bitReportFiles, "a.rpt")));
            Assert.Equal("HDBODBC32 setting is OK", list["a.rpt"].ActionResult);
            Assert.Null(list["b.rpt"].ActionResult);
        }
    }
}
