using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data.Providers;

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

        public static string ConnectionString => ConnectionStringOf(Company);

        private static string ConnectionStringOf(string company) =>
            "Server=" + Setting("FENSANIX_COMPANY_SERVER", "127.0.0.1:5432") + ";CompanyDB=" + company + ";DbUserName=" + company +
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

        private static readonly object s_upToDateLock = new object();
        private static bool s_upToDate;

        /// <summary>
        /// The test company's twin (its name and _UPD), made by stubs/db/setup.sh and brought up to date by
        /// the update tool's database version updater, once per run: the other tests keep a company the
        /// update tool never ran on.
        /// </summary>
        public static string UpToDateCompany
        {
            get
            {
                string company = Company + "_UPD";
                lock (s_upToDateLock)
                {
                    if (!s_upToDate)
                    {
                        string bin = Path.GetDirectoryName(new Uri(typeof(ToolJob).Assembly.CodeBase).LocalPath);
                        string setup = Path.GetFullPath(Path.Combine(bin, "..", "..", "..", "stubs", "db", "setup.sh"));
                        using (Process process = Process.Start(new ProcessStartInfo("bash", "\"" + setup + "\" " + company) { UseShellExecute = false }))
                        {
                            process.WaitForExit();
                            if (process.ExitCode != 0)
                                throw new InvalidOperationException(setup + " " + company + " failed");
                        }
                        // Its own application domain, as the update tool runs apart: the updater sets the
                        // connection manager's source and other process-wide values.
                        AppDomain domain = AppDomain.CreateDomain("Updater", null, new AppDomainSetup { ApplicationBase = bin });
                        try
                        {
                            // The updater names its script resources after the program that runs it (the entry
                            // assembly): a tool's start that only prints its usage makes one.
                            domain.ExecuteAssembly(Path.Combine(bin, "Fensanix.Sbo.Logex.Tools.HanaReportSettingTool.exe"), new[] { "/?" });
                            var updater = (Updater)domain.CreateInstanceAndUnwrap(typeof(Updater).Assembly.FullName, typeof(Updater).FullName);
                            if (!updater.UpdateToLatestVersion(ConnectionStringOf(company)))
                                throw new InvalidOperationException("The database version updater stopped on " + company);
                        }
                        finally
                        {
                            AppDomain.Unload(domain);
                        }
                        s_upToDate = true;
                    }
                }
                return company;
            }
        }

        /// <summary>What the update tool's Start runs with its default choices (upgrade, user fields) on a company not at the updater's version.</summary>
        public class Updater : MarshalByRefObject
        {
            public bool UpdateToLatestVersion(string connectionString)
            {
                AppDomain.CurrentDomain.AssemblyResolve += TordeniaGeneralProviderBase.CurrentDomain_AssemblyResolve;
                TordeniaDbConnectionMgr.GI.SetConnectionSource(connectionString);
                using (var connection = new SboConnection(connectionString))
                {
                    connection.Open();
                    SboHelper.SboUsername = connection.SboUserName;
                    // A company an earlier run brought up to date stays as it is.
                    if (TordeniaDbVersionUpdaterProvider.HasLatestVersion(out _, out _, out _, connection))
                        return true;
                    var parameters = new TordeniaDbVersionUpdaterProvider.TordeniaDbVersionUpdaterParameters { UpgradeDatabase = true, CreateUDFs = true };
                    return new TordeniaDbVersionUpdaterProvider(connection, parameters).UpdateToLatestVersion();
                }
            }
        }

        /// <summary>Starts the tool on the test company; editConfig may change its config text further. Gives what it wrote.</summary>
        public string Run(Assembly tool, Func<string, string> editConfig, params string[] args)
        {
            return Run(tool, Company, editConfig, args);
        }

        /// <summary>Starts the tool on the given company.</summary>
        public string Run(Assembly tool, string company, Func<string, string> editConfig, params string[] args)
        {
            string exe = new Uri(tool.CodeBase).LocalPath;
            Directory.CreateDirectory(Folder);
            string copy = Path.Combine(Folder, Path.GetFileName(exe));
            File.Copy(exe, copy, true);
            if (File.Exists(exe + ".config"))
            {
                string config = Regex.Replace(File.ReadAllText(exe + ".config"),
                    "(name=\"SboConnectionString\" connectionString=\")[^\"]*", m => m.Groups[1].Value + ConnectionStringOf(company));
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
            // A tool may still be closing its log in the folder: what cannot be removed stays in the temp folder.
            try
            {
                if (Directory.Exists(Folder))
                    Directory.Delete(Folder, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
