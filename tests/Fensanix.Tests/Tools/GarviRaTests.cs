/*
 * Exercises the setup tool's offline parts in a temporary folder that each test instance creates
 * and deletes. These are fat client batch files written and read back through BatchFileManager,
 * the install configuration saved and loaded as XML, and the configuration objects' naming and
 * parent rules. It also covers the setup providers that rewrite a component's config files or copy
 * and remove its files. The config-rewriting tests build a configuration with NewConfiguration,
 * attach a component to its system with NewComponent, run a provider task found by name through
 * RunInstall, and then read the written XML back with XPath.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Sbo.Logex.Tools.GarviRa.Business;
using Fensanix.Sbo.Logex.Tools.GarviRa.Business.BatchFiles;
using Fensanix.Sbo.Logex.Tools.GarviRa.Business.Configuration;
using Fensanix.Sbo.Logex.Tools.GarviRa.Providers;
using Fensanix.Sbo.Logex.Tools.GarviRa.Tools;
using Xunit;

namespace Fensanix.Tests.Tools
{
    /// <summary>
    /// The setup tool's jobs that run without the host: fat client batch files, the install
    /// configuration file, and the setup steps that copy files and rewrite config files.
    /// </summary>
    public class GarviRaTests : IDisposable
    {
        /// <summary>
        /// Unique per test instance, so parallel or repeated runs never write into each other's
        /// files.
        /// </summary>
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "GarviRaTests_" + Guid.NewGuid().ToString("N"));

        public GarviRaTests()
        {
            Directory.CreateDirectory(m_dir);
        }

        public void Dispose()
        {
            Directory.Delete(m_dir, true);
        }

        /// <summary>
        /// Writes text under the test folder, creating any missing parent folders first, and
        /// returns the full path; names may hold forward slashes, which Path.Combine passes through
        /// as separators.
        /// </summary>
        private string WriteFile(string name, string text)
        {
            string path = Path.Combine(m_dir, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        #region Batch files

        [Fact]
        public void BatchFile_WrittenAndReadBack_KeepsEverySwitch()
        {
            // The manager is generic over the batch file type; CreateDefaultBatchFile gives one
            // with every switch at its default, which the test then changes.
            var manager = new BatchFileManager<FatClientBatchFile>();
            FatClientBatchFile batch = manager.CreateDefaultBatchFile();
            batch.DeviceType = "Scanner";
            batch.ScreenAssemblies = new[] { "A.Screens", "B.Screens" };
            batch.FullScreen = false;
            batch.Keyboard = true;
            batch.InitialClientSizeWidth = 480;
            string path = Path.Combine(m_dir, "client.bat");
            var errors = new List<Exception>();

            // Failures are collected in errors instead of being thrown; the executable path is
            // written first, ahead of the switches.
            manager.WriteBatchFile(path, batch, @"C:\Fensanix\FatClient.exe", ref errors);
            string text = File.ReadAllText(path);
            // ApplicationCodes is never set here, so the four codes expected below are what the
            // default batch file carries through the write and the read.
            FatClientBatchFile read = manager.ReadBatchFile(path, ref errors);

            // The executable path is quoted and followed by the switches, starting with the device
            // type.
            Assert.StartsWith("\"C:\\Fensanix\\FatClient.exe\" /t:Scanner ", text);
            // A list is written after /a: joined by a comma and a space, and a false bool as its
            // switch followed by a minus.
            Assert.Contains(" /a:A.Screens, B.Screens /f- ", text);
            Assert.Empty(errors);
            Assert.Equal("Scanner", read.DeviceType);
            Assert.Equal(new[] { "A.Screens", "B.Screens" }, read.ScreenAssemblies);
            Assert.False(read.FullScreen);
            Assert.True(read.Keyboard);
            Assert.Equal(480, read.InitialClientSizeWidth);
            Assert.Equal(new[] { "SLIM_SCR", "ERROR", "LOG", "GENERAL" }, read.ApplicationCodes);
        }

        [Fact]
        public void BatchFile_Read_CollectsErrorsAndFallsBackToDefaults()
        {
            var manager = new BatchFileManager<FatClientBatchFile>();
            var errors = new List<Exception>();

            // Each failing read adds its exception to errors and still returns a batch file, with
            // defaults for whatever it could not read.
            FatClientBatchFile noPath = manager.ReadBatchFile(null, ref errors);
            manager.ReadBatchFile(Path.Combine(m_dir, "missing.bat"), ref errors);
            // "foo" is no switch; "/f:yes" is neither + nor -, so the bool keeps its type default
            // (false), not the switch default (true); "/w" without a value takes the switch default.
            FatClientBatchFile read = manager.ReadBatchFile(WriteFile("odd.bat", "\"x.exe\" foo /f:yes /w /h:100"), ref errors);

            // The errors come in the order of the reads: the null path, then the missing file,
            // then one read error for odd.bat.
            Assert.IsType<ArgumentNullException>(errors[0]);
            Assert.IsType<FileNotFoundException>(errors[1]);
            Assert.IsType<BatchFileReadException>(errors[2]);
            Assert.Equal(3, errors.Count);
            // With no file at all, the defaults hold: full screen on and the placeholder device
            // type.
            Assert.True(noPath.FullScreen);
            Assert.Equal("DeviceTypeNotSet", noPath.DeviceType);
            Assert.False(read.FullScreen);
            // /w had no value, so the width takes the switch default of 240, while /h:100 is read
            // as given.
            Assert.Equal(240, read.InitialClientSizeWidth);
            Assert.Equal(100, read.InitialClientSizeHeight);
        }

        [Fact]
        public void BatchFile_WithSpacesInTheExecutablePath_ReadsBackWithoutErrors()
        {
            var manager = new BatchFileManager<FatClientBatchFile>();
            FatClientBatchFile batch = manager.CreateDefaultBatchFile();
            batch.DeviceType = "Scanner";
            string path = Path.Combine(m_dir, "client.bat");
            var errors = new List<Exception>();

            // The space in the executable path must stay inside the quotes, or the reader would
            // split the path into extra tokens and report errors.
            manager.WriteBatchFile(path, batch, @"C:\Program Files\Fensanix\FatClient.exe", ref errors);
            FatClientBatchFile read = manager.ReadBatchFile(path, ref errors);

            Assert.Empty(errors);
            Assert.Equal("Scanner", read.DeviceType);
        }

        [Fact]
        public void BatchFile_StringWithASpace_ReadsBackWhole()
        {
            var manager = new BatchFileManager<FatClientBatchFile>();
            FatClientBatchFile batch = manager.CreateDefaultBatchFile();
            batch.DeviceType = "Hand Scanner";
            string path = Path.Combine(m_dir, "client.bat");
            var errors = new List<Exception>();

            // A value holding a space has to come back as one token, not be cut at the space.
            manager.WriteBatchFile(path, batch, @"C:\Fensanix\FatClient.exe", ref errors);
            FatClientBatchFile read = manager.ReadBatchFile(path, ref errors);

            Assert.Empty(errors);
            Assert.Equal("Hand Scanner", read.DeviceType);
        }

        #endregion

        #region Install configuration file

        /// <summary>
        /// Loads from a temporary path with no file behind it as the starting configuration, then
        /// attaches a general configuration with three connections and a system with no components.
        /// Each part is linked through Parent. The passwords are set so the save test can check
        /// that they are not written in plain text.
        /// </summary>
        private static FensanixConfiguration NewConfiguration(out GeneralConfiguration general, out SystemConfiguration system)
        {
            FensanixConfiguration config = FensanixConfiguration.LoadFensanixConfiguration(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml"));
            general = new GeneralConfiguration("General")
            {
                SAPLicenseServerAddress = "sapsrv:30000",
                DatabaseServer = "dbsrv",
                SAPDbServerType = SboServerType.MSSQL2016,
                DbUserName = "sa",
                DbPassword = "dbsecret",
                DbCultureInfo = "en-US",
                InstallationNumber = "0123456789",
            };
            // Parent is what hooks the general part into the configuration;
            // config.GeneralConfiguration then returns this same object.
            general.Parent = config;
            general.SboConnectionConfigurations.Add(new SboConnectionConfiguration { Alias = "DB1", CompanyDb = "SBO_ONE", SAPUserName = "manager", SAPPassword = "b1secret" });
            general.SboConnectionConfigurations.Add(new SboConnectionConfiguration { Alias = "DB2", CompanyDb = "SBO_TWO", SAPUserName = "manager", SAPPassword = "b1secret" });
            // The only Test connection; the fat client rewrite for a component of the default
            // environment writes no DB3 entry for it.
            general.SboConnectionConfigurations.Add(new SboConnectionConfiguration { Alias = "DB3", CompanyDb = "SBO_TEST", SAPUserName = "manager", SAPPassword = "b1secret", Environment = InstallEnvironment.Test });
            system = new SystemConfiguration("Main") { InstallDirectory = @"C:\Fensanix", Components = new List<FensanixComponentConfiguration>() };
            system.Parent = config;
            return config;
        }

        [Fact]
        public void InstallConfiguration_SavedAndLoaded_KeepsSettingsHidesPasswordsAndDropsUnknownComponents()
        {
            GeneralConfiguration general;
            SystemConfiguration system;
            FensanixConfiguration config = NewConfiguration(out general, out system);
            // One known component code and one unknown one; the load keeps only the known one.
            system.Components.Add(new FensanixComponentConfiguration { Code = FensanixComponentCodes.FensanixSboLogexTools, Required = true });
            system.Components.Add(new FensanixComponentConfiguration { Code = "Fensanix.Sbo.Logex.Retired" });
            string path = Path.Combine(m_dir, "FensanixInstallConfig.xml");

            FensanixConfiguration.SaveFensanixConfiguration(path, config);
            FensanixConfiguration loaded = FensanixConfiguration.LoadFensanixConfiguration(path);

            // The passwords are absent from the written file yet come back on the loaded object,
            // so saving stores them in another form and loading restores them.
            Assert.DoesNotContain("b1secret", File.ReadAllText(path));
            Assert.DoesNotContain("dbsecret", File.ReadAllText(path));
            Assert.Equal("General", loaded.GeneralConfiguration.Name);
            Assert.Equal("dbsecret", loaded.GeneralConfiguration.DbPassword);
            Assert.Equal(SboServerType.MSSQL2016, loaded.GeneralConfiguration.SAPDbServerType);
            Assert.Equal("b1secret", loaded.GeneralConfiguration.SboConnectionConfigurations[0].SAPPassword);
            Assert.Equal(InstallEnvironment.Test, loaded.GeneralConfiguration.SboConnectionConfigurations[2].Environment);
            // Assert.Single fails if the unknown code had survived the load.
            FensanixComponentConfiguration component = Assert.Single(loaded.SystemConfigurations.Single().Components);
            Assert.Equal(FensanixComponentCodes.FensanixSboLogexTools, component.Code);
            Assert.True(component.Required);
        }

        [Fact]
        public void Configuration_NameIsRequiredAndSetOnce_AndParentKeepsTheSystemList()
        {
            GeneralConfiguration general;
            SystemConfiguration system;
            FensanixConfiguration config = NewConfiguration(out general, out system);

            // An empty name throws exactly ArgumentNullException, and renaming after construction
            // throws ArgumentException.
            Assert.Throws<ArgumentNullException>(() => new SystemConfiguration(""));
            Assert.Throws<ArgumentException>(() => system.Name = "Other");
            Assert.Same(general, config.GeneralConfiguration);
            // The system is already attached by NewConfiguration; setting the same parent again
            // adds no second entry, and null takes it out of the list.
            system.Parent = config;
            Assert.Single(config.SystemConfigurations);
            system.Parent = null;
            Assert.Empty(config.SystemConfigurations);
        }

        [Fact]
        public void WorkInfo_SortsCustomFilesByFolderMarkerAndIsDroppedWithoutCustomFiles()
        {
            // The handler supplies the file list the system sorts; HasCustomFiles decides whether
            // any work info is made at all.
            var system = new SystemConfiguration("Main") { HasCustomFiles = true };
            system.GetCustomFiles += () => new[] { @"C:\c\Logex\a\b.dll", @"C:\c\Logex\x.dll", @"C:\c\Tools\t.exe", @"C:\c\WorkflowScripts\w.cs", @"C:\c\readme.txt" };

            // Each path is filed under the marker folder it contains, Logex, Tools or
            // WorkflowScripts. The root runs up to and including that marker, and the rest is kept
            // as a relative path. For example, C:\c\Logex\a\b.dll gives the root C:\c\Logex\ and
            // a\b.dll. readme.txt matches no marker and is in none of the lists checked.
            SystemConfiguration.WorkInfoData info = system.GetWorkInfo();

            Assert.Equal(@"C:\c\Logex\", info.CustomLogexFiles.RootPath);
            Assert.Equal(new[] { @"a\b.dll", "x.dll" }, info.CustomLogexFiles.RelativeFilePaths);
            Assert.Equal(new[] { "t.exe" }, info.CustomToolsFiles.RelativeFilePaths);
            Assert.Equal(new[] { "w.cs" }, info.CustomWorkflowScripts.RelativeFilePaths);
            // A group with no matching files has a null list, not an empty one.
            Assert.Null(info.CustomAddOnPlugin.RelativeFilePaths);
            system.HasCustomFiles = false;
            // Without custom files the whole work info is null.
            Assert.Null(system.GetWorkInfo());
        }

        [Fact]
        public void ComponentConfiguration_NamesTestInstallsApart()
        {
            var component = new FensanixComponentConfiguration
            {
                AvailableComponent = new FensanixComponent { Code = FensanixComponentCodes.FensanixSboLogexTools, Name = "Tools" },
                SboConnectionAlias = "DB1",
                Environment = InstallEnvironment.Test,
            };

            // With no install map, FullName is the name, then the alias in brackets, then TEST for
            // a test install. Once an install map is set, TEST moves from FullName to
            // InstallMapFull.
            Assert.Equal("Tools (DB1) TEST", component.FullName);
            component.InstallMap = @"\Server";
            Assert.Equal("Tools (DB1)", component.FullName);
            Assert.Equal(@"\Server TEST", component.InstallMapFull);
            component.Environment = InstallEnvironment.Production;
            // A production install adds no suffix.
            Assert.Equal(@"\Server", component.InstallMapFull);
        }

        #endregion

        #region Setup steps

        /// <summary>
        /// Creates a component installed in the given folder, optionally tied to a connection
        /// alias, and sets its Parent so the providers find the system and its general connections.
        /// </summary>
        private static FensanixComponentConfiguration NewComponent(SystemConfiguration system, string installDirectory, string alias = null)
        {
            var component = new FensanixComponentConfiguration { InstallDirectory = installDirectory, SboConnectionAlias = alias };
            component.Parent = system;
            return component;
        }

        /// <summary>
        /// Runs Install for the one task with that name and returns the result the task filled;
        /// Single throws if that name is missing or repeated.
        /// </summary>
        private static SetupTaskResult RunInstall(BaseSetupProvider provider, string taskName)
        {
            var result = new SetupTaskResult();
            provider.GetSetupTasks().Single(t => t.Name == taskName).Install(result);
            return result;
        }

        [Fact]
        public void ComponentManager_FindsTheSetupProviderByComponentCode()
        {
            var manager = new ComponentManager();
            var component = new FensanixComponentConfiguration { AvailableComponent = new FensanixComponent { Code = FensanixComponentCodes.FensanixSboLogexLicenseServer } };

            // The provider is chosen by the component's code and has the component and the manager
            // set on it.
            BaseSetupProvider provider = manager.GetSetupProvider(component);
            // Changing the code afterwards leaves the provider already returned as it is; a fresh
            // lookup with the unknown code gives null.
            component.AvailableComponent.Code = "Fensanix.Sbo.Logex.Unknown";

            Assert.IsType<LicenseServerSetupProvider>(provider);
            Assert.Same(component, provider.Configuration);
            Assert.Same(manager, provider.Manager);
            Assert.Equal(new[] { "Program Files", "Configuration", "Windows Service" }, provider.GetSetupTasks().Select(t => t.Name));
            // The Configuration task has no Remove step.
            Assert.Null(provider.GetSetupTasks()[1].Remove);
            Assert.Null(manager.GetSetupProvider(component));
        }

        [Fact]
        public void FatClientConfiguration_RewritesConnectionsOfItsEnvironmentAndAddsMissingColours()
        {
            GeneralConfiguration general;
            SystemConfiguration system;
            NewConfiguration(out general, out system);
            // The config sits in a subfolder of the install directory, so the provider has to look
            // below the top level to find it.
            string configPath = WriteFile(@"fat/Sub/Fensanix.Sbo.Logex.Execute.FatClient.exe.config",
                "<configuration><connectionStrings><add name=\"DB1\" connectionString=\"old\" lockItem=\"true\" /><add name=\"Legacy\" connectionString=\"x\" /></connectionStrings>" +
                "<appSettings><add key=\"Fensanix.Error.BackColorHtml\" value=\"#FF0000\" /></appSettings></configuration>");
            var provider = new FatClientSetupProvider { Configuration = NewComponent(system, Path.Combine(m_dir, "fat")) };

            SetupTaskResult result = RunInstall(provider, "Configuration");
            var xml = new XmlDocument();
            xml.Load(configPath);

            Assert.Equal(SetupTaskState.InstallSuccess, result.State);
            XmlElement db1 = (XmlElement)xml.SelectSingleNode("configuration/connectionStrings/add[@name='DB1']");
            // DB1 is rewritten from the first configured connection: it carries the company
            // database but not the password, and its lockItem attribute is dropped.
            Assert.Contains("CompanyDB=SBO_ONE", db1.GetAttribute("connectionString"));
            Assert.DoesNotContain("b1secret", db1.GetAttribute("connectionString"));
            Assert.False(db1.HasAttribute("lockItem"));
            // Legacy matches no configured connection and is left as it was, lockItem included.
            Assert.Equal("true", ((XmlElement)xml.SelectSingleNode("configuration/connectionStrings/add[@name='Legacy']")).GetAttribute("lockItem"));
            // DB2 was missing and is added, while the Test connection DB3 is not written for this
            // component.
            Assert.NotNull(xml.SelectSingleNode("configuration/connectionStrings/add[@name='DB2']"));
            Assert.Null(xml.SelectSingleNode("configuration/connectionStrings/add[@name='DB3']"));
            // An existing colour setting keeps its value, and a missing one is added with its
            // default.
            Assert.Equal("#FF0000", ((XmlElement)xml.SelectSingleNode("configuration/appSettings/add[@key='Fensanix.Error.BackColorHtml']")).GetAttribute("value"));
            Assert.Equal("#ECECEE", ((XmlElement)xml.SelectSingleNode("configuration/appSettings/add[@key='Fensanix.Screen.Menu.BackColorHtml']")).GetAttribute("value"));
        }

        [Fact]
        public void NotificationListenerConfiguration_WritesItsOwnConnectionAndServiceSuffix()
        {
            GeneralConfiguration general;
            SystemConfiguration system;
            NewConfiguration(out general, out system);
            string configPath = WriteFile(@"listener/Listener.exe.config",
                "<configuration><connectionStrings /><sboNotificationSettings><service /></sboNotificationSettings></configuration>");
            // This component is tied to alias DB2.
            var provider = new SboNotificationListenerSetupProvider { Configuration = NewComponent(system, Path.Combine(m_dir, "listener"), "DB2") };

            RunInstall(provider, "Configuration");
            var xml = new XmlDocument();
            xml.Load(configPath);

            // The listener gets exactly one entry under a fixed name, built from the DB2
            // connection, and the alias as its service name suffix.
            XmlElement connection = (XmlElement)xml.SelectSingleNode("configuration/connectionStrings/add");
            Assert.Equal("SboConnectionString", connection.GetAttribute("name"));
            Assert.Contains("CompanyDB=SBO_TWO", connection.GetAttribute("connectionString"));
            Assert.Single(xml.SelectNodes("configuration/connectionStrings/add").Cast<XmlNode>());
            Assert.Equal("DB2", ((XmlElement)xml.SelectSingleNode("configuration/sboNotificationSettings/service")).GetAttribute("nameSuffix"));
        }

        [Fact]
        public void UpdateLicensing_UpdatesPresentKeysAddsMissingOnesAndForcesThePort()
        {
            GeneralConfiguration general;
            SystemConfiguration system;
            NewConfiguration(out general, out system);
            string configPath = WriteFile(@"lic/Fensanix.Foundation.Licensing.Sbo.ServiceHost.exe.config",
                "<configuration><appSettings><add key=\"SapLicenseServer\" value=\"old:1\" /></appSettings></configuration>");
            var provider = new LicenseServerSetupProvider { Configuration = NewComponent(system, Path.Combine(m_dir, "lic")) };

            // Called directly, not through a setup task.
            provider.UpdateLicensing();
            var xml = new XmlDocument();
            xml.Load(configPath);

            // The present key takes the license server host from the general configuration with
            // its port replaced. InstallationNumber and the other license server key were missing
            // and are added.
            Assert.Equal("sapsrv:40002", ((XmlElement)xml.SelectSingleNode("configuration/appSettings/add[@key='SapLicenseServer']")).GetAttribute("value"));
            Assert.Equal("0123456789", ((XmlElement)xml.SelectSingleNode("configuration/appSettings/add[@key='InstallationNumber']")).GetAttribute("value"));
            Assert.NotNull(xml.SelectSingleNode("configuration/appSettings/add[@key='ElderixLicenseServer']"));
        }

        [Fact]
        public void InstallAndRemoveFiles_KeepConfigsAndNamedFilesAndCopyListedCacheFiles()
        {
            // The component folder sits in a media folder beside an InstallerCache folder that the
            // file list points into.
            string source = Path.Combine(m_dir, "media", "Comp");
            string target = Path.Combine(m_dir, "target");
            WriteFile(@"media/Comp/a.dll", "new a");
            WriteFile(@"media/Comp/app.exe.config", "<configuration />");
            WriteFile(@"media/Comp/sub/b.dll", "new b");
            // fileList.txt names files to take from the sibling InstallerCache folder; the list
            // itself is not copied.
            WriteFile(@"media/Comp/fileList.txt", "cached.dll");
            WriteFile(@"media/InstallerCache/cached.dll", "from cache");
            // A config already in the target is kept, not overwritten by the one from the media.
            WriteFile(@"target/app.exe.config", "<configuration><kept /></configuration>");
            WriteFile(@"target/TordeniaLicenseData.xml", "licence");
            var provider = new ToolsSetupProvider();

            // Copies subfolders too, as sub/b.dll shows.
            provider.InstallFiles(source, target);

            Assert.Equal("new a", File.ReadAllText(Path.Combine(target, "a.dll")));
            Assert.Equal("new b", File.ReadAllText(Path.Combine(target, "sub", "b.dll")));
            Assert.Equal("from cache", File.ReadAllText(Path.Combine(target, "cached.dll")));
            Assert.Contains("<kept />", File.ReadAllText(Path.Combine(target, "app.exe.config")));
            Assert.False(File.Exists(Path.Combine(target, "fileList.txt")));

            // Deletes everything under the target except config files and the named file, and
            // removes folders left empty.
            provider.RemoveFiles(target, "TordeniaLicenseData.xml");

            // Ordinal order puts the name starting with an uppercase T before app.exe.config.
            Assert.Equal(new[] { "TordeniaLicenseData.xml", "app.exe.config" }, Directory.GetFiles(target).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
            Assert.Empty(Directory.GetDirectories(target));
        }

        [Fact]
        public void RemoveFiles_KeepsConfigsAndNamedFilesInSubfolders()
        {
            string target = Path.Combine(m_dir, "target");
            WriteFile(@"target/sub/app.exe.config", "<configuration />");
            WriteFile(@"target/sub/deep/TordeniaLicenseData.xml", "licence");
            WriteFile(@"target/other/a.dll", "a");

            // Kept files hold on to their folders: sub and sub/deep stay, while other, which holds
            // only a.dll, goes.
            new ToolsSetupProvider().RemoveFiles(target, "TordeniaLicenseData.xml");

            Assert.True(File.Exists(Path.Combine(target, "sub", "app.exe.config")));
            Assert.True(File.Exists(Path.Combine(target, "sub", "deep", "TordeniaLicenseData.xml")));
            Assert.False(Directory.Exists(Path.Combine(target, "other")));
        }

        #endregion

        #region Runtime section copier

        [Fact]
        public void RuntimeSectionCopier_ReplacesAddsOrRemovesTheRuntimeSection()
        {
            string source = WriteFile("source.config", "<configuration><runtime><assemblyBinding /></runtime></configuration>");
            string plain = WriteFile("plain.config", "<configuration><appSettings /></configuration>");
            string withOld = WriteFile("old.config", "<configuration>\n  <runtime><old /></runtime>\n  <appSettings />\n</configuration>");

            // The section is added where there was none and replaced where one existed; both calls
            // return true.
            Assert.True(RuntimeSectionCopier.CopyRuntimeSection(source, plain));
            Assert.True(RuntimeSectionCopier.CopyRuntimeSection(source, withOld));
            Assert.Contains("<runtime><assemblyBinding /></runtime>", File.ReadAllText(plain));
            Assert.DoesNotContain("<old />", File.ReadAllText(withOld));
            Assert.Contains("<appSettings />", File.ReadAllText(withOld));

            string empty = WriteFile("empty.config", "<configuration />");
            // A source without a runtime section returns false and leaves the target alone, unless
            // the third argument is true, in which case the target's section is removed.
            Assert.False(RuntimeSectionCopier.CopyRuntimeSection(empty, withOld));
            Assert.True(RuntimeSectionCopier.CopyRuntimeSection(empty, withOld, true));
            // The removed section's line goes with it, and the rest of the text keeps its layout.
            Assert.Equal("<configuration>\n  <appSettings />\n</configuration>", File.ReadAllText(withOld));
            // A missing source throws rather than returning false.
            Assert.Throws<FileNotFoundException>(() => RuntimeSectionCopier.CopyRuntimeSection(Path.Combine(m_dir, "none.config"), plain));
        }

        #endregion
    }
}
