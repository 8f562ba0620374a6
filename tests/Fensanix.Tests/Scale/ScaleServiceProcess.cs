using System;
using System.Diagnostics;
using System.IO;
using System.Xml;
using Fensanix.Tests.LogexServices;

namespace Fensanix.Tests.Scale
{
    /// <summary>
    /// The scale service started as its README says (`Fensanix.Sbo.Logex.ScaleComm.Service.exe /console`), from
    /// a copy of the exe whose config names the test company and the given settings (the bin folder on
    /// MONO_PATH), ended with Enter. A process rather than an application domain: on Mono, unloading a domain in
    /// which the DI stand-in opened the company corrupts the runtime's type data for the test host.
    /// </summary>
    internal sealed class ScaleServiceProcess : IDisposable
    {
        const string Exe = "Fensanix.Sbo.Logex.ScaleComm.Service.exe";
        readonly string m_dir = Path.Combine(Path.GetTempPath(), "scale-" + Guid.NewGuid().ToString("N"));
        readonly Process m_process;

        public ScaleServiceProcess(params string[] settings)
        {
            Directory.CreateDirectory(m_dir);
            File.Copy(Path.Combine(LogexAssemblies.BinFolder, Exe), Path.Combine(m_dir, Exe));
            var config = new XmlDocument();
            config.Load(Path.Combine(LogexAssemblies.BinFolder, Exe + ".config"));
            string companyDb = Setting("FENSANIX_COMPANY_DB", "SBOTEST");
            ((XmlElement)config.SelectSingleNode("configuration/connectionStrings/add[@name='SboConnectionString']")).SetAttribute("connectionString",
                "Server=" + Setting("FENSANIX_COMPANY_SERVER", "127.0.0.1:5432") + ";CompanyDB=" + companyDb + ";DbUserName=" + companyDb +
                ";DbPassword=FIXED_" + Setting("FENSANIX_DB_PASSWORD", "fensanix") + ";UserName=manager;Password=FIXED_manager;ServerType=HANA");
            for (int i = 0; i < settings.Length; i += 2)
            {
                ((XmlElement)config.SelectSingleNode("configuration/appSettings/add[@key='" + settings[i] + "']")).SetAttribute("value", settings[i + 1]);
            }
            config.Save(Path.Combine(m_dir, Exe + ".config"));

            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(m_dir, Exe) + "\" /console")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                WorkingDirectory = m_dir,
            };
            start.EnvironmentVariables["MONO_PATH"] = LogexAssemblies.BinFolder;
            m_process = Process.Start(start);
            string line;
            while ((line = m_process.StandardOutput.ReadLine()) != null && line != "Press <Enter> to stop")
            {
                Output += line + System.Environment.NewLine;
            }
        }

        /// <summary>What the service printed before it waited for Enter.</summary>
        public string Output { get; } = "";

        static string Setting(string name, string fallback)
        {
            string value = System.Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? fallback : value;
        }

        public void Dispose()
        {
            try
            {
                m_process.StandardInput.WriteLine();
                if (!m_process.WaitForExit(10000))
                {
                    m_process.Kill();
                }
            }
            catch (InvalidOperationException) { }
            m_process.Dispose();
            try { Directory.Delete(m_dir, true); } catch (IOException) { }
        }
    }
}
