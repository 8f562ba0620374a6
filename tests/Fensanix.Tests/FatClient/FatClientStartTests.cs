using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Fensanix.Foundation.CommandLine;
using CommandLineSettings = Fensanix.Sbo.Logex.Execute.CommandLineSettings;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.SlimScreen;
using Fensanix.Foundation.Workflows;
using Fensanix.Sbo.Logex.Execute;
using Xunit;

namespace Fensanix.Tests.FatClient
{
    /// <summary>
    /// The client as its exe starts it: in an application domain of its own whose base is bin/ and whose
    /// configuration is the exe's App.config, pointed at the test company (FENSANIX_COMPANY_SERVER,
    /// FENSANIX_COMPANY_DB, FENSANIX_DB_PASSWORD) and a fresh folder for the compiled flows.
    /// </summary>
    public sealed class FatClientDomain : IDisposable
    {
        public static readonly string CompanyDb = Setting("FENSANIX_COMPANY_DB", "SBOTEST");
        public readonly string ConnectionString;
        public readonly string ScriptAssembliesPath = Path.Combine(Path.GetTempPath(), "fatclient-" + Guid.NewGuid().ToString("N"));
        private readonly AppDomain m_domain;

        private static string Setting(string name, string fallback)
        {
            var value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? fallback : value;
        }

        public static string BinFolder()
        {
            var folder = new DirectoryInfo(Path.GetDirectoryName(new Uri(typeof(FatClientDomain).Assembly.CodeBase).LocalPath));
            while (folder != null && !File.Exists(Path.Combine(folder.FullName, "Fensanix.sln")))
            {
                folder = folder.Parent;
            }
            return Path.Combine(folder.FullName, "bin");
        }

        public FatClientDomain()
        {
            string bin = BinFolder();
            var config = new XmlDocument();
            config.Load(Path.Combine(bin, "Fensanix.Sbo.Logex.Execute.FatClient.exe.config"));
            ConnectionString = $"Server={Setting("FENSANIX_COMPANY_SERVER", "127.0.0.1:5432")};CompanyDB={CompanyDb};DbUserName={CompanyDb};" +
                $"DbPassword=FIXED_{Setting("FENSANIX_DB_PASSWORD", "fensanix")};UserName=manager;Password=FIXED_manager;ServerType=HANA";
            ((XmlElement)config.SelectSingleNode("configuration/connectionStrings/add[@name='SboConnectionString']")).SetAttribute("connectionString", ConnectionString);
            ((XmlElement)config.SelectSingleNode("configuration/appSettings/add[@key='Fensanix.ScriptAssembliesPath']")).SetAttribute("value", ScriptAssembliesPath);
            Directory.CreateDirectory(ScriptAssembliesPath);
            string configFile = Path.Combine(ScriptAssembliesPath, "FatClient.config");
            config.Save(configFile);

            m_domain = AppDomain.CreateDomain("FatClient", null, new AppDomainSetup { ApplicationBase = bin, ConfigurationFile = configFile });
        }

        public T Create<T>() where T : MarshalByRefObject
        {
            return (T)m_domain.CreateInstanceFromAndUnwrap(typeof(T).Assembly.Location, typeof(T).FullName);
        }

        /// <summary>
        /// The domain is not unloaded: on Mono, unloading a domain whose DI stand-in has opened the company
        /// (Npgsql) before the test host itself has done so corrupts the runtime's type data, and the host's
        /// next company connection crashes it (class.c assertion or SIGSEGV). The domain ends with the host.
        /// </summary>
        public void Dispose()
        {
            Directory.Delete(ScriptAssembliesPath, true);
        }
    }

    /// <summary>Runs the client's start inside the client's domain and reports what it joined.</summary>
    public class FatClientStart : MarshalByRefObject
    {
        public string[] Join(string[] args)
        {
            var settings = new CommandLineSettings();
            if (!Parser.ParseArguments(args, settings, message => { }))
            {
                return null;
            }
            using (Form container = Program.CreateScreenContainer(settings))
            {
                var controller = (IDeviceController)container.GetType().GetField("m_deviceController", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(container);
                return new[]
                {
                    controller.GetType().FullName, controller.DeviceType, controller.DeviceInstanceId,
                    (controller.ScreenContainer == container).ToString(),
                    TordeniaDbConnectionMgr.GI.GetSboConnectionStringForDirectConnection(null).CompanyDB,
                    WorkflowInstanceBase.IsPocket.ToString(),
                    string.Join(",", (System.Collections.ObjectModel.ReadOnlyCollection<string>)container.GetType().GetField("m_screenAssemblies", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(container)),
                };
            }
        }
    }

    [Collection("SlimScreen")]
    public class FatClientStartTests
    {
        [Fact]
        public void Start_JoinsTheDeviceOfTheSwitchesToTheCompanyAndTheScreens()
        {
            using (var domain = new FatClientDomain())
            {
                var pocket = domain.Create<FatClientStart>().Join(new[] { "-t:RFScanner", "-i:RF01", "-f-" });
                Assert.Equal(new[] { "Fensanix.Sbo.Logex.Wwf.DeviceControllerFatClient", "RFScanner", "RF01", "True", FatClientDomain.CompanyDb, "True",
                    "Fensanix.Foundation.SlimScreen.WinGui.PocketSize" }, pocket);
                // the flows of the company are kept in a folder of its own
                Assert.True(Directory.Exists(Path.Combine(domain.ScriptAssembliesPath, FatClientDomain.CompanyDb)));

                var touch = domain.Create<FatClientStart>().Join(new[] { "-t:Touch", "-i:T01", "-k", "-a:Fensanix.Foundation.SlimScreen.WinGui.TouchScreen" });
                Assert.Equal("False", touch[5]);
                Assert.Equal("Fensanix.Foundation.SlimScreen.WinGui.TouchScreen", touch[6]);
            }
        }
    }
}
