using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Fensanix.Foundation.Data.Sbo;

namespace Fensanix.Tests.ToolsJobs
{
    /// <summary>
    /// Runs a tool as its README starts it (mono X.exe args), from a folder of its own that holds the exe,
    /// its .exe.config pointed at the test company (FENSANIX_COMPANY_SERVER / FENSANIX_COMPANY_DB, as
    /// DiApi/CompanyDatabaseTests) and any files the test puts there; the libraries come from the tests' bin/.
    /// </summary>
    internal sealed class ToolJob : IDisposable
    {
        public string Folder { get; } = Path.Combine(Path.GetTempPath(), "tooljob_" + Guid.NewGuid().ToString("N"));

        private static string Setting(string name, string fallback)
        {
            var value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? fallback : value;
        }

        public static string Company => Setting("FENSANIX_COMPANY_DB", "SBOTEST");

        public static string ConnectionString =>
            "Server=" + Setting("FENSANIX_COMPANY_SERVER", "127.0.0.1:5432") + ";CompanyDB=" + Company + ";DbUserName=" + Company +
            ";DbPassword=FIXED_" + Setting("FENSANIX_DB_PASSWORD", "fensanix") + ";UserName=" + Setting("FENSANIX_SBO_USER", "manager") +
            ";Password=FIXED_" + Setting("FENSANIX_SBO_PASSWORD", "manager") + ";ServerType=HANA";

        /// <summary>The test company, opened through the data layer as the tools open it.</summary>
        public static SboConnection OpenCompany()
        {
            TordeniaDbConnectionMgr.GI.SetConnectionSource(ConnectionString);
            var connection = new SboConnection(ConnectionString);
            connection.Open();
            return connection;
        }

        /// <summary>Runs a statement on the company through the DI API.</summary>
        public static SAPbobsCOM.Recordset Query(SboConnection connection, string sql)
        {
            var rs = (SAPbobsCOM.Recordset)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.BoRecordset);
            rs.DoQuery(sql);
            return rs;
        }

        /// <summary>Starts the tool; editConfig may change its config text further. Gives what it wrote.</summary>
        public string Run(Assembly tool, Func<string, string> editConfig, params string[] args)
        {
            string exe = new Uri(tool.CodeBase).LocalPath;
            Directory.CreateDirectory(Folder);
            string copy = Path.Combine(Folder, Path.GetFileName(exe));
            File.Copy(exe, copy, true);
            if (File.Exists(exe + ".config"))
            {
                string config = Regex.Replace(File.ReadAllText(exe + ".config"),
                    "(name=\"SboConnectionString\" connectionString=\")[^\"]*", m => m.Groups[1].Value + ConnectionString);
                File.WriteAllText(copy + ".config", editConfig == null ? config : editConfig(config));
            }
            var startInfo = new ProcessStartInfo("mono", "\"" + copy + "\" " + string.Join(" ", args.Select(a => "\"" + a + "\"")));
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardOutput = true;
            startInfo.RedirectStandardError = true;
            startInfo.WorkingDirectory = Folder;
            startInfo.EnvironmentVariables["MONO_PATH"] = Path.GetDirectoryName(exe);
            startInfo.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process process = Process.Start(startInfo))
            {
                var error = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output + error.Result;
            }
        }

        public void Dispose()
        {
            if (Directory.Exists(Folder))
                Directory.Delete(Folder, true);
        }
    }
}
