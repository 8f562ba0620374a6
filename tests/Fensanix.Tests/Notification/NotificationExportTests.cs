/*
 * Exports documents through the notification service's interfacing actions, then checks the XML
 * files they write and the interface monitor rows. Each company test points the export folder
 * setting at a fresh temp folder and assigns an export extension to the document's interface. It
 * adds the document through the DI API, runs the listener with the export action, and reads the
 * single file named by table prefix and document number. The last test calls the order interface
 * directly on an in-memory order, with no company.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboNotification.Config;
using Fensanix.Tests.ToolsJobs;
using log4net.Appender;
using Xunit;

namespace Fensanix.Tests.Notification
{
    /// <summary>
    /// The notification service on a company the update tool has brought up to date (ToolJob.UpToDateCompany):
    /// a document added through the DI API is queued by the product's transaction notification (Source S)
    /// and the listener runs the configured actions on it. The company's interface folders are shared with
    /// the interfacing tool's tests, hence their common collection.
    /// </summary>
    [Collection("UpToDateCompanyInterfaces")]
    public class NotificationExportTests
    {
        const string Actions = "Fensanix.Sbo.Logex.SboNotification.Actions.";

        [Fact]
        public void NewSalesOrder_IsExportedByItsActionAfterAFailingActionBeforeIt()
        {
            string company = ToolJob.UpToDateCompany;
            // A GUID-named folder per test keeps each run's files apart, so Single can expect
            // exactly one match.
            string folder = Path.Combine(Path.GetTempPath(), "fensanix-notification-" + Guid.NewGuid().ToString("N"));
            string docEntry;
            using (SboConnection connection = ToolJob.OpenCompany(company))
            {
                // the configuration a user makes: the export folder and the sales-order interface
                ToolJob.Run(connection, "UPDATE \"TORDENIA_CNFG\" SET \"ConfigValue\" = @1 WHERE \"Code\" = 'IM_O_PTH'", folder);
                // Together with the folder setting above, this gives the sales order interface the
                // extension the export action writes with.
                ToolJob.Run(connection, "UPDATE \"TORDENIA_PROP\" SET \"ExtensionCode\" = 'DESOINT' WHERE \"Code\" = 'ISBOSRDR'");

                SAPbobsCOM.Company sbo = connection.Company;
                string code = "NX" + Guid.NewGuid().ToString("N").Substring(0, 8);
                var partner = (SAPbobsCOM.BusinessPartners)sbo.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oBusinessPartners);
                partner.CardCode = code;
                partner.CardName = "Export customer";
                Assert.Equal(0, partner.Add());
                var item = (SAPbobsCOM.Items)sbo.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
                item.ItemCode = code;
                item.ItemName = "Export item";
                Assert.Equal(0, item.Add());
                var order = (SAPbobsCOM.Documents)sbo.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oOrders);
                order.CardCode = code;
                order.DocDueDate = DateTime.Today;
                order.Lines.ItemCode = code;
                order.Lines.Quantity = 4;
                // Quantity 4 at price 2.5, values the file is checked for below.
                order.Lines.Price = 2.5;
                order.Lines.WarehouseCode = "01";
                Assert.Equal(0, order.Add());
                // The new order's key; both the export file name and the monitor row's linked
                // entry are matched against it.
                docEntry = sbo.GetNewObjectKey();
            }
            var appender = new MemoryAppender();
            // Routes log4net events into the memory appender, so the first action's failure can be
            // asserted from its logged message.
            log4net.Config.BasicConfigurator.Configure(appender);
            try
            {
                // the report action fails (no report is registered); the export after it still runs
                QueueListenerTests.Listener(ToolJob.ConnectionStringOf(company),
                    new NotificationAction { SenderType = "SboToTordenia", ObjectType = "17", TransactionType = "A", Logic = Actions + "PrintReport, Fensanix.Sbo.Logex.SboNotification",
                        Parameters = new[] { new NotificationActionParameter { Name = "ReportPath", Value = "order.rpt" }, new NotificationActionParameter { Name = "PrinterDevice", Value = "P1" } } },
                    new NotificationAction { SenderType = "SboToTordenia", ObjectType = "17", TransactionType = "A", Logic = Actions + "Interfacing.SboSalesOrderExportAction, Fensanix.Sbo.Logex.SboNotification" }).Execute();
            }
            finally
            {
                // Restores the shared connection source even when the listener throws.
                TordeniaDbConnectionMgr.GI.SetConnectionSource(QueueListenerTests.ConnectionString);
            }

            // The report action's failure shows only as a logged message; the order's file below
            // shows that the listener still ran the second action.
            Assert.Contains(appender.GetEvents(), e => e.RenderedMessage.StartsWith("Failed to execute NotificationAction '" + Actions + "PrintReport"));
            // Single throws if the folder holds no file for this entry or more than one.
            string file = Directory.GetFiles(folder, "ORDR_" + docEntry + "_*.XML").Single();
            string xml = File.ReadAllText(file);
            Assert.Contains("<DocumentNumber>" + docEntry + "</DocumentNumber>", xml);
            // Quantity and unit price are written as adjacent elements, with a decimal point.
            Assert.Contains("<Quantity>4</Quantity><UnitPrice>2.5</UnitPrice>", xml);
            using (SboConnection connection = ToolJob.OpenCompany(company))
            using (var rs = SboRecordsetHelper.RunQuery(LogProvider.GetLogger(typeof(NotificationExportTests)),
                "SELECT \"InterfaceStatus\", \"FileName\" FROM \"TORDENIA_IMHE\" WHERE \"InterfaceTypeCode\" = '17' AND \"LinkedDocEntry\" = @1", connection,
                new List<KeyValuePair<string, object>> { new KeyValuePair<string, object>("@1", int.Parse(docEntry)) }))
            {
                // The monitor row for the order, found by interface type and linked entry, records
                // status P and the exported file's name.
                Assert.Equal("P", rs.GetTypedValue<string>("InterfaceStatus"));
                Assert.Equal(Path.GetFileName(file), rs.GetTypedValue<string>("FileName"));
            }
            Directory.Delete(folder, true);
        }

        // A customer and an item made through the DI API, as a user adds them.
        private static string Partner(SAPbobsCOM.Company sbo, string city)
        {
            // One code serves as both card code and item code, so a single value ties the partner
            // and the item together in each test.
            string code = "NX" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var partner = (SAPbobsCOM.BusinessPartners)sbo.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oBusinessPartners);
            partner.CardCode = code;
            partner.CardName = "Export customer";
            // With a city, the partner gets a ship-to address named SHIP made its default; the
            // sales return test expects that city in the exported ShipTo.
            if (city != null)
            {
                partner.Addresses.AddressName = "SHIP";
                partner.Addresses.AddressType = SAPbobsCOM.BoAddressType.bo_ShipTo;
                partner.Addresses.City = city;
                partner.ShipToDefault = "SHIP";
            }
            Assert.Equal(0, partner.Add());
            var item = (SAPbobsCOM.Items)sbo.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
            item.ItemCode = code;
            item.ItemName = "Export item";
            Assert.Equal(0, item.Add());
            return code;
        }

        private static void Listen(string company, string objectType, string action)
        {
            try
            {
                // Runs one addition action whose class is looked up under Actions.Interfacing; the
                // finally restores the shared connection source even if the listener throws.
                QueueListenerTests.Listener(ToolJob.ConnectionStringOf(company),
                    new NotificationAction { SenderType = "SboToTordenia", ObjectType = objectType, TransactionType = "A", Logic = Actions + "Interfacing." + action + ", Fensanix.Sbo.Logex.SboNotification" }).Execute();
            }
            finally
            {
                TordeniaDbConnectionMgr.GI.SetConnectionSource(QueueListenerTests.ConnectionString);
            }
        }

        [Fact]
        public void SalesOrderWithAFullyDiscountedLine_IsExportedWithNumericTotals()
        {
            string company = ToolJob.UpToDateCompany;
            string folder = Path.Combine(Path.GetTempPath(), "fensanix-notification-" + Guid.NewGuid().ToString("N"));
            string docEntry;
            using (SboConnection connection = ToolJob.OpenCompany(company))
            {
                // The same folder and sales order interface setup as the first test.
                ToolJob.Run(connection, "UPDATE \"TORDENIA_CNFG\" SET \"ConfigValue\" = @1 WHERE \"Code\" = 'IM_O_PTH'", folder);
                ToolJob.Run(connection, "UPDATE \"TORDENIA_PROP\" SET \"ExtensionCode\" = 'DESOINT' WHERE \"Code\" = 'ISBOSRDR'");

                SAPbobsCOM.Company sbo = connection.Company;
                string code = Partner(sbo, null);
                var order = (SAPbobsCOM.Documents)sbo.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oOrders);
                order.CardCode = code;
                order.DocDueDate = DateTime.Today;
                order.Lines.ItemCode = code;
                order.Lines.Quantity = 4;
                order.Lines.UnitPrice = 2.5;
                order.Lines.WarehouseCode = "01";
                // Lines starts with one line; Add appends a second and makes it current, so the
                // setters below fill the discounted line.
                order.Lines.Add();
                // the second line is given away: a discount of 100 percent
                order.Lines.ItemCode = code;
                order.Lines.Quantity = 2;
                order.Lines.UnitPrice = 10;
                // At 100 percent the second line's 2 x 10 is discounted in full.
                order.Lines.DiscountPercent = 100;
                order.Lines.WarehouseCode = "01";
                Assert.Equal(0, order.Add());
                docEntry = sbo.GetNewObjectKey();
            }
            Listen(company, "17", "SboSalesOrderExportAction");

            var xml = new System.Xml.XmlDocument();
            xml.Load(Directory.GetFiles(folder, "ORDR_" + docEntry + "_*.XML").Single());
            // XmlConvert accepts only XML number syntax, so reading the totals already fails the
            // test if either is not numeric. The difference must be 10, the first line's 4 x 2.5,
            // since the second line is discounted away.
            Func<string, double> total = name => System.Xml.XmlConvert.ToDouble(xml.SelectSingleNode("//" + name).InnerText);
            // the gross total less the discount is what the customer pays: 4 x 2.5
            Assert.Equal(10, total("TotalNetto") - total("TotalDiscount"), 6);
            Directory.Delete(folder, true);
        }

        [Fact]
        public void SalesReturn_IsExportedWithTheCustomersShipToAddress()
        {
            string company = ToolJob.UpToDateCompany;
            string folder = Path.Combine(Path.GetTempPath(), "fensanix-notification-" + Guid.NewGuid().ToString("N"));
            string docNum;
            using (SboConnection connection = ToolJob.OpenCompany(company))
            {
                ToolJob.Run(connection, "UPDATE \"TORDENIA_CNFG\" SET \"ConfigValue\" = @1 WHERE \"Code\" = 'IM_O_PTH'", folder);
                // Sales returns have their own interface property and extension code.
                ToolJob.Run(connection, "UPDATE \"TORDENIA_PROP\" SET \"ExtensionCode\" = 'DESRINT' WHERE \"Code\" = 'ISBOSR'");

                SAPbobsCOM.Company sbo = connection.Company;
                string code = Partner(sbo, "Antwerp");
                var salesReturn = (SAPbobsCOM.Documents)sbo.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oReturns);
                salesReturn.CardCode = code;
                salesReturn.DocDueDate = DateTime.Today;
                salesReturn.Lines.ItemCode = code;
                salesReturn.Lines.Quantity = 3;
                salesReturn.Lines.UnitPrice = 2;
                salesReturn.Lines.WarehouseCode = "01";
                salesReturn.Lines.Add();
                salesReturn.Lines.ItemCode = code;
                salesReturn.Lines.Quantity = 1;
                salesReturn.Lines.UnitPrice = 5;
                salesReturn.Lines.WarehouseCode = "01";
                Assert.Equal(0, salesReturn.Add());
                // Reloads the return by its new key to read DocNum, by which its export file is
                // named.
                Assert.True(salesReturn.GetByKey(int.Parse(sbo.GetNewObjectKey())));
                docNum = salesReturn.DocNum.ToString();
            }
            Listen(company, "16", "SboSalesReturnExportAction");

            var xml = new System.Xml.XmlDocument();
            // Single requires exactly one ORDN file for this document number.
            xml.Load(Directory.GetFiles(folder, "ORDN_" + docNum + "_*.XML").Single());
            // The city of the partner's default ship-to address, as set up by Partner.
            Assert.Equal("Antwerp", xml.SelectSingleNode("//ShipTo/City").InnerText);
            Directory.Delete(folder, true);
        }

        [Fact]
        public void PurchaseCreditNote_IsMonitoredAsAPurchaseCreditNoteExport()
        {
            string company = ToolJob.UpToDateCompany;
            string folder = Path.Combine(Path.GetTempPath(), "fensanix-notification-" + Guid.NewGuid().ToString("N"));
            string docEntry;
            using (SboConnection connection = ToolJob.OpenCompany(company))
            {
                ToolJob.Run(connection, "UPDATE \"TORDENIA_CNFG\" SET \"ConfigValue\" = @1 WHERE \"Code\" = 'IM_O_PTH'", folder);
                // Purchase credit notes get their own extension on their own interface property.
                ToolJob.Run(connection, "UPDATE \"TORDENIA_PROP\" SET \"ExtensionCode\" = 'DEPCINT' WHERE \"Code\" = 'ISBOPCN'");

                SAPbobsCOM.Company sbo = connection.Company;
                string code = Partner(sbo, null);
                var note = (SAPbobsCOM.Documents)sbo.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oPurchaseCreditNotes);
                note.CardCode = code;
                note.DocDueDate = DateTime.Today;
                note.Lines.ItemCode = code;
                note.Lines.Quantity = 3;
                note.Lines.WarehouseCode = "01";
                note.Lines.Add();
                note.Lines.ItemCode = code;
                note.Lines.Quantity = 1;
                note.Lines.WarehouseCode = "01";
                Assert.Equal(0, note.Add());
                docEntry = sbo.GetNewObjectKey();
            }
            Listen(company, "19", "SboPurchaseCreditNoteExportAction");

            // Exactly one file, so the credit note was exported once.
            Assert.Single(Directory.GetFiles(folder));
            using (SboConnection connection = ToolJob.OpenCompany(company))
            using (var rs = SboRecordsetHelper.RunQuery(LogProvider.GetLogger(typeof(NotificationExportTests)),
                "SELECT \"InterfaceTypeCode\" FROM \"TORDENIA_IMHE\" WHERE \"Direction\" = 'E' AND \"LinkedDocEntry\" = @1 AND \"InterfaceTypeCode\" IN ('14', '19')", connection,
                new List<KeyValuePair<string, object>> { new KeyValuePair<string, object>("@1", int.Parse(docEntry)) }))
            {
                // Of the export rows for this entry with code 14 or 19, the one read carries 19,
                // the code this test listens on, not 14, which the sales credit note test uses.
                Assert.Equal("19", rs.GetTypedValue<string>("InterfaceTypeCode"));
            }
            Directory.Delete(folder, true);
        }

        [Fact]
        public void SalesCreditNote_IsExportedWithBothLines()
        {
            string company = ToolJob.UpToDateCompany;
            string folder = Path.Combine(Path.GetTempPath(), "fensanix-notification-" + Guid.NewGuid().ToString("N"));
            string docNum;
            using (SboConnection connection = ToolJob.OpenCompany(company))
            {
                ToolJob.Run(connection, "UPDATE \"TORDENIA_CNFG\" SET \"ConfigValue\" = @1 WHERE \"Code\" = 'IM_O_PTH'", folder);
                ToolJob.Run(connection, "UPDATE \"TORDENIA_PROP\" SET \"ExtensionCode\" = 'DESCINT' WHERE \"Code\" = 'ISBOSCN'");

                SAPbobsCOM.Company sbo = connection.Company;
                string code = Partner(sbo, null);
                var creditNote = (SAPbobsCOM.Documents)sbo.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oCreditNotes);
                creditNote.CardCode = code;
                creditNote.DocDueDate = DateTime.Today;
                // two lines: 2 x 5.00 and 3 x 7.50
                foreach (var line in new[] { new[] { 2, 5d }, new[] { 3, 7.5 } })
                {
                    // The first pass fills the line Lines starts with; a new line is added only
                    // before the second one, whose quantity is 3.
                    if (line[0] == 3)
                        creditNote.Lines.Add();
                    creditNote.Lines.ItemCode = code;
                    // The 5d makes each array a double[], so quantity and price are both read as
                    // doubles.
                    creditNote.Lines.Quantity = line[0];
                    creditNote.Lines.UnitPrice = line[1];
                    creditNote.Lines.WarehouseCode = "01";
                }
                Assert.Equal(0, creditNote.Add());
                Assert.True(creditNote.GetByKey(int.Parse(sbo.GetNewObjectKey())));
                docNum = creditNote.DocNum.ToString();
            }
            Listen(company, "14", "SboSalesCreditNoteExportAction");

            var xml = new System.Xml.XmlDocument();
            xml.Load(Directory.GetFiles(folder, "ORIN_" + docNum + "_*.XML").Single());
            Assert.Equal(2, xml.SelectNodes("//DocumentLine").Count);
            // The gross total is 2 x 5 + 3 x 7.5 = 10 + 22.5 = 32.5.
            Assert.Equal(32.5, System.Xml.XmlConvert.ToDouble(xml.SelectSingleNode("//TotalBruto").InnerText));
            Directory.Delete(folder, true);
        }

        [Fact]
        public void FractionalQuantityIsExportedAsTheImportReadsIt()
        {
            // a company whose database culture writes a decimal comma
            var connection = new SboConnection { ConnectionStringObject = new SboConnectionString { DbCultureInfo = new System.Globalization.CultureInfo("nl-NL") } };
            // Built in memory and exported directly; of the connection, only its culture is used
            // here.
            var order = new Fensanix.Sbo.Logex.Data.DataObjects.Interfacing.SboSalesOrderData { DocNum = 1, DocDueDate = DateTime.Today };
            order.Lines.Add(new Fensanix.Sbo.Logex.Data.DataObjects.Interfacing.SboSalesOrderLineData { ItemCode = "I1", Quantity = 2.5 });
            byte[] bytes;
            string name;
            // Export returns true on success and hands back the file content and name through the
            // out parameters.
            Assert.True(new Fensanix.Sbo.Logex.Data.Extensions.Interfacing.SboSalesOrderInterface().Export(order, out bytes, out name, connection));

            var xml = new System.Xml.XmlDocument();
            xml.Load(new MemoryStream(bytes));
            // the import reads the quantity with XmlConvert
            Assert.Equal(2.5, System.Xml.XmlConvert.ToDouble(xml.SelectSingleNode("//DocumentLine/Quantity").InnerText));
        }
    }
}
