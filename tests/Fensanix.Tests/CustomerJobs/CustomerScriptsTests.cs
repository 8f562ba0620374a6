/*
 * Holds helpers the customer job tests share and two tests of customer scripts read from their
 * assemblies. CreateViews is called by the BelriLor, CalvaRex and Selbenix tests to make each
 * named view from its embedded script. One test stores and reads back a tracking record through
 * its business object provider, after making its table once per company. The other runs a pick
 * list robot's proposal step on a warehouse and item of its own and checks, through the proposal
 * view and a log message captured in memory, that only the order whose stock is there is proposed.
 */
using System;
using System.Reflection;
using System.Text;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Resources;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.MiviRex.BusinessObjects;
using Fensanix.Sbo.Logex.MiviRex.Providers;
using Fensanix.Sbo.Logex.SelvoRix.BusinessObjects;
using Xunit;
using RunQuery = Fensanix.Tests.Customers.IxneTorTests;
using TordeniaGeneralProvider = Fensanix.Sbo.Logex.SelvoRix.Providers.TordeniaGeneralProvider;

namespace Fensanix.Tests.CustomerJobs
{
    /// <summary>
    /// Customer jobs that read the scripts their set-up embeds, on the test company: each script is put in
    /// place as the customer's set-up program does (read from its assembly, preprocessed, created as a view).
    /// </summary>
    public class CustomerScriptsTests
    {
        /// <summary>
        /// For each name, reads the resource prefix + name + ".sql" from the given assembly, passes
        /// it through the updater's PreprocessSqlScript and creates or updates the view under that
        /// name; views are made in the order the names are given.
        /// </summary>
        internal static void CreateViews(SboConnection connection, Assembly assembly, string prefix, params string[] views)
        {
            var updater = new TordeniaDbVersionUpdaterProvider(connection);
            foreach (string view in views)
                connection.DbTool.CreateUpdateView(view, updater.PreprocessSqlScript(ResourceHelper.ReadResourceContentAsString(assembly, prefix + view + ".sql")));
        }

        /// <summary>A sales delivery of one line, written as the host keeps it.</summary>
        internal static int AddDelivery(SboConnection connection)
        {
            // The same random number serves as DocEntry and DocNum; the single line's totals agree
            // with its header: 3 × 40 = 120.
            int docEntry = new Random().Next(1000000, int.MaxValue);
            RunQuery.RunQuery(connection, "INSERT INTO \"ODLN\" (\"DocEntry\", \"DocNum\", \"CardCode\", \"CardName\", \"Address2\", \"NumAtCard\", \"DocDueDate\", \"DocCur\", \"DocTotal\") " +
                "VALUES (" + docEntry + ", " + docEntry + ", 'C20000', 'Customer One', '1 Main Street', 'PO-7', '2026-12-15', 'EUR', 120)");
            RunQuery.RunQuery(connection, "INSERT INTO \"DLN1\" (\"DocEntry\", \"LineNum\", \"ItemCode\", \"Dscription\", \"Quantity\", \"Price\", \"LineTotal\", \"Weight1\") " +
                "VALUES (" + docEntry + ", 0, 'A00001', 'Article one', 3, 40, 120, 1.5)");
            return docEntry;
        }

        [Fact]
        public void MiviRexUpsTracking_KeepsTheTrackingNumberOfADelivery()
        {
            // The table script runs only when SYS.TABLES shows no TORDENIA_LL_UPSN in the current
            // schema, so a rerun skips it.
            using (var connection = RunQuery.OpenCompany())
            {
                // the table script as MiviRex's set-up runs it, once per company
                if (RunQuery.RunQuery(connection, "SELECT COUNT(*) FROM \"SYS\".\"TABLES\" WHERE \"SCHEMA_NAME\" = CURRENT_SCHEMA AND \"TABLE_NAME\" = 'TORDENIA_LL_UPSN'").Fields.Item(0).Value.Equals(0))
                    SboRecordsetHelper.RunSqlScript(Fensanix.Foundation.Diagnostics.LogProvider.GetLogger(typeof(CustomerScriptsTests)), ResourceHelper.ReadResourceContentAsString(typeof(TordeniaUPSTracking).Assembly, "Fensanix.Sbo.Logex.MiviRex.Scripts.Tables.TORDENIA_LL_UPSN.sql"), connection);
                // The record is added inside QualaRexTests.InTransaction; AddBO returns its key as
                // a string, which GetBO takes back as an int.
                var provider = new TordeniaUPSTrackingProvider(connection);
                var tracking = provider.GetNewBO();
                // A random number after "1Z" lets the comparison below tell this run's record from
                // earlier runs'.
                tracking.UPSTrackingNumber = "1Z" + new Random().Next(100000, 999999);
                tracking.SalesDeliveryDocEntry = 42;
                string key = null;
                CustomersC.QualaRexTests.InTransaction(connection, () => key = provider.AddBO(tracking));

                using (var saved = provider.GetBO(int.Parse(key)))
                {
                    Assert.Equal(tracking.UPSTrackingNumber, saved.UPSTrackingNumber);
                    Assert.Equal(42, saved.SalesDeliveryDocEntry);
                }
            }
        }
        /// <summary>
        /// Collects the named column of every row, as text, in the order the query returns them; no
        /// rows gives an empty array.
        /// </summary>
        static string[] Column(SboConnection connection, string sql, string column)
        {
            var values = new System.Collections.Generic.List<string>();
            for (var rs = RunQuery.RunQuery(connection, sql); !rs.EoF; rs.MoveNext())
                values.Add(Convert.ToString(rs.Fields.Item(column).Value));
            return values.ToArray();
        }

        [Fact]
        public void MelroLorPickListRobot_ProposalStepReadsTheOrdersWhoseStockIsThere()
        {
            using (var connection = RunQuery.OpenCompany())
            {
                // The logger is passed to RunSqlScript, which here gets the direct connection
                // rather than the company connection used for the table script above.
                var log = Fensanix.Foundation.Diagnostics.LogProvider.GetLogger(typeof(CustomerScriptsTests));
                // the view as MelroLor's set-up makes it: its script over the HANA connection
                using (var direct = new Fensanix.Foundation.Data.Sbo.TordeniaDbConnectionHana(connection.ConnectionStringObject))
                {
                    direct.Open();
                    SboRecordsetHelper.RunSqlScript(log, ResourceHelper.ReadResourceContentAsString(typeof(Fensanix.Sbo.Logex.MelroLor.SboCommands).Assembly,
                        "Fensanix.Sbo.Logex.MelroLor.Scripts.Views.TORDENIA_WHD_PICK_LIST_ROBOT_CREATE_PROPOSALS.sql"), direct);
                }
                // Fresh warehouse, location and item, with the item's U_TORDENIA_IMBP set to 'Y'
                // and 3 pieces released on the location whs + "L".
                string whs = "W" + new Random().Next(1000000, 9999999);
                string item = Views.ViewsCompany.AddItem(connection, "WHD");
                Views.ViewsCompany.AddLocations(connection, whs, whs + "L");
                RunQuery.RunQuery(connection, "UPDATE \"TORDENIA_OSWH\" SET \"SboWhsCode\" = '" + whs + "' WHERE \"Code\" = '" + whs + "'");
                RunQuery.RunQuery(connection, "UPDATE \"OITM\" SET \"U_TORDENIA_IMBP\" = 'Y' WHERE \"ItemCode\" = '" + item + "'");
                RunQuery.RunQuery(connection, "INSERT INTO \"TORDENIA_INVT\" (\"InternalKey\", \"ItemCode\", \"StorLocCode\", \"Quantity\", \"QualityStatusCode\", \"Uom\") VALUES (" + new Random().Next(1000000, int.MaxValue) + ", '" + item + "', '" + whs + "L', 3, 'RELEASED', 'pc')");
                // two orders of the item: 2 of the 3 in stock, and 5
                int docEntry = new Random().Next(1000000, int.MaxValue - 1);
                // docEntry's upper bound of int.MaxValue - 1 keeps docEntry + 1 from overflowing;
                // each line's open and open inventory quantities equal its ordered quantity.
                foreach (var order in new[] { Tuple.Create(docEntry, 2), Tuple.Create(docEntry + 1, 5) })
                {
                    RunQuery.RunQuery(connection, "INSERT INTO \"ORDR\" (\"DocEntry\", \"DocNum\", \"ObjType\", \"DocStatus\", \"CardCode\", \"DocDueDate\") VALUES (" + order.Item1 + ", " + order.Item1 + ", '17', 'O', 'C20000', '2026-12-15')");
                    RunQuery.RunQuery(connection, "INSERT INTO \"RDR1\" (\"DocEntry\", \"LineNum\", \"ObjType\", \"ItemCode\", \"Quantity\", \"OpenQty\", \"OpenInvQty\", \"WhsCode\", \"LineStatus\") VALUES (" + order.Item1 + ", 0, '17', '" + item + "', " + order.Item2 + ", " + order.Item2 + ", " + order.Item2 + ", '" + whs + "', 'O')");
                }

                // the status-change step's view, here with nothing to change
                RunQuery.RunQuery(connection, "CREATE OR REPLACE VIEW mlr_prsc_none AS SELECT CAST('' AS VARCHAR(50)) AS \"Code\", CAST('' AS VARCHAR(50)) AS \"Column\", CAST('' AS VARCHAR(50)) AS \"Value\", CAST('' AS VARCHAR(50)) AS \"Table\", 1 AS \"Sort\" WHERE 1 = 0");
                // Keys are "WHD_PLRB." plus an id: PLR-CP is true, PLR-CPVN names the proposal
                // view, PLR-CPOB lists DocDueDate then DocEntry, PLR-CPL and PLR-CW are false, and
                // PLR_PRSC names the view made just above, whose WHERE 1 = 0 gives the expected
                // columns but no rows.
                var parameters = new Fensanix.Foundation.Collections.TordeniaDictionary<string, Fensanix.Foundation.Data.Sbo.BusinessObjects.TordeniaParameterValue>();
                foreach (var p in new[] { Tuple.Create("PLR-CP", (object)true), Tuple.Create("PLR-CPVN", (object)"TORDENIA_WHD_PICK_LIST_ROBOT_CREATE_PROPOSALS"),
                    Tuple.Create("PLR-CPOB", (object)"\"DocDueDate\", \"DocEntry\""), Tuple.Create("PLR-CPL", (object)false), Tuple.Create("PLR-CW", (object)false), Tuple.Create("PLR_PRSC", (object)"mlr_prsc_none") })
                    parameters.Add("WHD_PLRB." + p.Item1, new Fensanix.Foundation.Data.Sbo.BusinessObjects.TordeniaParameterValue("WHD_PLRB." + p.Item1, p.Item1, p.Item2));
                var robot = (Fensanix.Sbo.Logex.Data.Generators.PickListRobot.IPickListRobot)Activator.CreateInstance(typeof(Fensanix.Sbo.Logex.MelroLor.Generators.PickListRobot.PickListRobot));
                robot.Connection = connection;
                // BasicConfigurator.Configure attaches the memory appender to log4net's root
                // logger, so the robot's messages can be checked after the run.
                var events = new log4net.Appender.MemoryAppender();
                log4net.Config.BasicConfigurator.Configure(events);
                // The robot runs on this run's warehouse; the second argument is null.
                robot.PerformPickListRobot(whs, null, parameters);

                // the product's procedure, which the robot calls first, left the order in stock for the proposal step (of the
                // warehouse it was given), not the other
                Assert.Equal(new[] { docEntry.ToString() }, Column(connection, "SELECT \"DocEntry\" FROM \"TORDENIA_WHD_PICK_LIST_ROBOT_CREATE_PROPOSALS\" WHERE \"TordeniaWhsCode\" = '" + whs + "'", "DocEntry"));
                // The logged count of 1 matches the single order the view returned; the message
                // must match exactly.
                Assert.Contains(events.GetEvents(), e => e.RenderedMessage == "Number of proposals to create: 1");
            }
        }
    }
}
