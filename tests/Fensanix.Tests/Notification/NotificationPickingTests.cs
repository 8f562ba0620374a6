/*
 * Runs the notification service's picking and quality actions on a company and checks the
 * documents they leave in the product's tables. Setup records the last queued message, then builds
 * a uniquely coded warehouse, customer, supplier and item, the product's warehouse structure, and
 * a receipt of 10 on a bin. Order adds the sales order. Listen deletes earlier messages and runs
 * one action in a separate process through the robot tool's csscript task, and Scalar reads the
 * result with the test's code substituted.
 */
using System;
using System.IO;
using System.Transactions;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Generators.RouteGenerators;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Tests.ToolsJobs;
using Xunit;

namespace Fensanix.Tests.Notification
{
    /// <summary>
    /// The notification service's picking actions on a new sales order, on a company the update tool has
    /// brought up to date: a warehouse (its code that of its ERP warehouse) with a bin and a loading dock set
    /// up through the structure's providers, 10 pieces received on the bin through the product's goods
    /// receipt PO provider, and an order of 4 added through the DI API.
    /// </summary>
    [Collection("UpToDateCompanyInterfaces")]
    public class NotificationPickingTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own seven-character
        /// upper-case code. The code names the warehouse, customer and item, and with prefixes S, B
        /// and D the supplier, bin and dock.
        /// </summary>
        internal readonly string m_code = "N" + Guid.NewGuid().ToString("N").Substring(0, 6).ToUpperInvariant();
        private string m_company => ToolJob.UpToDateCompany;
        /// <summary>The last message queued before the set-up: the messages up to it are earlier tests' documents.</summary>
        private int m_queuedBefore;

        /// <summary>
        /// Runs add in a product transaction scope with the connection enlisted; if add throws, the
        /// scope is disposed without Complete and its work is rolled back.
        /// </summary>
        private static void InTransaction(SboConnection connection, Action add)
        {
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                connection.EnlistTransaction(Transaction.Current);
                add();
                scope.Complete();
            }
        }

        /// <summary>
        /// Registers the type only when no code exists yet for that business object type, so
        /// repeated set-ups on one company keep the first registration. The stored type name is the
        /// full name plus the assembly's short name.
        /// </summary>
        private static void AddType(TordeniaDbConnection connection, string code, Type boType)
        {
            var types = new TordeniaOseTypeProvider(connection);
            if (types.GetCodeForBOType(boType) == null)
            {
                TordeniaOseType type = types.GetNewBO();
                type.Code = code;
                type.Name = boType.Name;
                type.BusinessObjectType = boType.FullName + ", " + boType.Assembly.GetName().Name;
                types.AddBO(type);
            }
        }

        /// <summary>The warehouse (its element's code that of its ERP warehouse unless given), the customer with its ship-to address and the item with its stock.</summary>
        internal void Setup(SboConnection connection, string elementCode = null)
        {
            elementCode = elementCode ?? m_code;
            // Taken before anything is added; IFNULL gives 0 on an empty queue, and Listen then
            // deletes nothing.
            m_queuedBefore = Convert.ToInt32(ToolJob.Query(connection, "SELECT IFNULL(MAX(\"InternalKey\"), 0) FROM \"TORDENIA_NOTQ\"").Fields.Item(0).Value);
            SAPbobsCOM.Company sbo = connection.Company;
            var warehouse = (SAPbobsCOM.Warehouses)sbo.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oWarehouses);
            warehouse.WarehouseCode = m_code;
            warehouse.WarehouseName = "Picking " + m_code;
            Assert.Equal(0, warehouse.Add());
            // Customer under the code and supplier under S plus the code, both with a default
            // ship-to SHIP in Antwerp; the route test's stop refers to that address name.
            foreach (string card in new[] { m_code, "S" + m_code })
            {
                var partner = (SAPbobsCOM.BusinessPartners)sbo.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oBusinessPartners);
                partner.CardCode = card;
                partner.CardType = card == m_code ? SAPbobsCOM.BoCardTypes.cCustomer : SAPbobsCOM.BoCardTypes.cSupplier;
                partner.Addresses.AddressName = "SHIP";
                partner.Addresses.AddressType = SAPbobsCOM.BoAddressType.bo_ShipTo;
                partner.Addresses.City = "Antwerp";
                partner.ShipToDefault = "SHIP";
                Assert.Equal(0, partner.Add());
            }
            var item = (SAPbobsCOM.Items)sbo.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
            item.ItemCode = m_code;
            Assert.Equal(0, item.Add());
            // Sets the item's unit group and inventory unit directly in the table after Add.
            ToolJob.Run(connection, "UPDATE \"OITM\" SET \"UgpEntry\" = -1, \"InvntryUom\" = 'pc' WHERE \"ItemCode\" = @1", m_code);
            // NOT EXISTS makes the insert a no-op when RELEASED is already there, so repeated
            // set-ups do not collide on the code.
            ToolJob.Run(connection, "INSERT INTO \"TORDENIA_QYST\" (\"Code\", \"Name\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\") " +
                "SELECT 'RELEASED', 'Released', 1, CURRENT_DATE, 0, 1 FROM DUMMY WHERE NOT EXISTS (SELECT 1 FROM \"TORDENIA_QYST\" WHERE \"Code\" = 'RELEASED')");
            // Types, company, warehouse element, bin and dock are added in one transaction, so a
            // failure leaves none of them behind.
            InTransaction(connection, () =>
            {
                AddType(connection, "COMPANY", typeof(TordeniaOseCompany));
                AddType(connection, "WHS", typeof(TordeniaOseWarehouse));
                AddType(connection, "BIN", typeof(TordeniaOseBin));
                AddType(connection, "DOCK", typeof(TordeniaOseDock));
                var companies = new TordeniaOseCompanyProvider(connection);
                // Reuses the existing company element if there is one, else creates one coded CO;
                // a null Code marks a new one.
                using (TordeniaOseCompany company = companies.GetCompany() ?? companies.GetNewBO())
                {
                    if (company.Code == null)
                    {
                        company.Code = "CO";
                        company.Name = "Company";
                        company.LanguageCode = 3;
                        companies.AddBO(company);
                    }
                    var warehouses = new TordeniaOseWarehouseProvider(connection);
                    using (TordeniaOseWarehouse element = warehouses.GetNewBO())
                    {
                        // The element's code may differ from its ERP warehouse code, which
                        // SboWarehouseCode carries; bin and dock hang under the element's code.
                        element.Code = element.Name = elementCode;
                        element.SboWarehouseCode = m_code;
                        element.ParentCode = company.Code;
                        warehouses.AddBO(element);
                    }
                }
                var bins = new TordeniaOseBinProvider(connection);
                using (TordeniaOseBin bin = bins.GetNewBO())
                {
                    bin.Code = bin.Name = "B" + m_code;
                    bin.ParentCode = elementCode;
                    bin.IsActive = true;
                    bins.AddBO(bin);
                }
                var docks = new TordeniaOseDockProvider(connection);
                using (TordeniaOseDock dock = docks.GetNewBO())
                {
                    dock.Code = dock.Name = "D" + m_code;
                    dock.ParentCode = elementCode;
                    dock.IsActive = true;
                    dock.IsLoadingDock = true;
                    docks.AddBO(dock);
                }
            });
            // Receives 10 pieces from the supplier onto the bin with status RELEASED, in its own
            // transaction once the structure exists.
            var receipt = new DocumentInfo { CardCode = "S" + m_code };
            receipt.DocumentLines.Add(new DocumentLineInfo { ItemCode = m_code, Quantity = 10, QuantityPerUom = 1, WarehouseCode = m_code, StorageLocationCode = "B" + m_code, QualityStatusCode = "RELEASED" });
            InTransaction(connection, () => new TordeniaPurchaseDeliveryNoteProvider(connection).AddBO(receipt));
        }

        /// <summary>The customer's order of 4 pieces at 2.5, on the payment terms given.</summary>
        internal void Order(SboConnection connection, int paymentTerms = 0)
        {
            var order = (SAPbobsCOM.Documents)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oOrders);
            order.CardCode = m_code;
            order.DocDueDate = DateTime.Today;
            // 0 leaves PaymentGroupCode unset on the order.
            if (paymentTerms != 0)
            {
                order.PaymentGroupCode = paymentTerms;
            }
            order.Lines.ItemCode = m_code;
            order.Lines.Quantity = 4;
            order.Lines.Price = 2.5;
            order.Lines.WarehouseCode = m_code;
            Assert.Equal(0, order.Add());
        }

        /// <summary>
        /// The queue listener with the one action (for new sales orders unless said), in a process of its own (through the
        /// robot's csscript task), as the service host runs it: the proposal generator asks for the process's
        /// entry assembly, which the test runner's process has not. The listener takes every queued message; those
        /// of earlier tests' documents (orders on warehouses outside the structure…) are taken out of the queue first.
        /// </summary>
        internal void Listen(string actionClass, string objectType = "17", string transactionType = "A", string company = null)
        {
            using (SboConnection connection = ToolJob.OpenCompany(company ?? m_company))
            {
                // Deletes the queued messages up to the one recorded by Setup, so the listener
                // sees only messages from this test's set-up onward.
                ToolJob.Run(connection, "DELETE FROM \"TORDENIA_NOTQ\" WHERE \"InternalKey\" <= @1", m_queuedBefore);
            }
            using (var job = new ToolJob())
            {
                Directory.CreateDirectory(job.Folder);
                string script = Path.Combine(job.Folder, "listen.cs");
                // The script path goes in the first argument. The second joins object type,
                // transaction type and Logic with ';', and the script splits it back into three
                // parts; Logic holds a comma but no semicolon.
                File.WriteAllText(script, ListenerScript);
                string output = job.Run(typeof(Fensanix.Sbo.Logex.Tools.Robot.RobotToolCommandLineSettings).Assembly, company ?? m_company, null,
                    "-t:csscript", "-a1:" + script, "-a2:" + objectType + ";" + transactionType + ";Fensanix.Sbo.Logex.SboNotification.Actions." + actionClass + ", Fensanix.Sbo.Logex.SboNotification");
                // LISTENED is printed only after Execute returns, and "Failed to execute" is how
                // the listener logs a failing action; the whole output becomes the assertion
                // message.
                Assert.True(output.Contains("LISTENED") && !output.Contains("Failed to execute"), output);
            }
        }

        /// <summary>
        /// The script creates the QueueListener without running its constructor. It sets the
        /// private settings and connection fields by reflection, giving the listener one action
        /// with sender type *.
        /// </summary>
        private const string ListenerScript =
            "using System.Reflection;\n" +
            "using System.Runtime.Serialization;\n" +
            "using Fensanix.Foundation.Data.Sbo;\n" +
            "using Fensanix.Foundation.SboNotification;\n" +
            "using Fensanix.Foundation.SboNotification.Config;\n" +
            "class Program\n{\n    static string CONNECTION_STRING;\n\n" +
            "    static void Main(string[] args)\n    {\n" +
            "        TordeniaDbConnectionMgr.GI.SetConnectionSource(CONNECTION_STRING);\n" +
            "        var listener = (QueueListener)FormatterServices.GetUninitializedObject(typeof(QueueListener));\n" +
            "        string[] a = args[0].Split(';');\n" +
            "        var action = new NotificationAction { SenderType = \"*\", ObjectType = a[0], TransactionType = a[1], Logic = a[2] };\n" +
            "        typeof(QueueListener).GetField(\"m_settings\", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(listener, new Settings { Actions = new[] { action } });\n" +
            "        typeof(QueueListener).GetField(\"m_connStrSbo\", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(listener, CONNECTION_STRING);\n" +
            "        listener.Execute();\n" +
            "        System.Console.WriteLine(\"LISTENED\");\n" +
            "    }\n}\n";

        private object Scalar(string sql)
        {
            using (SboConnection connection = ToolJob.OpenCompany(m_company))
            {
                // @code is replaced textually with the quoted test code before the query runs.
                SAPbobsCOM.Recordset rs = ToolJob.Query(connection, sql.Replace("@code", "'" + m_code + "'"));
                // First column of the first row, or null when the query returns no rows.
                return rs.EoF ? null : rs.Fields.Item(0).Value;
            }
        }

        [Fact]
        public void NewSalesOrder_GetsAProposalOfItsStockToTheWarehousesLoadingDock()
        {
            using (SboConnection connection = ToolJob.OpenCompany(m_company))
            {
                // a warehouse element whose code is not its ERP warehouse's
                Setup(connection, "W" + m_code);
                Order(connection);
            }

            Listen("NewSalesCreatePickListProposal");

            // The open proposal's destination is the dock under the warehouse element, found even
            // though the element code, W plus the code, differs from the ERP warehouse code.
            Assert.Equal("D" + m_code, Scalar("SELECT \"DestStorLocCode\" FROM \"TORDENIA_PLPH\" WHERE \"CardCode\" = @code AND \"DocStatus\" = 'O'"));
            // The proposal lines for the customer add up to the order's 4 pieces.
            Assert.Equal(4d, Convert.ToDouble(Scalar("SELECT SUM(l.\"Quantity\") FROM \"TORDENIA_PLPH\" h INNER JOIN \"TORDENIA_PLPL\" l ON l.\"DocEntry\" = h.\"DocEntry\" WHERE h.\"CardCode\" = @code AND h.\"DocStatus\" = 'O'")));
        }

        [Fact]
        public void NewSalesOrderOnPaymentTermsThatMakePickLists_GetsAPickList()
        {
            // A random group number from 1000 to 999999 for new payment terms, so reruns on one
            // company rarely reuse a number.
            int terms = new Random().Next(1000, 1000000);
            using (SboConnection connection = ToolJob.OpenCompany(m_company))
            {
                Setup(connection);
                // the payment terms' "Auto. generate pick list", as the ERP client's payment terms form stores it
                ToolJob.Run(connection, "INSERT INTO \"OCTG\" (\"GroupNum\", \"PymntGroup\", \"U_TORDENIA_AUTOGEN_PL\") VALUES (@1, @2, 'Y')", terms, m_code);
                // The order uses those terms, whose user field is set to Y.
                Order(connection, terms);
            }

            Listen("NewSalesCreatePicklist");

            // The customer's pick lists in status N hold 4 pieces in total.
            Assert.Equal(4d, Convert.ToDouble(Scalar("SELECT SUM(l.\"Quantity\") FROM \"TORDENIA_PLHE\" h INNER JOIN \"TORDENIA_PLLI\" l ON l.\"DocEntry\" = h.\"DocEntry\" WHERE h.\"CardCode\" = @code AND h.\"PickListStatus\" = 'N'")));
        }

        [Fact]
        public void NewSalesOrderOfACustomerOnAPlannedRoute_GetsAPickListOnThatRoute()
        {
            int route;
            using (SboConnection connection = ToolJob.OpenCompany(m_company))
            {
                Setup(connection);
                // the route template with the customer's stop and today's route planned from it, as the
                // route planning form makes it
                var templates = new TordeniaRouteTemplateProvider(connection);
                // The template's standard dock is D plus the code, with one stop at the customer's
                // SHIP address.
                InTransaction(connection, () =>
                {
                    TordeniaRouteTemplate template = templates.GetNewBO();
                    template.Code = template.Name = m_code;
                    template.StandardLoadingDock = "D" + m_code;
                    TordeniaRouteTemplateLine stop = templates.GetNewStop(template);
                    stop.CardCode = m_code;
                    stop.ShipToCode = "SHIP";
                    stop.Sequence = 1;
                    template.Stops.Add(stop);
                    templates.AddBO(template);
                });
                // Sets the static user name from this connection before the route is generated on
                // a direct connection.
                SboHelper.SboUsername = connection.SboUserName;
                using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                using (TordeniaDbConnectionDirect direct = TordeniaDbConnectionMgr.GetDirectConnection(connection.ConnectionStringObject))
                {
                    direct.Open();
                    // Makes today's route for the warehouse, with the test code passed for both
                    // code arguments; the returned number is matched against the proposal's route
                    // line entry below.
                    route = new DateTemplateRouteGenerator(direct).MakeRouteForDateTemplateAndWarehouse(DateTime.Today, m_code, m_code);
                    scope.Complete();
                }
                Order(connection);
            }

            Listen("NewSalesCreatePicklistAndRoute");

            // Pick list lines are joined to their proposal, and only those on the generated route
            // count; they must add up to 4.
            Assert.Equal(4d, Convert.ToDouble(Scalar("SELECT SUM(l.\"Quantity\") FROM \"TORDENIA_PLHE\" h INNER JOIN \"TORDENIA_PLLI\" l ON l.\"DocEntry\" = h.\"DocEntry\" " +
                "INNER JOIN \"TORDENIA_PLPH\" p ON p.\"DocEntry\" = h.\"PickListProposalEntry\" WHERE h.\"CardCode\" = @code AND p.\"RouteLineDocEntry\" = " + route)));
        }

        [Fact]
        public void QualityStatusChangeOfAnItem_MovesItsStockToThatStatus()
        {
            using (SboConnection connection = ToolJob.OpenCompany(m_company))
            {
                // Setup records the queue's last key before the row below is inserted, so Listen
                // keeps this row.
                Setup(connection);
                // the row an outside quality-control system queues
                ToolJob.Run(connection, "INSERT INTO \"TORDENIA_NOTQ\" (\"InternalKey\", \"Canceled\", \"CreateDateTime\", \"Version\", \"SenderType\", \"Action\", \"ObjectType\", \"Key\", \"Column\", \"Source\", \"BlockEffects\") " +
                    "SELECT \"TORDENIA_NOTQ_S\".NEXTVAL, 'N', CURRENT_TIMESTAMP, 1, 'QC', 'U', 'QCSTATUS', @1, 'ItemCode|QualityStatusCode', 'S', '' FROM DUMMY", m_code + "|QUARANTI");
            }

            // Listens for updates of QCSTATUS objects; the inserted key joins item code and status
            // with '|', matching its column list ItemCode|QualityStatusCode.
            Listen("TordeniaQCChangeQualityStatus", "QCSTATUS", "U");

            // A move of all 10 received pieces from the bin into status QUARANTI.
            Assert.Equal(10d, Convert.ToDouble(Scalar("SELECT SUM(\"Quantity\") FROM \"TORDENIA_MVLI\" WHERE \"ItemCode\" = @code AND \"SrcStorLocCode\" = 'B" + m_code + "' AND \"DestQualityStatusCode\" = 'QUARANTI'")));
            // the transaction notification books the move: the bin's stock now has that status
            Assert.Equal(10d, Convert.ToDouble(Scalar("SELECT SUM(\"Quantity\") FROM \"TORDENIA_INVT\" WHERE \"ItemCode\" = @code AND \"StorLocCode\" = 'B" + m_code + "' AND \"QualityStatusCode\" = 'QUARANTI'")));
        }
    }
}
