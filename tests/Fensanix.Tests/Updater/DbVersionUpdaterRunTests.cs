/*
 * Provisions one new company database by dropping and recreating it with a setup script, then runs
 * the database update tool against it once. xUnit builds the fixture a single time for the test
 * class and hands the same instance to every test, so rows one test commits, such as the
 * organisation structure company added by the second-run test, stay visible to the others. Tests
 * read the first run's result from FirstRunEnded and open their own connections through Open. One
 * test calls Run again to check that a repeated update on an already current database also exits
 * with success.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Transactions;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.Providers;
using SAPbobsCOM;
using Xunit;

namespace Fensanix.Tests.Updater
{
    /// <summary>
    /// A fresh stand-in company (UPDTEST, made anew by stubs/db/setup.sh), brought up to date once by the
    /// database version updater as the update tool runs it.
    /// </summary>
    public sealed class FreshCompanyFixture
    {
        /// <summary>
        /// Used as the company database name, as the database user name and, in the second-run
        /// test, as the code of the organisation structure company record.
        /// </summary>
        public const string Company = "UPDTEST";

        /// <summary>
        /// Server and database password come from environment variables when they are set, else
        /// from the defaults. The same string goes into the tool's config file in Run and into
        /// every connection Open makes, so the tool and the tests address one database.
        /// </summary>
        public readonly string ConnectionString = "Server=" + (Environment.GetEnvironmentVariable("FENSANIX_COMPANY_SERVER") ?? "127.0.0.1:5432") +
            ";CompanyDB=" + Company + ";DbUserName=" + Company + ";DbPassword=FIXED_" + (Environment.GetEnvironmentVariable("FENSANIX_DB_PASSWORD") ?? "fensanix") +
            ";UserName=manager;Password=FIXED_manager;ServerType=HANA";

        /// <summary>
        /// Set once in the constructor from the first Run; tests that depend on the updated schema
        /// assert it before anything else.
        /// </summary>
        public readonly bool FirstRunEnded;

        public FreshCompanyFixture()
        {
            // Climbs from the test assembly's folder one parent at a time until it reaches the
            // folder holding stubs/db/setup.sh, which is then used as the root.
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "stubs", "db", "setup.sh")))
            {
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            }
            // The drop comes first: --if-exists keeps a first-ever run from failing, and --force
            // lets sessions left open on the database not block the drop. setup.sh then builds the
            // company anew.
            Shell("su postgres -c \"dropdb --if-exists --force " + Company + "\"");
            Shell("bash '" + Path.Combine(root, "stubs", "db", "setup.sh") + "' " + Company);
            // The update runs only after both shell commands have exited 0; otherwise Shell's
            // assertion has already failed the constructor.
            FirstRunEnded = Run();
        }

        private static void Shell(string command)
        {
            // The whole command is handed to bash -c inside double quotes, so each of its own
            // double quotes is escaped as \" to survive that outer quoting.
            using (var process = Process.Start(new ProcessStartInfo("bash", "-c \"" + command.Replace("\"", "\\\"") + "\"") { UseShellExecute = false }))
            {
                process.WaitForExit();
                // A non-zero exit fails this assertion, which in the constructor aborts the
                // fixture and with it every test of the class.
                Assert.Equal(0, process.ExitCode);
            }
        }

        /// <summary>
        /// A run of the database update tool with /Silent on this company: a copy of the tool with a config
        /// naming it, loading its assemblies from bin/. True when the tool ends with success.
        /// </summary>
        public bool Run()
        {
            // Uses the test assembly's folder when the tool's executable is there, else the bin
            // folder beside it, under its parent.
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(bin, "Fensanix.Sbo.Logex.Tools.UpdateDatabaseTool.exe")))
            {
                bin = Path.Combine(Path.GetDirectoryName(bin.TrimEnd(Path.DirectorySeparatorChar)), "bin");
            }
            // A per-company temp folder. CreateDirectory does nothing when the folder exists, and
            // Copy with overwrite true replaces an earlier copy, so Run can be called more than
            // once.
            string dir = Path.Combine(Path.GetTempPath(), "fensanix-update-" + Company);
            Directory.CreateDirectory(dir);
            string exe = Path.Combine(dir, "Fensanix.Sbo.Logex.Tools.UpdateDatabaseTool.exe");
            File.Copy(Path.Combine(bin, "Fensanix.Sbo.Logex.Tools.UpdateDatabaseTool.exe"), exe, true);
            // The tool reads SboConnectionString from the .config file beside its executable.
            // Writing that file next to the copy points the tool at this company without touching
            // bin.
            File.WriteAllText(exe + ".config", "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><connectionStrings>" +
                "<add name=\"SboConnectionString\" connectionString=\"" + ConnectionString + "\" /></connectionStrings></configuration>");
            // Runs the copy under mono with /Silent. MONO_PATH set to bin lets the runtime resolve
            // the tool's assemblies from bin although the executable sits in the temp folder.
            var start = new ProcessStartInfo("mono", "\"" + exe + "\" /Silent") { UseShellExecute = false };
            start.EnvironmentVariables["MONO_PATH"] = bin;
            using (var process = Process.Start(start))
            {
                process.WaitForExit();
                // Only exit code 0 counts as success; the tool's output is not captured.
                return process.ExitCode == 0;
            }
        }

        /// <summary>
        /// Returns an already opened connection, which the caller disposes.
        /// </summary>
        public SboConnection Open()
        {
            var connection = new SboConnection(ConnectionString);
            connection.Open();
            return connection;
        }
    }

    /// <summary>
    /// The tests share one FreshCompanyFixture and check the version row, the seeded statuses and
    /// configuration, the notification procedure and a repeated run.
    /// </summary>
    public class DbVersionUpdaterRunTests : IClassFixture<FreshCompanyFixture>
    {
        private readonly FreshCompanyFixture m_company;

        public DbVersionUpdaterRunTests(FreshCompanyFixture company)
        {
            m_company = company;
        }

        [Fact]
        public void FreshCompanyGetsTheVersionRowOfTheLatestVersion()
        {
            // The version check means nothing unless the first run finished, so that is asserted
            // before reading.
            Assert.True(m_company.FirstRunEnded);
            using (var connection = m_company.Open())
            {
                // current and branch are not checked; the version row must name the Logex code at
                // database version 794.
                Assert.True(TordeniaDbVersionUpdaterProvider.HasLatestVersion(out TordeniaDbVersion version, out int current, out int branch, connection));
                Assert.Equal("Logex", version.Code);
                Assert.Equal(794, version.DbVersion);
                version.Dispose();
            }
        }

        [Fact]
        public void QualityStatusesAreAddedWithTheirTransitionsAndConfigurationWithItsConvertors()
        {
            using (var connection = m_company.Open())
            {
                var statuses = new TordeniaQualityStatusProvider(connection);
                // Each of these five seeded quality statuses must carry exactly five transitions.
                foreach (var code in new[] { TordeniaQualityStatusCodes.RELEASED_CODE, TordeniaQualityStatusCodes.QUARANTINE_CODE, TordeniaQualityStatusCodes.REJECTED_CODE, TordeniaQualityStatusCodes.RETURNED_CODE, TordeniaQualityStatusCodes.BLOCKED_CODE })
                {
                    using (var status = statuses.GetBO(code))
                    {
                        Assert.Equal(5, status.QualityStatusTransitions.Count);
                    }
                }
                // The G_APIKEY configuration must name convertor CONVSTR, and an extension row
                // with that code must exist, read through its provider.
                using (var config = new TordeniaConfigProvider(connection).GetBO("G_APIKEY"))
                using (var convertor = new Fensanix.Foundation.Data.Sbo.Providers.TordeniaExtensionProvider(connection).GetBO(config.ConvertorCode))
                {
                    Assert.Equal("CONVSTR", config.ConvertorCode);
                    Assert.NotNull(convertor);
                }
            }
        }

        [Fact]
        public void TransactionNotificationAnswersTheProbeAndQueuesADocumentAddedThroughTheDiApi()
        {
            using (var connection = m_company.Open())
            {
                Assert.True(TordeniaDbVersionUpdaterProvider.IsStoredProcedureOfFensanixInstalled(connection));

                // The item is added through the SAPbobsCOM Items object, so the company's
                // transaction notification procedure runs for it as for any add through the DI
                // API.
                var item = (IItems)connection.Company.GetBusinessObject(BoObjectTypes.oItems);
                // "UPD" plus ten uppercase hex characters of a new GUID gives a 13-character code
                // that differs on each run of the test.
                item.ItemCode = "UPD" + Guid.NewGuid().ToString("N").Substring(0, 10).ToUpperInvariant();
                item.ItemName = "Queued item";
                Assert.Equal(0, item.Add());

                string queued = null;
                // Reads the whole queue and keeps the last row whose key is the new item code. If
                // no row matches, queued stays null and the assertion below fails.
                using (var reader = connection.CreateCommand("SELECT \"Key\", \"Action\", \"ObjectType\", \"Column\", \"Source\" FROM \"TORDENIA_NOTQ\"").ExecuteReader())
                {
                    while (reader.Read())
                    {
                        if (Convert.ToString(reader[0]) == item.ItemCode)
                        {
                            queued = string.Join(" ", Convert.ToString(reader[1]), Convert.ToString(reader[2]), Convert.ToString(reader[3]), Convert.ToString(reader[4]));
                        }
                    }
                }
                // Action, object type, column and source, joined by single spaces.
                Assert.Equal("A 4 ItemCode S", queued);
            }
        }

        /// <summary>
        /// An upgrade carries the put-away generator of the company's record over, so the company is first
        /// set up in the organisation structure, as its editor does (its element type is not seeded by the
        /// updater: it is added here).
        /// </summary>
        [Fact]
        public void SecondRunOnTheUpToDateCompanyEndsToo()
        {
            Assert.True(m_company.FirstRunEnded);
            using (var connection = m_company.Open())
            using (var scope = new TransactionScope())
            {
                connection.EnlistTransaction(Transaction.Current);
                var types = new TordeniaOseTypeProvider(connection);
                // The company element type is added only when no type code maps to
                // TordeniaOseCompany yet, so a second one is not created.
                if (types.GetCodeForBOType(typeof(TordeniaOseCompany)) == null)
                {
                    using (var type = types.GetNewBO())
                    {
                        type.Code = "COMPANY";
                        type.Name = "Company";
                        // Stored as the type's full name, a comma and the assembly's short name,
                        // e.g. "Namespace.TordeniaOseCompany, AssemblyName".
                        type.BusinessObjectType = typeof(TordeniaOseCompany) + ", " + typeof(TordeniaOseCompany).Assembly.GetName().Name;
                        types.AddBO(type);
                    }
                }
                var companies = new TordeniaOseCompanyProvider(connection);
                using (var company = companies.GetNewBO())
                {
                    // The record's code is the company database name, so the organisation
                    // structure's company matches the company the tool updates.
                    company.Code = FreshCompanyFixture.Company;
                    company.Name = "Update test company";
                    company.LanguageCode = 3;
                    companies.AddBO(company);
                }
                scope.Complete();
            }

            // The tool runs again on the now current database with the organisation company in
            // place. It must exit 0 and leave the latest version row readable.
            Assert.True(m_company.Run());
            using (var connection = m_company.Open())
            {
                Assert.True(TordeniaDbVersionUpdaterProvider.HasLatestVersion(out TordeniaDbVersion version, out int current, out int branch, connection));
                version.Dispose();
            }
        }
    }
}
