/*
 * The first test builds a batch file with BatchFileManager. It strips the quoted program path from
 * the file's text and parses the remaining words with the client's own command-line parser, so
 * every chosen setting must make the round trip. The second test copies the update tool and its
 * config into a temp Tools folder. It builds a configuration tree (a general section with one
 * company, and a system with the tools component), opens the tools form in test mode and clicks
 * the run button. It then waits for the form to become enabled again and reads the config the form
 * wrote. MainForm.IsTest and MONO_PATH are process-wide, so they are saved and restored in
 * finally.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using Fensanix.Foundation.CommandLine;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Sbo.Logex.Tools.GarviRa.Business;
using Fensanix.Sbo.Logex.Tools.GarviRa.Business.BatchFiles;
using Fensanix.Sbo.Logex.Tools.GarviRa.Business.Configuration;
using Fensanix.Sbo.Logex.Tools.GarviRa.Providers;
using Fensanix.Sbo.Logex.Tools.GarviRa.UI;
using Fensanix.Sbo.Logex.Tools.GarviRa.UI.ConfigurationForms;
using Xunit;
using ClientSettings = Fensanix.Sbo.Logex.Execute.CommandLineSettings;

namespace Fensanix.Tests.ToolsC
{
    /// <summary>
    /// The setup tool's tasks that start another program: the SlimScreen client's batch file, read by the
    /// client's own command line, and the tools' Configure → Run, which writes the chosen company into the
    /// update tool's config and starts it.
    /// </summary>
    public class SetupToolTasksTests : IDisposable
    {
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "SetupToolTasks_" + Guid.NewGuid().ToString("N"));

        public SetupToolTasksTests()
        {
            Directory.CreateDirectory(m_dir);
        }

        public void Dispose()
        {
            Directory.Delete(m_dir, true);
        }

        [Fact]
        public void SlimScreenBatchFile_StartsTheClientWithItsSettings()
        {
            var manager = new BatchFileManager<FatClientBatchFile>();
            // Starts from the defaults and overrides four settings; ApplicationCodes keeps its
            // default, which is checked below.
            FatClientBatchFile batch = manager.CreateDefaultBatchFile();
            batch.DeviceType = "RFScanner";
            batch.DeviceInstanceId = "RF01";
            batch.ConnectionStringName = "TL1";
            batch.FullScreen = false;
            string path = Path.Combine(m_dir, "rf01.bat");
            var errors = new List<Exception>();
            // Errors are collected through the ref list instead of being thrown, so the list is
            // checked to be empty below.
            manager.WriteBatchFile(path, batch, "/opt/Fensanix/Fensanix.Sbo.Logex.Execute.FatClient.exe", ref errors);

            // The command line the client gets: the words after the quoted program.
            string[] args = Regex.Replace(File.ReadAllText(path), "^\"[^\"]*\" ", "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            var settings = new ClientSettings();

            Assert.Empty(errors);
            // On failure the message shows the words that were parsed.
            Assert.True(Parser.ParseArgumentsWithUsageWithErrorMessage(args, settings), string.Join(" ", args));
            Assert.Equal("RFScanner", settings.DeviceType);
            Assert.Equal("RF01", settings.DeviceInstanceId);
            Assert.Equal("TL1", settings.ConnectionStringName);
            Assert.False(settings.FullScreen);
            // This value was never set above, so it comes from the default batch file.
            Assert.Equal(new[] { "SLIM_SCR", "ERROR", "LOG", "GENERAL" }, settings.ApplicationCodes);
        }

        [Fact]
        public void ToolsRun_WritesTheChosenCompanyAndStartsTheUpdateTool()
        {
            string bin = Fensanix.Tests.LogexServices.LogexAssemblies.BinFolder;
            const string tool = "Fensanix.Sbo.Logex.Tools.UpdateDatabaseTool.exe";
            string installed = Path.Combine(m_dir, "Tools");
            Directory.CreateDirectory(installed);
            // Both the exe and its config are copied, because the form writes the company into the
            // config next to the installed exe.
            File.Copy(Path.Combine(bin, tool), Path.Combine(installed, tool));
            File.Copy(Path.Combine(bin, tool + ".config"), Path.Combine(installed, tool + ".config"));
            // The path points into the fresh folder, where no such file has been written.
            var config = FensanixConfiguration.LoadFensanixConfiguration(Path.Combine(m_dir, "none.xml"));
            // Parent links place the company under the configuration. The server and HANA server
            // type show up together in the written connection string asserted below.
            var general = new GeneralConfiguration("General") { Parent = config, DatabaseServer = "127.0.0.1:5432", SAPDbServerType = SboServerType.HANA, DbUserName = "SYSTEM", DbPassword = "fensanix" };
            // A company no server holds: the started update tool stops at once, touching no database.
            general.SboConnectionConfigurations.Add(new SboConnectionConfiguration { Alias = "NONE", CompanyDb = "NO_SUCH_COMPANY", SAPUserName = "manager", SAPPassword = "manager" });
            var system = new SystemConfiguration("Main") { Parent = config };
            // InstallDirectory points the form at the copied Tools folder, and BaseAssembly names
            // the exe to start there.
            var tools = new FensanixComponentConfiguration
            {
                Parent = system,
                Code = FensanixComponentCodes.FensanixSboLogexTools,
                InstallDirectory = installed,
                AvailableComponent = new FensanixComponent { Code = FensanixComponentCodes.FensanixSboLogexTools, Name = "Tools", BaseAssembly = tool },
            };
            // The originals are kept so finally can put them back for later tests in the same
            // process.
            bool wasTest = MainForm.IsTest;
            string monoPath = Environment.GetEnvironmentVariable("MONO_PATH");
            try
            {
                MainForm.IsTest = true;
                // The started tool finds its libraries in bin/, as installed beside them.
                Environment.SetEnvironmentVariable("MONO_PATH", bin);
                using (var form = new FensanixToolsConfigForm())
                {
                    form.Prepare(tools);
                    form.Show();
                    // Pumps pending messages so the newly shown form can finish loading before its
                    // button is looked up.
                    Application.DoEvents();
                    // The recursive Find also searches nested containers; Single throws unless
                    // exactly one control has that name.
                    var run = (Button)form.Controls.Find("btnRunUpdateDatabase", true).Single();

                    run.PerformClick();
                    // The form's being disabled right after the click is taken as proof that the
                    // tool started. This is read before the loop, which waits for the form to be
                    // enabled again.
                    bool started = !form.Enabled;
                    var waited = Stopwatch.StartNew();
                    // Polls every 50 ms for at most 60 s, roughly 1200 rounds, and keeps pumping
                    // messages so the form can react when the tool ends.
                    while (!form.Enabled && waited.Elapsed < TimeSpan.FromSeconds(60))
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(50);
                    }

                    var written = new XmlDocument();
                    written.Load(Path.Combine(installed, tool + ".config"));
                    string connection = ((XmlElement)written.SelectSingleNode("configuration/connectionStrings/add[@name='SboConnectionString']")).GetAttribute("connectionString");
                    Assert.True(started);
                    Assert.True(form.Enabled, "the update tool did not end");
                    // Only fragments are checked: the chosen company's CompanyDB, and the server
                    // followed directly by its server type.
                    Assert.Contains("CompanyDB=NO_SUCH_COMPANY;", connection);
                    Assert.Contains("Server=127.0.0.1:5432;ServerType=HANA;", connection);
                }
            }
            finally
            {
                // Restored even when an assertion fails, since both values affect the whole
                // process.
                MainForm.IsTest = wasTest;
                Environment.SetEnvironmentVariable("MONO_PATH", monoPath);
            }
        }
    }
}
