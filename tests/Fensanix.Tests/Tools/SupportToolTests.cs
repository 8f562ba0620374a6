/*
 * Exercises support tool parts that need no database: saving and loading login data through
 * XMLStorage, the log-level dialog rewriting a log4net config, the query form's SQL refactoring,
 * parsing a workflow script source into WfDetails, and CustomProjectInfo scanning a tree of
 * customer project folders. Each test instance gets its own temporary folder, made in the
 * constructor and deleted with its contents in Dispose, so file-based tests do not see each
 * other's files. Private form handlers and fields are reached by reflection, so the forms are
 * driven without being shown.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using CustomProjects;
using Fensanix.Sbo.Logex.Tools.SupportTool.Forms;
using Fensanix.Sbo.Logex.Tools.SupportTool.Providers;
using Fensanix.Sbo.Logex.Tools.SupportTool.XmlStructures;
using Xunit;

namespace Fensanix.Tests.Tools
{
    /// <summary>
    /// The support tool's jobs that run without a database: its XML settings files, reading
    /// workflow script sources, and scanning the custom project folders of a developer machine.
    /// </summary>
    public class SupportToolTests : IDisposable
    {
        /// <summary>
        /// A fresh name per instance; xUnit builds a new instance for each test, so every test
        /// starts from an empty folder.
        /// </summary>
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "SupportToolTests_" + Guid.NewGuid().ToString("N"));

        public SupportToolTests()
        {
            Directory.CreateDirectory(m_dir);
        }

        public void Dispose()
        {
            // Recursive delete, since tests create nested customer and branch folders below the
            // root.
            Directory.Delete(m_dir, true);
        }

        private void WriteFile(string name, string text)
        {
            string path = Path.Combine(m_dir, name);
            // Names may hold subfolders such as CustA/branch, so the parent folder is made first;
            // CreateDirectory does nothing if it already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
        }

        [Fact]
        public void LoginData_SavedAndLoaded_KeepsServersAndOnlyAnEncryptedPassword()
        {
            // FilePath comes from the storage, not from m_dir, so the file is deleted in the
            // finally block rather than by Dispose.
            var storage = new XMLStorage<XmlLoginData>(false);
            var data = new XmlLoginData { LastSelectedServer = "dbsrv" };
            data.Connections.Add(new ConnectionData { ServerName = "localhost", UserName = "sa" });
            data.Connections.Add(new ConnectionData { ServerName = "dbsrv", UserName = "support", RememberPassword = true, EncryptedPassword = "pa55word" });
            try
            {
                storage.Save(data);
                XmlLoginData loaded = storage.Load();

                // The password must not appear as plain text in the written file, yet
                // GetDecryptedPassword returns it after loading.
                Assert.DoesNotContain("pa55word", File.ReadAllText(storage.FilePath));
                Assert.Equal("dbsrv", loaded.LastSelectedServer);
                // Connections keep the order they were added in, and a connection's ToString gives
                // its server name.
                Assert.Equal(new[] { "localhost", "dbsrv" }, loaded.Connections.Select(c => c.ToString()));
                Assert.Equal("support", loaded["dbsrv"].UserName);
                Assert.Equal("pa55word", loaded["dbsrv"].GetDecryptedPassword());
                // The localhost connection was saved without a password, so there is nothing to
                // decrypt.
                Assert.Null(loaded["localhost"].GetDecryptedPassword());
                // The indexer looks connections up by server name and gives null for an unknown
                // server instead of throwing.
                Assert.Null(loaded["otherserver"]);
            }
            finally
            {
                File.Delete(storage.FilePath);
            }
            // Once the file is gone, Load returns null rather than an empty object.
            Assert.Null(storage.Load());
        }

        [Fact]
        public void ChangeLogLevel_SetsTheRootAndTheLevelRangeFilters_AndKeepsAnAppendersOtherFilters()
        {
            // The File appender has a LevelRangeFilter from WARN to FATAL; the Orders appender has
            // only other filter types, which must come through unchanged.
            WriteFile("Tool.exe.config", string.Join("\n",
                "<configuration><log4net>",
                "  <appender name=\"File\" type=\"log4net.Appender.RollingFileAppender\">",
                "    <filter type=\"log4net.Filter.LevelRangeFilter\"><levelMin value=\"WARN\" /><levelMax value=\"FATAL\" /></filter>",
                "  </appender>",
                "  <appender name=\"Orders\" type=\"log4net.Appender.FileAppender\">",
                "    <filter type=\"log4net.Filter.StringMatchFilter\"><stringToMatch value=\"Order\" /></filter>",
                "    <filter type=\"log4net.Filter.DenyAllFilter\" />",
                "  </appender>",
                "  <root><level value=\"WARN\" /></root>",
                "</log4net></configuration>"));
            string config = Path.Combine(m_dir, "Tool.exe.config");

            using (var form = new ChangeLogLevelForm(config, false))
            {
                MethodInfo shown = typeof(ChangeLogLevelForm).GetMethod("ChangeLogLevelForm_Shown", BindingFlags.NonPublic | BindingFlags.Instance);
                // The Shown handler is called directly because the form is never displayed; the
                // level is then chosen in the combo box and OK is clicked, in that order.
                shown.Invoke(form, new object[] { form, EventArgs.Empty });
                ((ComboBox)typeof(ChangeLogLevelForm).GetField("m_cmbLevels", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).SelectedItem = "DEBUG";
                typeof(ChangeLogLevelForm).GetMethod("m_btnOk_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, EventArgs.Empty });
                // The file on disk is checked only after the form is disposed.
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }

            var saved = new XmlDocument();
            saved.Load(config);
            Assert.Equal("DEBUG", saved.SelectSingleNode("/configuration/log4net/root/level/@value").Value);
            // Only the lower bound of the range filter follows the new level; the upper bound
            // FATAL is kept, as is the Orders appender's string filter.
            Assert.Equal("DEBUG", saved.SelectSingleNode("//appender[@name='File']/filter/levelMin/@value").Value);
            Assert.Equal("FATAL", saved.SelectSingleNode("//appender[@name='File']/filter/levelMax/@value").Value);
            Assert.Equal("Order", saved.SelectSingleNode("//appender[@name='Orders']/filter/stringToMatch/@value").Value);
        }

        [Fact]
        public void QueryRefactoring_KeepsAStringLiteralOfTheWhereClauseALiteral()
        {
            // An empty Query marked as new lets the form be used without any stored query.
            using (var form = new ManageQueryForm { Query = new Query(), IsNewQuery = true })
            {
                var sql = (RichTextBox)typeof(ManageQueryForm).GetField("txtSqlCommand", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                sql.Text = "select ItemCode, ItemName from OITM where ItemType = 'I'";

                typeof(ManageQueryForm).GetMethod("btnRefactorSqlCmd_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, EventArgs.Empty });

                // Identifiers come back wrapped in double quotes, as the quote after ItemType
                // shows, while the literal 'I' keeps its single quotes and is not turned into an
                // identifier.
                Assert.Contains("ItemType\" = 'I'", sql.Text);
                Assert.DoesNotContain("\"I\"", sql.Text);
            }
        }

        [Fact]
        public void WorkflowScript_ReadsCalledFlowsParametersAndScreensButSkipsComments()
        {
            // The source has a line comment and a block comment spanning two lines, each holding a
            // Create call that must not count, plus one real Create and one Show of a screen
            // interface.
            string source = string.Join("\r\n",
                "public class PickScript {",
                "  public ReadWrite Binder<string> ItemCode;",
                "  public ReadOnly Binder<int> Quantity;",
                "  // var a = Create(\"Commented\");",
                "  /* var b = Create(\"Blocked\");",
                "     still comment */",
                "  var c = Create(\"SubPick\");",
                "  Show(typeof(Fensanix.Screens.IPickScreen));",
                "}");

            // The date string and the source are the last two arguments; the first four decide
            // IsObsolete, as the last three asserts show case by case.
            var details = new WfDetails("QcCheck", "Pick", false, true, "2024-01-01", source);

            // Only the Create call outside the comments is listed.
            Assert.Equal(new[] { "SubPick" }, details.CalledSubFlows);
            // ReadWrite and ReadOnly binder fields become parameters keyed by field name, shown
            // with their kind and generic type.
            Assert.Equal("Read-Write <string>", details.Parameters["ItemCode"].ToString());
            Assert.Equal("Read-Only <int>", details.Parameters["Quantity"].ToString());
            Assert.Equal(new[] { "PickScreen" }, details.Screens);
            Assert.True(details.IsObsolete);
            // A different script name with false, false, and QcCheck with true, false, both give a
            // script that is not obsolete.
            Assert.False(new WfDetails("QualityStatusScript", "Pick", false, false, null, null).IsObsolete);
            Assert.False(new WfDetails("QcCheck", "Pick", true, false, null, null).IsObsolete);
        }

        [Fact]
        public void CustomProjects_AreFoundPerCustomerBranchAndReadFromDefaultBuild()
        {
            // CustA/branch has a Default.build with SBO and customer properties and a src folder;
            // CustA/trunk has no Default.build; Notes has only a docs folder, neither branch nor
            // trunk.
            WriteFile("CustA/branch/Default.build", string.Join("\n",
                "<project>",
                "  <property name=\"SBO.Version\" value=\"10.0\" />",
                "  <property name=\"SBO.Default.Version\" value=\"9.3\" />",
                "  <property name=\"Customer.Name\" value=\"CUSTA\" />",
                "</project>"));
            Directory.CreateDirectory(Path.Combine(m_dir, "CustA", "branch", "src"));
            Directory.CreateDirectory(Path.Combine(m_dir, "CustA", "trunk"));
            Directory.CreateDirectory(Path.Combine(m_dir, "Notes", "docs"));

            // Results are sorted by name and then branch so the asserts do not depend on the order
            // the folders are scanned in.
            var projects = CustomProjectInfo.CollectCustomProjectData(m_dir).OrderBy(p => p.Name).ThenBy(p => p.Branch_or_Trunk).ToList();

            // A customer folder without branch or trunk still appears once, with not exist in
            // place of the branch.
            Assert.Equal(new[] { "CustA/branch", "CustA/trunk", "Notes/not exist" }, projects.Select(p => p.Name + "/" + p.Branch_or_Trunk));
            CustomProjectInfo branch = projects[0];
            // SboVer is the SBO.Version value with an SBO prefix; DefaultSboVersion and AliasName
            // are copied as they stand.
            Assert.Equal("SBO10.0", branch.SboVer);
            Assert.Equal("9.3", branch.DefaultSboVersion);
            Assert.Equal("CUSTA", branch.AliasName);
            Assert.Equal("No build", branch.BuildStatus);
            Assert.Equal("Old", branch.OldBuildScript);
            // A trunk folder without Default.build is listed with a flag and a note instead of
            // being skipped.
            Assert.True(projects[1].Default_build_is_missing);
            Assert.Equal("Default.build not exist", projects[1].Note);
            // The Notes entry leaves OldBuildScript empty, where the branch with a src folder
            // reports Old.
            Assert.Equal(string.Empty, projects[2].OldBuildScript);
        }

        [Fact]
        public void CustomProjects_WithoutASourceFolder_AreReadWithTheirWmsBranchVersion()
        {
            // Neither project has a src folder; each names its WMS branch through a relative
            // WMS.Branch path ending in src.
            WriteFile("CustB/branch/Default.build", string.Join("\n",
                "<project>",
                "  <property name=\"WMS.Branch\" value=\"..\\..\\PNG\\branches\\V18_2_1_0000\\src\" />",
                "</project>"));
            // The XML comment in this file also mentions the PNG branches; the version must still
            // come from the property value.
            WriteFile("CustC/trunk/Default.build", string.Join("\n",
                "<project>",
                "  <!-- built against the branches of PNG -->",
                "  <property name=\"WMS.Branch\" value=\"..\\..\\PNG\\branches\\V2020_08_0000\\src\" />",
                "</project>"));

            var projects = CustomProjectInfo.CollectCustomProjectData(m_dir).OrderBy(p => p.Name).ToList();

            Assert.Equal(new[] { "CustB/branch", "CustC/trunk" }, projects.Select(p => p.Name + "/" + p.Branch_or_Trunk));
            // WmsVerPath is the folder after branches; WmsVer keeps its first two parts joined by
            // a dot, so V18_2_1_0000 gives V18.2, and IVer reads those two parts as one number,
            // 182.
            Assert.Equal("V18_2_1_0000", projects[0].WmsVerPath);
            Assert.Equal("V18.2", projects[0].WmsVer);
            Assert.Equal(182, projects[0].IVer);
            // With a four-digit year part, V2020_08_0000 gives V2020.08.
            Assert.Equal("V2020.08", projects[1].WmsVer);
        }
    }
}
