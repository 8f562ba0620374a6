/*
 * Tests the pick-list proposal queries in two ways: as text checks on query builders reached
 * through reflection, and as integration runs against a company database opened through ToolJob.
 * The integration tests create a partner, an item and sales documents through SAPbobsCOM with
 * AddDocument, then run the queries or the open sales order controller on them and read the rows
 * back. The proposal test runs the generator in a separate tool process. It writes ProposalScript
 * to the job folder, passes the invoice entry and the code as one argument, and then checks the
 * proposal lines that the script saved.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.HanaClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.Generators.OpenSalesOrderController;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Tests.ToolsJobs;
using Xunit;

namespace Fensanix.Tests.LogexData.Plp
{
    // Needs src/Fensanix.Sbo.Logex.Data/SboCommands.LockedStockForOrders.cs (with src/Fensanix.Sbo.Logex.Data/SearchParams/SearchParams.cs and
    // src/Fensanix.Sbo.Logex.Data/BusinessObjects/Convertors/TordeniaFreeStockOrderByConvertor.cs).
    public class PickListProposalQueriesTests
    {
        private static DbTool Hana() => new HanaTool(null, CultureInfo.InvariantCulture);

        /// <summary>
        /// Same reflection lookup as in the other query tests, with the result cast to the builder
        /// so its text and parameters can be read.
        /// </summary>
        private static DbQueryBuilder Internal(string name, params object[] args)
        {
            MethodInfo method = typeof(SboCommands).GetMethod(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
            return (DbQueryBuilder)method.Invoke(null, args);
        }

        [Fact]
        public void LockedStockTakesTheLineLocksFirstAndCustomerReservationsOnlyForACustomer()
        {
            // The arguments are item, customer, warehouse, document type, entry and line, then a
            // flag and the sort mode. The customer is bound last because its reservation condition
            // is appended after the line and warehouse filters.
            DbQueryBuilder fifo = Internal("GetQueryGetLockedStockForOrderCustomer", "I1", "C1", "W1", "17", 5, 2, false, "FIFO", Hana());
            string text = fifo.ToString();
            // The double space before the bracket is the builder's own spacing, so this fragment
            // must match its output exactly.
            Assert.Contains("\"TORDENIA_INLD\".\"BaseEntry\" IS NULL  )", text);
            Assert.Equal(new object[] { "I1", "W1", "17", 5, 2, "C1" }, fifo.ParameterValues.Select(p => p.Value).ToArray());
            // The line's own locks first, then the oldest lock: FIFO leaves the best-before date out.
            Assert.EndsWith("ORDER BY  CASE  WHEN \"TORDENIA_INLD\".\"BaseEntry\" IS NULL  THEN 1 ELSE 0 END , \"TORDENIA_INLD\".\"InternalKey\"", text);

            // With no customer, the reservation filter is dropped entirely. FEFO_PickLocation
            // sorts by the best-before date before the lock key, so earlier-expiring stock comes
            // first and the oldest lock breaks ties.
            DbQueryBuilder fefo = Internal("GetQueryGetLockedStockForOrderCustomer", "I1", null, "W1", "17", 5, 2, false, "FEFO_PickLocation", Hana());
            Assert.DoesNotContain("\"CardCode\"", fefo.ToString());
            Assert.Contains("\"TORDENIA_ITRI\".\"BestBeforeDate\", \"TORDENIA_INLD\".\"InternalKey\"", fefo.ToString());
        }

        [Fact]
        public void BatchOfADocumentLineLeavesOutBatchesNoLongerAllocated()
        {
            DbQueryBuilder query = Internal("GetQueryGetBatchnumberForPicklistProposalNoMultipleBatchNumbers", "17", 5, 2, Hana());
            // Allocations are summed per batch, so a batch whose allocated and released quantities
            // cancel to zero is excluded.
            Assert.Contains("HAVING SUM( \"ITL1\".\"AllocQty\" ) > 0", query.ToString());
            Assert.Equal(new object[] { "17", 5, 2 }, query.ParameterValues.Select(p => p.Value).ToArray());
        }

        [Fact]
        public void ChosenLinesOfOnlyOneOfAnOrderAndAReserveInvoiceGiveThatDocumentsChosenLinesOnly()
        {
            // An order of two lines and a reserve invoice of one, proposed together: first only the order's second
            // line is chosen, then only the invoice's line, so the order's lines are left out.
            string code = "PLQ" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
            // The code is "PLQ" plus eight random hex characters, so each run creates its own
            // partner and item instead of clashing with rows left by earlier runs.
            using (SboConnection connection = ToolJob.OpenCompany(ToolJob.UpToDateCompany))
            {
                var partner = (SAPbobsCOM.BusinessPartners)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oBusinessPartners);
                partner.CardCode = code;
                partner.CardName = "Customer";
                // SAPbobsCOM's Add returns 0 on success, so any other value means the object was
                // not created.
                Assert.Equal(0, partner.Add());
                var item = (SAPbobsCOM.Items)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
                item.ItemCode = code;
                item.ItemName = "Item";
                Assert.Equal(0, item.Add());
                int order = AddDocument(connection, SAPbobsCOM.BoObjectTypes.oOrders, code, null, 0, 3, 4);
                int invoice = AddDocument(connection, SAPbobsCOM.BoObjectTypes.oInvoices, code, null, 0, 5);

                foreach (var chosen in new[] { new DocumentLineRef("17", order, 1), new DocumentLineRef("13", invoice, 0) })
                {
                    // Both documents are passed each time, but only one chosen line, sorted by
                    // DocEntry.
                    DbQueryBuilder query = SboCommands.GetQueryGetSelectedSalesDocLinesForSalesDocEntries(
                        new Collection<DocumentRef> { new DocumentRef("17", order), new DocumentRef("13", invoice) },
                        new List<DocumentLineRef> { chosen }, BaseDocumentOrderBy.DocEntry, null, false, false, false, connection.DbTool);
                    var orderLines = new List<int>();
                    for (var rs = ToolJob.Query(connection, query.ToString()); !rs.EoF; rs.MoveNext())
                    {
                        if (Convert.ToString(rs.Fields.Item("ObjType").Value) == "17")
                            orderLines.Add(Convert.ToInt32(rs.Fields.Item("LineNum").Value));
                        else
                            Assert.Equal(chosen.DocType + ":" + chosen.LineNum, "13:" + Convert.ToInt32(rs.Fields.Item("LineNum").Value));
                    }
                    // The expected order lines are just {1} when the order line is chosen, and
                    // none when the invoice line is chosen.
                    Assert.Equal(chosen.DocType == "17" ? new[] { 1 } : new int[0], orderLines);
                }
            }
        }

        [Fact]
        public void ReserveInvoiceOfAnOrder_IsListedOpenAndProposedWithBothLinesToTheDock()
        {
            // 10 pieces on a bin of a warehouse with a loading dock; the customer's order of 2 and 3 and its reserve invoice,
            // which leaves the stock on hand, committed, until a delivery is based on it.
            var stock = new Fensanix.Tests.Notification.NotificationPickingTests();
            string code = stock.m_code;
            int invoice;
            using (SboConnection connection = ToolJob.OpenCompany(ToolJob.UpToDateCompany))
            {
                stock.Setup(connection);
                int order = AddDocument(connection, SAPbobsCOM.BoObjectTypes.oOrders, code, code, 0, 2, 3);
                // Each invoice line points back to the order line of the same index (BaseLine i),
                // with quantities 2 and 3 in the warehouse named by the code.
                invoice = AddDocument(connection, SAPbobsCOM.BoObjectTypes.oInvoices, code, code, order, 2, 3);
                var oitw = ToolJob.Query(connection, "SELECT \"OnHand\", \"IsCommited\" FROM \"OITW\" WHERE \"ItemCode\" = '" + code + "' AND \"WhsCode\" = '" + code + "'");
                // Stock on hand stays at 10, and the committed quantity is 2 + 3 = 5.
                Assert.Equal(new[] { 10d, 5d }, new[] { Convert.ToDouble(oitw.Fields.Item(0).Value), Convert.ToDouble(oitw.Fields.Item(1).Value) });
                // the open sales documents list of the warehouse
                var open = ToolJob.Query(connection, new OpenSalesOrderController(connection).GetOpenSalesOrderQuery(new TordeniaDictionary<string, TordeniaParameterValue>(), code));
                // Only the first row is compared, and it must be the invoice. An empty result
                // gives null, which fails the comparison.
                Assert.Equal("13:" + invoice, open.EoF ? null : open.Fields.Item("ObjType").Value + ":" + open.Fields.Item("DocEntry").Value);
            }
            // the proposal generator, in a process of its own (it asks for the process's entry assembly)
            using (var job = new ToolJob())
            {
                Directory.CreateDirectory(job.Folder);
                string script = Path.Combine(job.Folder, "propose.cs");
                File.WriteAllText(script, ProposalScript);
                // The script receives "entry;code" as its argument and splits it on ';' into the
                // invoice entry and the code.
                string output = job.Run(typeof(Fensanix.Sbo.Logex.Tools.Robot.RobotToolCommandLineSettings).Assembly, ToolJob.UpToDateCompany, null,
                    "-t:csscript", "-a1:" + script, "-a2:" + invoice + ";" + code);
                Assert.True(output.Contains("PROPOSED 1"), output);
            }
            using (SboConnection connection = ToolJob.OpenCompany(ToolJob.UpToDateCompany))
            {
                // Proposal lines based on the invoice are grouped by their header's destination
                // location. One group, "D" plus the code, with a sum of 5 over 2 lines means that
                // both invoice lines (2 + 3) went to that location.
                var lines = ToolJob.Query(connection, "SELECT h.\"DestStorLocCode\", SUM(l.\"Quantity\"), COUNT(*) FROM \"TORDENIA_PLPL\" l JOIN \"TORDENIA_PLPH\" h ON h.\"DocEntry\" = l.\"DocEntry\" " +
                    "WHERE l.\"BaseType\" = '13' AND l.\"BaseEntry\" = " + invoice + " GROUP BY h.\"DestStorLocCode\"");
                Assert.Equal("D" + code + " 5 2", lines.Fields.Item(0).Value + " " + Convert.ToDouble(lines.Fields.Item(1).Value) + " " + Convert.ToInt32(lines.Fields.Item(2).Value));
            }
        }

        /// <summary>
        /// The script opens a transaction scope and a direct connection, then proposes for the
        /// single invoice (type "13") with the code as the next argument. It completes the scope so
        /// the proposals are committed when it is disposed, then prints the count that the test
        /// looks for.
        /// </summary>
        private const string ProposalScript =
            "using System.Collections.ObjectModel;\n" +
            "using Fensanix.Foundation.Data.Sbo;\n" +
            "using Fensanix.Foundation.Data.Sbo.DataObjects;\n" +
            "class Program\n{\n    static string CONNECTION_STRING;\n\n" +
            "    static void Main(string[] args)\n    {\n" +
            "        string[] a = args[0].Split(';');\n" +
            "        TordeniaDbConnectionMgr.GI.SetConnectionSource(CONNECTION_STRING);\n" +
            "        using (var scope = TordeniaDbConnection.GetNewTransactionScope())\n" +
            "        using (var connection = TordeniaDbConnectionMgr.GI.GetOpenDirectConnection())\n        {\n" +
            "            var proposals = new Fensanix.Sbo.Logex.Data.Providers.TordeniaPickListProposalProviderBase(connection).GeneratePickListProposalsForSalesOrders(\n" +
            "                new Collection<DocumentRef> { new DocumentRef(\"13\", int.Parse(a[0])) }, a[1], null, null, null);\n" +
            "            scope.Complete();\n" +
            "            System.Console.WriteLine(\"PROPOSED \" + proposals.Count);\n" +
            "        }\n    }\n}\n";

        /// <summary>
        /// A document of the type for the customer and item (code), one line of each quantity, in the warehouse given (else
        /// the default), each line copied from the line of the order given (0: none).
        /// </summary>
        private static int AddDocument(SboConnection connection, SAPbobsCOM.BoObjectTypes type, string code, string warehouse, int order, params double[] quantities)
        {
            // Invoices are made as reserve invoices. The quantities must line up with the base
            // order's lines, because line i is tied to order line i.
            var document = (SAPbobsCOM.Documents)connection.Company.GetBusinessObject(type);
            document.CardCode = code;
            document.DocDueDate = DateTime.Today;
            if (type == SAPbobsCOM.BoObjectTypes.oInvoices)
                document.ReserveInvoice = SAPbobsCOM.BoYesNoEnum.tYES;
            for (int i = 0; i < quantities.Length; i++)
            {
                // The Lines collection already holds one line to fill, so Add is called only from
                // the second quantity on.
                if (i > 0)
                    document.Lines.Add();
                document.Lines.ItemCode = code;
                document.Lines.Quantity = quantities[i];
                // The fixed price of 2 applies to every line.
                document.Lines.Price = 2;
                if (warehouse != null)
                    document.Lines.WarehouseCode = warehouse;
                if (order > 0)
                {
                    document.Lines.BaseType = 17;
                    document.Lines.BaseEntry = order;
                    document.Lines.BaseLine = i;
                }
            }
            Assert.Equal(0, document.Add());
            // GetNewObjectKey returns the key of the object just added as a string, here the new
            // document's DocEntry.
            return int.Parse(connection.Company.GetNewObjectKey());
        }
    }
}
