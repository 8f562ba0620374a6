/*
 * Each test builds the real forms, panels or ComponentManager of the setup and update tools, then
 * checks what a user would see. Forms are shown and Application.DoEvents is pumped so that handles
 * and layout exist before controls are read. Files go to a temporary folder per test instance,
 * which Dispose deletes; xUnit creates a new instance for every test, so tests do not share it.
 * The install test also creates and removes a key under HKEY_LOCAL_MACHINE. The update tool test
 * runs in a second AppDomain so that the tool reads a config file copied into that folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Tools.GarviRa.Business;
using Fensanix.Sbo.Logex.Tools.GarviRa.Business.Configuration;
using Fensanix.Sbo.Logex.Tools.GarviRa.Providers;
using Fensanix.Sbo.Logex.Tools.GarviRa.UI.ConfigurationForms;
using Fensanix.Sbo.Logex.Tools.GarviRa.UI.ConfigurationPanels;
using Fensanix.Sbo.Logex.Tools.GarviRa.UI.Forms;
using Fensanix.Sbo.Logex.Tools.UpdateDatabaseTool;
using Xunit;

namespace Fensanix.Tests.SetupTool
{
    /// <summary>
    /// The setup tool's windows as the user works them under Xvfb: the "+" dialog, the tab it adds,
    /// the General tab's Save, and the update tool's Start once its connection is selected.
    /// </summary>
    public class SetupToolFormTests : IDisposable
    {
        /// <summary>
        /// The GUID in "N" format keeps folders from parallel or earlier runs apart.
        /// </summary>
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "SetupToolFormTests_" + Guid.NewGuid().ToString("N"));

        public SetupToolFormTests()
        {
            Directory.CreateDirectory(m_dir);
        }

        public void Dispose()
        {
            // Recursive delete also removes whatever an install or save left inside.
            Directory.Delete(m_dir, true);
        }

        /// <summary>
        /// Returns the first direct child of type T. Otherwise it searches each child's subtree in
        /// order and returns the first match, or null when there is none.
        /// </summary>
        private static T Find<T>(Control parent) where T : Control
        {
            return parent.Controls.OfType<T>().FirstOrDefault() ?? parent.Controls.Cast<Control>().Select(Find<T>).FirstOrDefault(c => c != null);
        }

        [Fact]
        public void AddSystemDialog_OpensAndReturnsTheName()
        {
            using (var dialog = new InputDialog())
            {
                dialog.Text = "New system";
                // As the user does: the dialog is shown, a name typed and OK clicked.
                dialog.Shown += (sender, e) =>
                {
                    // Value is set before OK is clicked, so the dialog closes with the typed name
                    // already in place.
                    dialog.Value = "Main";
                    ((Button)dialog.Controls.Find("btnOk", true).Single()).PerformClick();
                };

                // ShowDialog blocks until the Shown handler clicks OK; without that handler the
                // test would wait on a modal dialog.
                DialogResult result = dialog.ShowDialog(null, "System name:");

                Assert.Equal(DialogResult.OK, result);
                Assert.Equal("Main", dialog.Value);
            }
        }

        [Fact]
        public void TabAddedBeforeTheSelectedAddPage_IsTheOneShown()
        {
            // The tab control type is looked up by name in the UI assembly and created through
            // Activator with nonPublic true, so AddNewTab is reached by reflection too.
            Type tabControlType = typeof(InputDialog).Assembly.GetType("Fensanix.Sbo.Logex.Tools.GarviRa.UI.Controls.FensanixTabControl");
            var tabControl = (TabControl)Activator.CreateInstance(tabControlType, true);
            MethodInfo addNewTab = tabControlType.GetMethod("AddNewTab");
            using (var form = new Form())
            {
                // As the main form's designer and LoadTabs do: the "+" page is added on EndInit,
                // then the General tab and a system tab go before it.
                ((System.ComponentModel.ISupportInitialize)tabControl).BeginInit();
                form.Controls.Add(tabControl);
                ((System.ComponentModel.ISupportInitialize)tabControl).EndInit();
                // Showing the form and pumping messages creates the tab control's handle before
                // any tab is added.
                form.Show();
                Application.DoEvents();

                var general = (TabPage)addNewTab.Invoke(tabControl, new object[] { "General", false });
                Assert.True(general.Visible);
                // Selecting the last page, the "+" page, sets up the case the test name describes:
                // a tab added while the add page is selected.
                tabControl.SelectedIndex = tabControl.TabCount - 1;
                // The second argument is false for General and true for a system tab, as the main
                // form passes them.
                var system = (TabPage)addNewTab.Invoke(tabControl, new object[] { "Main", true });

                // The added tab must be both selected and visible, and the "+" page at the end
                // hidden; otherwise the add page would stay on screen.
                Assert.Same(system, tabControl.SelectedTab);
                Assert.True(system.Visible);
                Assert.False(tabControl.TabPages[tabControl.TabCount - 1].Visible);
                // General and Main must sit before the "+" page, in the order added.
                Assert.Equal(new[] { "General", "Main" }, tabControl.TabPages.Cast<TabPage>().Take(2).Select(p => p.Text));
            }
        }

        [Fact]
        public void GeneralTab_ChosenServerTypeIsSavedAndReadBack()
        {
            var general = new GeneralConfiguration("General");
            string path = Path.Combine(m_dir, "FensanixInstallConfig.xml");
            using (var form = new Form())
            {
                // The panel edits general directly, so validated edits land in that object without
                // a separate copy step.
                var panel = new GeneralConfigurationPanel(general) { Dock = DockStyle.Fill };
                form.Controls.Add(panel);
                form.Show();
                Application.DoEvents();
                // Sets the server type on the panel's first combo box, then moves focus to its
                // first text box so the combo box has been left before validation.
                Find<ComboBox>(panel).SelectedItem = SboServerType.HANA;
                Find<TextBox>(panel).Focus();

                // As Save does: pending edits are validated, then the configuration is written.
                form.ValidateChildren();
                // The file does not exist yet; loading it gives an empty configuration to fill, as
                // the install tests below also do.
                FensanixConfiguration config = FensanixConfiguration.LoadFensanixConfiguration(path);
                config.GeneralConfiguration = general;
                FensanixConfiguration.SaveFensanixConfiguration(path, config);
            }

            // Reading the file back after the form is gone shows the chosen value passed through
            // validation into general and was saved.
            Assert.Equal(SboServerType.HANA, FensanixConfiguration.LoadFensanixConfiguration(path).GeneralConfiguration.SAPDbServerType);
        }

        [Fact]
        public void ShippedComponents_EachHasItsSetupProviderAndItsProgramBesideTheSetupTool()
        {
            // The solution's bin/, where the setup tool and the programs it installs are built.
            string bin = Fensanix.Tests.LogexServices.LogexAssemblies.BinFolder;
            // Only GetSetupProvider is used here, to check each component has a provider.
            var manager = new ComponentManager();

            // Each Fensanix.*.Component.xml in bin describes one shipped component. The codes are
            // sorted ordinally so that file order does not affect the comparison with the four
            // expected codes.
            FensanixComponent[] components = Directory.GetFiles(bin, "Fensanix.*.Component.xml")
                .Select(file => XmlHelper.ReadXml<FensanixComponent>(File.ReadAllText(file))).ToArray();

            Assert.Equal(new[] { FensanixComponentCodes.FensanixSboLogexFatClient, FensanixComponentCodes.FensanixSboLogexSboNotificationListener, FensanixComponentCodes.FensanixSboLogexScaleCommService, FensanixComponentCodes.FensanixSboLogexTools },
                components.Select(c => c.Code).OrderBy(c => c, StringComparer.Ordinal));
            foreach (FensanixComponent component in components)
            {
                Assert.NotNull(manager.GetSetupProvider(new FensanixComponentConfiguration { AvailableComponent = component }));
                // Each component's BaseAssembly must be a file in bin; its name doubles as the
                // failure message.
                Assert.True(File.Exists(Path.Combine(bin, component.BaseAssembly)), component.BaseAssembly);
            }
        }

        [Fact]
        public void ToolsComponent_InstallCopiesAndConfiguresItAndRemoveTakesItAway()
        {
            string source = Path.Combine(m_dir, "media", FensanixComponentCodes.FensanixSboLogexTools);
            Directory.CreateDirectory(source);
            File.WriteAllText(Path.Combine(source, "Tool.exe"), "tool");
            // The shipped config has an empty SboConnectionString entry for the install to fill
            // in.
            File.WriteAllText(Path.Combine(source, "Tool.exe.config"), "<configuration><connectionStrings><add name=\"SboConnectionString\" connectionString=\"\" /></connectionStrings></configuration>");
            var config = FensanixConfiguration.LoadFensanixConfiguration(Path.Combine(m_dir, "none.xml"));
            // Server address, server type and database user are taken into the connection string
            // that install writes to Tool.exe.config.
            var general = new GeneralConfiguration("General") { Parent = config, DatabaseServer = "127.0.0.1:5432", SAPDbServerType = SboServerType.HANA, DbUserName = "FRM1", DbPassword = "fensanix" };
            // The FRM1 connection supplies the alias and company database for that connection
            // string.
            general.SboConnectionConfigurations.Add(new SboConnectionConfiguration { Alias = "FRM1", CompanyDb = "FRM1", SAPUserName = "manager", SAPPassword = "manager" });
            var system = new SystemConfiguration("Main") { Parent = config };
            // A name of its own: the install state is kept in the registry under it.
            var tools = new FensanixComponentConfiguration
            {
                Parent = system,
                Code = FensanixComponentCodes.FensanixSboLogexTools,
                InstallName = "Tools",
                AvailableComponent = new FensanixComponent { Code = FensanixComponentCodes.FensanixSboLogexTools, Name = "Tools " + Guid.NewGuid().ToString("N"), BaseAssembly = "Tool.exe", SourceDirectory = source },
                // As the tab reads it from the program in the media folder.
                AvailableVersion = "1.0.0.0",
            };
            var manager = new ComponentManager();
            var failures = new List<string>();
            // Collects only failed task steps, as "description: info", so an empty list means
            // every executed task succeeded.
            TaskExecutionDialog.CallbackProgress progress = (task, text, state, info) => { if (state == TaskExecutionDialog.Progress.Failed) failures.Add(task.Descr + ": " + info); };
            // The install state is read from HKEY_LOCAL_MACHINE under SOFTWARE\Fensanix\ followed
            // by the component's FullName.
            string key = @"SOFTWARE\Fensanix\" + tools.FullName;

            var tasks = new List<TaskExecutionDialog.Task>();
            // Install fills the task list; files are copied and configured only when the tasks are
            // executed on the next line.
            manager.Install(tools, Path.Combine(m_dir, "target"), tasks, null);
            // Tasks run in list order, each reporting through the same callback.
            tasks.ForEach(task => task.Execute(progress));
            // The component is installed into a folder named after its InstallName below the
            // target.
            string installed = Path.Combine(m_dir, "target", "Tools");
            string toolConfig = File.ReadAllText(Path.Combine(installed, "Tool.exe.config"));
            string state;
            using (var registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(key))
                state = Convert.ToString(registryKey.GetValue("InstallState"));

            Assert.Empty(failures);
            Assert.Equal(InstallState.Installed, tools.InstallState);
            Assert.Equal("Installed", state);
            Assert.True(File.Exists(Path.Combine(installed, "Tool.exe")));
            // The connection string entry is written under the alias FRM1, with server, type and
            // company database from the general settings.
            Assert.Contains("<add name=\"FRM1\" connectionString=\"Server=127.0.0.1:5432;ServerType=HANA;CompanyDB=FRM1;", toolConfig);

            tasks.Clear();
            // Uninstall also only queues tasks, run the same way as the install tasks.
            manager.Uninstall(tools, tasks);
            tasks.ForEach(task => task.Execute(progress));

            Assert.Empty(failures);
            Assert.Equal(InstallState.NotInstalled, tools.InstallState);
            // After uninstall, OpenSubKey returns null because the key is gone.
            Assert.Null(Microsoft.Win32.Registry.LocalMachine.OpenSubKey(key));
            // Tool.exe is removed while Tool.exe.config stays in the install folder.
            Assert.Equal(new[] { "Tool.exe.config" }, Directory.GetFiles(installed).Select(Path.GetFileName));
        }

        [Fact]
        public void ToolsConfigureForm_ListsTheConnectionsOfTheComponentsEnvironment()
        {
            var config = FensanixConfiguration.LoadFensanixConfiguration(Path.Combine(m_dir, "none.xml"));
            var general = new GeneralConfiguration("General") { Parent = config };
            general.SboConnectionConfigurations.Add(new SboConnectionConfiguration { Alias = "PROD", CompanyDb = "FRM1", Environment = InstallEnvironment.Production });
            general.SboConnectionConfigurations.Add(new SboConnectionConfiguration { Alias = "TRY", CompanyDb = "FRM2", Environment = InstallEnvironment.Test });
            var system = new SystemConfiguration("Main") { Parent = config };
            // The component belongs to the Test environment, so only the Test connection TRY is
            // expected in the grid; PROD belongs to Production.
            var tools = new FensanixComponentConfiguration { Parent = system, Environment = InstallEnvironment.Test };

            using (var form = new FensanixToolsConfigForm())
            {
                // Prepare gets the component before Show, so the grid is bound when the form first
                // lays out.
                form.Prepare(tools);
                form.Show();
                Application.DoEvents();
                var grid = (DataGridView)form.Controls.Find("grdConnectionStrings", true).Single();

                // Rows are bound to SboConnectionConfiguration items, so each row's DataBoundItem
                // is cast back to read its Alias.
                Assert.Equal(new[] { "TRY" }, grid.Rows.Cast<DataGridViewRow>().Select(r => ((SboConnectionConfiguration)r.DataBoundItem).Alias));
            }
        }

        /// <summary>
        /// Opens the update tool's main form in an application domain of its own that reads the
        /// given config file, as the started tool reads its own.
        /// </summary>
        public class UpdateToolProbe : MarshalByRefObject
        {
            /// <summary>
            /// Runs inside the second domain. It builds MainForm with the given arguments and
            /// returns the Enabled state of three private fields, in the order Start, upgrade
            /// database, update localizations.
            /// </summary>
            public bool[] Open(string[] args)
            {
                using (var form = new Fensanix.Sbo.Logex.Tools.UpdateDatabaseTool.MainForm(args))
                {
                    // Reads a non-public instance field by name and casts it to Control.
                    Func<string, Control> control = name => (Control)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                    return new[] { "m_btnStart", "m_chbUpgradeDB", "m_chbUpdateLocalizations" }.Select(name => control(name).Enabled).ToArray();
                }
            }
        }

        [Fact]
        public void UpdateTool_ConnectionSelectedAtStart_EnablesStartAndOptions()
        {
            // The config copy is named after the tool's executable and placed in the per-test
            // folder.
            string configPath = Path.Combine(m_dir, "Fensanix.Sbo.Logex.Tools.UpdateDatabaseTool.exe.config");
            var doc = new XmlDocument();
            // Loads the tool's own .config from beside its assembly, located through CodeBase, so
            // the new domain reads the same settings the started tool would.
            doc.Load(new Uri(typeof(CommandLineSettings_UpdateDatabaseTool).Assembly.CodeBase).LocalPath + ".config");
            doc.Save(configPath);
            // ApplicationBase is the folder of the test assembly so UpdateToolProbe resolves
            // there, and ConfigurationFile points at the copy.
            AppDomain domain = AppDomain.CreateDomain("UpdateDatabaseToolStart", null, new AppDomainSetup
            {
                ApplicationBase = Path.GetDirectoryName(new Uri(typeof(UpdateToolProbe).Assembly.CodeBase).LocalPath),
                ConfigurationFile = configPath,
            });
            try
            {
                // UpdateToolProbe derives from MarshalByRefObject, so a proxy is returned; Open
                // runs in the other domain, and the bool array comes back by value.
                var probe = (UpdateToolProbe)domain.CreateInstanceAndUnwrap(typeof(UpdateToolProbe).Assembly.FullName, typeof(UpdateToolProbe).FullName);

                // With no arguments, the form's start-up selection alone must leave Start and both
                // options enabled.
                Assert.Equal(new[] { true, true, true }, probe.Open(new string[0]));
            }
            finally
            {
                // Unloading in finally releases the second domain even when the assertion fails.
                AppDomain.Unload(domain);
            }
        }
    }
}
