using System;
using System.Diagnostics;
using System.IO;
using System.Transactions;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using SAPbobsCOM;
using Xunit;

namespace Fensanix.Tests.Views
{
    /// <summary>
    /// A fresh stand-in company (VWTEST, made anew by stubs/db/setup.sh) brought up to date by the database
    /// update tool, set up in the organisation structure as its editor does, and brought up to date a
    /// second time: the views are those the second run kept.
    /// </summary>
    public sealed class ViewsCompany
    {
        /// <summary>The test classes of the views share the company (made once: a second drop would cut their pooled connections).</summary>
        [CollectionDefinition("Views")]
        public class Collection : ICollectionFixture<ViewsCompany>
        {
        }

        /// <summary>VWTEST, or FENSANIX_VIEWS_DB where another run has it.</summary>
        public static readonly string Company = Environment.GetEnvironmentVariable("FENSANIX_VIEWS_DB") ?? "VWTEST";

        public readonly string ConnectionString = "Server=" + (Environment.GetEnvironmentVariable("FENSANIX_COMPANY_SERVER") ?? "127.0.0.1:5432") +
            ";CompanyDB=" + Company + ";DbUserName=" + Company + ";DbPassword=FIXED_" + (Environment.GetEnvironmentVariable("FENSANIX_DB_PASSWORD") ?? "fensanix") +
            ";UserName=manager;Password=FIXED_manager;ServerType=HANA";

        public readonly bool RunsEnded;

        public static readonly ILog Log = LogProvider.GetLogger(typeof(ViewsCompany));

        public ViewsCompany()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "stubs", "db", "setup.sh")))
            {
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            }
            Shell("su postgres -c \"dropdb --if-exists --force " + Company + "\"");
            Shell("bash '" + Path.Combine(root, "stubs", "db", "setup.sh") + "' " + Company);
            RunsEnded = Run(Path.Combine(root, "bin"));
            using (var connection = Open())
            using (var scope = new TransactionScope())
            {
                connection.EnlistTransaction(Transaction.Current);
                // The company element's type (COMPANY) is one the update tool makes.
                var companies = new TordeniaOseCompanyProvider(connection);
                using (var company = companies.GetNewBO())
                {
                    company.Code = Company;
                    company.Name = "Views test company";
                    company.LanguageCode = 3;
                    companies.AddBO(company);
                }
                scope.Complete();
            }
            RunsEnded = RunsEnded && Run(Path.Combine(root, "bin"));
        }

        private static void Shell(string command)
        {
            using (var process = Process.Start(new ProcessStartInfo("bash", "-c \"" + command.Replace("\"", "\\\"") + "\"") { UseShellExecute = false }))
            {
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
            }
        }

        private bool Run(string bin)
        {
            string dir = Path.Combine(Path.GetTempPath(), "fensanix-update-" + Company);
            Directory.CreateDirectory(dir);
            string exe = Path.Combine(dir, "Fensanix.Sbo.Logex.Tools.UpdateDatabaseTool.exe");
            File.Copy(Path.Combine(bin, "Fensanix.Sbo.Logex.Tools.UpdateDatabaseTool.exe"), exe, true);
            File.WriteAllText(exe + ".config", "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><connectionStrings>" +
                "<add name=\"SboConnectionString\" connectionString=\"" + ConnectionString + "\" /></connectionStrings></configuration>");
            var start = new ProcessStartInfo("mono", "\"" + exe + "\" /Silent") { UseShellExecute = false };
            start.EnvironmentVariables["MONO_PATH"] = bin;
            using (var process = Process.Start(start))
            {
                process.WaitForExit();
                return process.ExitCode == 0;
            }
        }

        public SboConnection Open()
        {
            var connection = new SboConnection(ConnectionString);
            connection.Open();
            return connection;
        }

        /// <summary>Rows of a test, in the host's SQL, through the DI API stand-in.</summary>
        public static void Exec(TordeniaDbConnection connection, params string[] statements)
        {
            foreach (string sql in statements)
            {
                SboRecordsetHelper.RunQueryNoReturn(Log, sql, connection);
            }
        }

        /// <summary>An item added through the DI API, as the ERP's item master adds it.</summary>
        public static string AddItem(SboConnection connection, string prefix)
        {
            var item = (IItems)connection.Company.GetBusinessObject(BoObjectTypes.oItems);
            item.ItemCode = prefix + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
            item.ItemName = prefix;
            Assert.Equal(0, item.Add());
            return item.ItemCode;
        }

        /// <summary>
        /// A warehouse element and its product warehouse on the company's warehouse 01, then its storage
        /// locations, of the element types the update tool makes (one per business object type).
        /// </summary>
        public static void AddLocations(TordeniaDbConnection connection, string warehouse, params string[] locations)
        {
            var types = new TordeniaOseTypeProvider(connection);
            string warehouseType = types.GetCodeForBOType(typeof(TordeniaOseWarehouse)).Code, binType = types.GetCodeForBOType(typeof(TordeniaOseBin)).Code;
            Exec(connection, Insert("TORDENIA_OSEL", "'" + warehouse + "', '" + warehouse + "', '" + warehouseType + "'", "\"TypeCode\""),
                Insert("TORDENIA_OSWH", "'" + warehouse + "', '" + warehouse + "', '01'", "\"SboWhsCode\""));
            for (int i = 0; i < locations.Length; i++)
            {
                Exec(connection, Insert("TORDENIA_OSEL", "'" + locations[i] + "', '" + locations[i] + "', '" + binType + "', '" + warehouse + "', '" + warehouse + "'", "\"TypeCode\", \"ParentCode\", \"TordeniaWhsCode\""),
                    Insert("TORDENIA_OSSL", "'" + locations[i] + "', '" + locations[i] + "', " + (i + 1), "\"Sequence\""));
            }
        }

        private static string Insert(string table, string values, string moreColumns)
        {
            return "INSERT INTO \"" + table + "\" (\"Code\", \"Name\", " + moreColumns + ", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\") SELECT " + values +
                ", 1, CURRENT_DATE, 0, 1 FROM DUMMY WHERE NOT EXISTS (SELECT 1 FROM \"" + table + "\" WHERE \"Code\" = " + values.Substring(0, values.IndexOf(',')) + ")";
        }
    }
}
