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

        public static string ConnectionString => ConnectionStringOf(Company);

        internal static string ConnectionStringOf(string company) =>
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

        /// <summary>The given company, opened through the data layer without making it the connection source.</summary>
        public static SboConnection OpenCompany(string company)
        {
            var connection = new SboConnection(ConnectionStringOf(company));
            connection.Open();
            return connection;
        }

        /// <summary>Runs a statement with values (@1, @2, …) on the company, as the product's providers do.</summary>
        public static void Run(TordeniaDbConnection connection, string statement, params object[] values)
        {
            var parameters = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, object>>();
            for (int i = 0; i < values.Length; i++)
                parameters.Add(new System.Collections.Generic.KeyValuePair<string, object>("@" + (i + 1), values[i]));
            Fensanix.Foundation.Data.Sbo.Utilities.SboRecordsetHelper.RunQuery(Fensanix.Foundation.Diagnostics.LogProvider.GetLogger(typeof(ToolJob)), statement, connection, parameters).Dispose();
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
                        // In a process of its own, as the update tool runs apart: through the robot's csscript
                        // task, whose script gets the company's connection string.
                        using (var job = new ToolJob())
                        {
                            Directory.CreateDirectory(job.Folder);
                            string script = Path.Combine(job.Folder, "update.cs");
                            File.WriteAllText(script, UpdaterScript);
                            string output = job.Run(typeof(Fensanix.Sbo.Logex.Tools.Robot.RobotToolCommandLineSettings).Assembly, company, null,
                                "-t:csscript", "-a1:" + script);
                            if (!output.Contains("UPDATED True"))
                                throw new InvalidOperationException("The database version updater stopped on " + company + ":\n" + output);
                        }
                        s_upToDate = true;
                    }
                }
                return company;
            }
        }

        /// <summary>What the update tool's Start runs with its default choices (upgrade, user fields, localizations) on a company not at the updater's version.</summary>
        private const string UpdaterScript =
            "using System;\n" +
            "using Fensanix.Foundation.Data.Sbo;\n" +
            "using Fensanix.Foundation.Data.Sbo.Utilities;\n" +
            "using Fensanix.Foundation.Data.Sbo.BusinessObjects;\n" +
            "using Fensanix.Sbo.Logex.Data.Providers;\n" +
            "class Program\n{\n    static string CONNECTION_STRING;\n\n" +
            "    static void Main(string[] args)\n    {\n" +
            "        AppDomain.CurrentDomain.AssemblyResolve += TordeniaGeneralProviderBase.CurrentDomain_AssemblyResolve;\n" +
            "        TordeniaDbConnectionMgr.GI.SetConnectionSource(CONNECTION_STRING);\n" +
            "        using (var connection = new SboConnection(CONNECTION_STRING))\n        {\n" +
            "            connection.Open();\n" +
            "            SboHelper.SboUsername = connection.SboUserName;\n" +
            "            TordeniaDbVersion version; int current, branch;\n" +
            "            bool done = TordeniaDbVersionUpdaterProvider.HasLatestVersion(out version, out current, out branch, connection) ||\n" +
            "                new TordeniaDbVersionUpdaterProvider(connection, new TordeniaDbVersionUpdaterProvider.TordeniaDbVersionUpdaterParameters { UpgradeDatabase = true, CreateUDFs = true }).UpdateToLatestVersion();\n" +
            "            // and its localizations, as the tool's next step\n" +
            "            using (var direct = TordeniaDbConnectionMgr.GI.GetOpenDirectConnection(false))\n" +
            "                TordeniaDbVersionUpdaterProvider.AddUpdateLocalizations(direct, null);\n" +
            "            Console.WriteLine(\"UPDATED \" + done);\n" +
            "        }\n    }\n}\n";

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
