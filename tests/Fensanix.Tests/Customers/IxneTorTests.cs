/*
 * Opens the HANA-mode test company that the other customer tests share, runs raw statements on it,
 * and checks a heat code link row. OpenCompany reads the company, server and credentials from
 * environment variables with fallbacks and opens the connection. Once per process, it then creates
 * the history configuration table before any business object is added, and s_historyConfigMade
 * records that this was done. The test registers the link table and object, adds a link carrying
 * only a document entry, and reads the row back through a parameterized query.
 */
using System;
using System.Collections.Generic;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.IxneTor.BusinessObjects;
using Fensanix.Sbo.Logex.IxneTor.Providers;
using Xunit;

namespace Fensanix.Tests.Customers
{
    /// <summary>
    /// IxneTor's heat code link on the company database that stubs/db/setup.sh makes (settings as in
    /// DiApi/CompanyDatabaseTests).
    /// </summary>
    public class IxneTorTests
    {
        /// <summary>
        /// An unset or empty variable both fall back, so FENSANIX_COMPANY_DB set to an empty string
        /// still gives SBOTEST.
        /// </summary>
        private static string Setting(string name, string fallback)
        {
            var value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? fallback : value;
        }

        internal static SboConnection OpenCompany()
        {
            // The company name doubles as the database user name.
            var companyDb = Setting("FENSANIX_COMPANY_DB", "SBOTEST");
            var connection = new SboConnection(new SAPbobsCOM.Company
            {
                Server = Setting("FENSANIX_COMPANY_SERVER", "127.0.0.1:5432"),
                CompanyDB = companyDb,
                DbUserName = companyDb,
                DbPassword = Setting("FENSANIX_DB_PASSWORD", "fensanix"),
                UserName = Setting("FENSANIX_SBO_USER", "manager"),
                Password = Setting("FENSANIX_SBO_PASSWORD", "manager"),
                DbServerType = SAPbobsCOM.BoDataServerTypes.dst_HANADB,
            });
            connection.Open();
            // The flag is set only after the table call returns, so a call that throws is tried
            // again on the next open.
            if (!s_historyConfigMade)
            {
                // Adding or updating a Fensanix business object first looks for its table's history
                // configuration; the table holding it comes with the product's database update.
                connection.DbTool.CreateUpdateTableNotInTransaction(typeof(Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.TordeniaHistoryConfigTable));
                s_historyConfigMade = true;
            }
            return connection;
        }

        private static bool s_historyConfigMade;

        /// <summary>Runs a statement on the company through the DI API and gives its result.</summary>
        internal static SAPbobsCOM.Recordset RunQuery(SboConnection connection, string sql)
        {
            // No parameters are bound; callers build the whole SQL text themselves.
            var rs = (SAPbobsCOM.Recordset)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.BoRecordset);
            rs.DoQuery(sql);
            return rs;
        }

        [Fact]
        public void HeatCodeLinkIsStoredWithMinusOneForMissingLineAndSupervisor()
        {
            using (var connection = OpenCompany())
            {
                new SboUserTableMDProvider(connection).AddUpdateBO(typeof(TordeniaLinkPicklistLineHeatCodes));
                new SboUserObjectMDProvider(connection).AddUpdateBO(typeof(TordeniaLinkPicklistLineHeatCodes));
                var heatCode = "H" + Guid.NewGuid().ToString("N").Substring(0, 10);

                // Passes only document entry 42. Line and supervisor are null and are expected
                // back as -1.
                new TordeniaHeatCodeProvider(connection).AddDocumentLinkToHeatCode(heatCode, null, 42, null, null);

                using (var rs = SboRecordsetHelper.RunQuery(LogProvider.GetLogger(typeof(IxneTorTests)),
                    "SELECT \"U_DocEntry\", \"U_LineNum\", \"U_SuperVisor\", \"Code\", \"Name\" FROM \"@TORDENIA_EVBERA_PLLC\" WHERE \"U_HeatCode\" = @1",
                    connection, new List<KeyValuePair<string, object>> { new KeyValuePair<string, object>("@1", heatCode) }))
                {
                    Assert.False(rs.EoF);
                    Assert.Equal(42, rs.GetTypedValue<int>("U_DocEntry"));
                    Assert.Equal(-1, rs.GetTypedValue<int>("U_LineNum"));
                    Assert.Equal(-1, rs.GetTypedValue<int>("U_SuperVisor"));
                    // Code and Name must hold the same generated key.
                    Assert.Equal(rs.GetTypedValue<string>("Code"), rs.GetTypedValue<string>("Name"));
                }
            }
        }
    }
}
