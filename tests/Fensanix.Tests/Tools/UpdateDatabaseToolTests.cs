/*
 * Three tests check how the update tool gets its company: whether /Silent is parsed, what the main
 * form shows when it reads a rewritten copy of the shipped config in a separate application
 * domain, and what connection string the installer writes into a bare config. Each test gets a
 * fresh temp folder from the constructor. Dispose deletes that folder with its contents, so config
 * copies never carry over from one test to the next.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Configuration.Install;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Fensanix.Foundation.CommandLine;
using Fensanix.Sbo.Logex.Tools.UpdateDatabaseTool;
using Xunit;

namespace Fensanix.Tests.Tools
{
    /// <summary>
    /// How the database update tool is started: the setup tool writes the chosen company into the
    /// entry SboConnectionString of the tool's config and starts it, with /Silent in its test mode;
    /// the installer writes the same entry.
    /// </summary>
    public class UpdateDatabaseToolTests : IDisposable
    {
        /// <summary>
        /// The Guid in "N" format is 32 hex digits without hyphens, so each test instance gets its
        /// own folder name.
        /// </summary>
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "UpdateDatabaseToolTests_" + Guid.NewGuid().ToString("N"));

        public UpdateDatabaseToolTests()
        {
            Directory.CreateDirectory(m_dir);
        }

        public void Dispose()
        {
            // The recursive flag also removes the config files written inside; without it Delete
            // throws on a folder that is not empty.
            Directory.Delete(m_dir, true);
        }

        [Fact]
        public void SetupToolsTestSwitch_SilentIsRead()
        {
            var silent = new CommandLineSettings_UpdateDatabaseTool();
            var plain = new CommandLineSettings_UpdateDatabaseTool();

            // The no-op callback swallows parse messages, so only the boolean result shows whether
            // parsing worked.
            Assert.True(Parser.ParseArguments(new[] { "/Silent" }, silent, message => { }));
            Assert.True(Parser.ParseArguments(new string[0], plain, message => { }));

            Assert.True(silent.Silent);
            // With no arguments the switch keeps its default of false.
            Assert.False(plain.Silent);
        }

        /// <summary>
        /// Opens the tool's main form in an application domain of its own that reads the given
        /// config file, as the started tool reads its own.
        /// </summary>
        public class MainFormProbe : MarshalByRefObject
        {
            /// <summary>
            /// Runs inside the separate domain and returns plain strings, which cross the domain
            /// boundary by value, instead of the controls themselves.
            /// </summary>
            public string[] Open(string[] args)
            {
                using (var form = new MainForm(args))
                {
                    // Reads private fields by reflection; if a field is renamed, GetField returns
                    // null and the call throws.
                    Func<string, Control> control = name => (Control)typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                    return new[] { control("m_cmbConnection").Text, control("m_lblDatabaseName").Text };
                }
            }
        }

        [Fact]
        public void StartedBySetupTool_PreselectsTheCompanyItWrote()
        {
            // As the setup tool does: the company goes into the entry SboConnectionString of a
            // copy of the tool's shipped config.
            string shippedConfig = new Uri(typeof(CommandLineSettings_UpdateDatabaseTool).Assembly.CodeBase).LocalPath + ".config";
            string configPath = Path.Combine(m_dir, "Fensanix.Sbo.Logex.Tools.UpdateDatabaseTool.exe.config");
            var doc = new XmlDocument();
            doc.Load(shippedConfig);
            // The XPath picks the add element by its name attribute; if it is missing the cast
            // yields null and SetAttribute throws.
            var entry = (XmlElement)doc.SelectSingleNode("configuration/connectionStrings/add[@name='SboConnectionString']");
            entry.SetAttribute("connectionString", "Server=dbsrv;CompanyDB=ACME;DbUserName=sa;DbPassword=FIXED_x;UserName=manager;Password=FIXED_y;ServerType=MSSQL2016");
            doc.Save(configPath);

            // ApplicationBase is the test assembly's folder so the new domain can load
            // MainFormProbe and the tool. ConfigurationFile makes configuration reads in that
            // domain use the copy written above.
            AppDomain domain = AppDomain.CreateDomain("UpdateDatabaseTool", null, new AppDomainSetup
            {
                ApplicationBase = Path.GetDirectoryName(new Uri(typeof(MainFormProbe).Assembly.CodeBase).LocalPath),
                ConfigurationFile = configPath,
            });
            try
            {
                // MainFormProbe derives from MarshalByRefObject, so this returns a proxy and Open
                // runs in the new domain.
                var probe = (MainFormProbe)domain.CreateInstanceAndUnwrap(typeof(MainFormProbe).Assembly.FullName, typeof(MainFormProbe).FullName);
                string[] shown = probe.Open(new[] { "/Silent" });

                // The combo shows the entry's name and the label shows the CompanyDB value written
                // above, here ACME.
                Assert.Equal(new[] { "SboConnectionString", "Database: ACME" }, shown);
            }
            finally
            {
                // Unloading in finally frees the domain even when the assertion fails.
                AppDomain.Unload(domain);
            }
        }

        [Fact]
        public void Install_WritesTheCompanyIntoTheToolsConfig()
        {
            string configPath = Path.Combine(m_dir, "Fensanix.Sbo.Logex.Tools.UpdateDatabaseTool.exe.config");
            // A minimal config holding only the entry, with an empty connectionString, so anything
            // found there afterwards was written by Install.
            File.WriteAllText(configPath,
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><connectionStrings>" +
                "<add name=\"SboConnectionString\" connectionString=\"\" /></connectionStrings></configuration>");
            // The context is set before Install, and its parameters carry the values the installer
            // reads.
            var installer = new CustomInstaller();
            installer.Context = new InstallContext();
            installer.Context.Parameters["InstallDir"] = m_dir;
            installer.Context.Parameters["Server"] = "dbsrv";
            installer.Context.Parameters["Database"] = "ACME";
            // The remaining parameters are present but empty, so only server and company show up
            // in the asserted parts.
            foreach (string name in new[] { "DBUserName", "DBPassword", "SAPUserName", "SAPPassword", "LicenseServer", "ServerType" })
            {
                installer.Context.Parameters[name] = "";
            }

            installer.Install(new Hashtable());

            // OpenMappedExeConfiguration reads the given file, not the test host's own config.
            Configuration written = ConfigurationManager.OpenMappedExeConfiguration(
                new ExeConfigurationFileMap { ExeConfigFilename = configPath }, ConfigurationUserLevel.None);
            string connectionString = written.ConnectionStrings.ConnectionStrings["SboConnectionString"].ConnectionString;
            Assert.StartsWith("Server=dbsrv;CompanyDB=ACME;", connectionString);
            // Only the start and end are checked: the extra database is TORDENIA_ followed by the
            // company, so ACME gives TORDENIA_ACME.
            Assert.EndsWith(";ExtraDb=TORDENIA_ACME", connectionString);
        }
    }
}
