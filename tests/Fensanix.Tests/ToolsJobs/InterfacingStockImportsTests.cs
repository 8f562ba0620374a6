/*
 * Integration tests of the interfacing tool's import run against the shared up-to-date company,
 * with a fresh code per test so that its partners, item, warehouse and bin stay apart from other
 * tests' rows. Setup must come first: it points the company's import folders at the job's folder
 * and creates the records that each file names. Import then sets the type's extension, writes a
 * one-line XML document file and runs the tool with -d:import and -t:type. It checks that the file
 * reached the Archive folder and that its header row is processed, and returns the linked document
 * entry. Tests then check that entry in the document tables, or the bin's stock through StockOn.
 */
using System;
using System.IO;
using System.Transactions;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Tools.InterfacingTool;
using Xunit;

namespace Fensanix.Tests.ToolsJobs
{
    /// <summary>
    /// The interfacing tool's imports of stock documents from its start: each file's line gives its stock line
    /// (TordeniaDocumentLine: bin, quantity, quality status), on a warehouse set up through the structure's providers;
    /// the transaction notification's stock procedure books it on the bin.
    /// </summary>
    [Collection("UpToDateCompanyInterfaces")]
    public class InterfacingStockImportsTests
    {
        /// <summary>
        /// Matches the SHIP1 ship-to address that Setup gives the customer (Main 1, Gent, 9000,
        /// BE), and is appended to the header of every file made out to the customer.
        /// </summary>
        private const string Address = "<ShipTo><Street>Main 1</Street><City>Gent</City><ZipCode>9000</ZipCode><CountryCode>BE</CountryCode></ShipTo>";

        /// <summary>
        /// The three imports build on one another, so each assertion is the running total: 4 in, 1
        /// out (4 - 1 = 3), then 1 back (3 + 1 = 4).
        /// </summary>
        [Fact]
        public void PurchaseDeliveryAndDelivery_PutTheirStockOnTheBinAndTakeItFromThere()
        {
            using (var job = new ToolJob())
            {
                // A code of "IST" and five upper-case hex digits, for example "IST3FA9C", which
                // gives the supplier V + code, the customer C + code, the item and warehouse code,
                // and the bin code + B.
                string code = "IST" + Guid.NewGuid().ToString("N").Substring(0, 5).ToUpperInvariant();
                string input = Setup(job, code);

                // BaseType -1 leaves the line without a base document, so the delivery is a free
                // one; its single stock line carries the whole quantity of 4 onto the bin.
                Import(job, input, "OPDN", code, "purchasedelivery", "ISBOPDLN", "DEPDINT", 20, "<CardCode>V" + code + "</CardCode>", "<BaseType>-1</BaseType>", 4);
                // StockOn sums every stock row of the item on bin code + B, so this reads the
                // purchase delivery's 4.
                Assert.Equal(4, StockOn(code));

                // A sales delivery takes its quantity from the bin, leaving 4 - 1 = 3.
                Import(job, input, "ODLN", code, "salesdelivery", "ISBOSDLN", "DESDINT", 15, "<CardCode>C" + code + "</CardCode>" + Address, "<BaseType>-1</BaseType>", 1);
                Assert.Equal(3, StockOn(code));

                // A sales return puts its quantity back on the bin, giving 3 + 1 = 4.
                Import(job, input, "ORDN", code, "salesreturn", "ISBOSR", "DESRINT", 16, "<CardCode>C" + code + "</CardCode>" + Address, "<BaseType>-1</BaseType>", 1);
                Assert.Equal(4, StockOn(code));
            }
        }

        /// <summary>
        /// A purchase delivery file whose name the archive already holds: the delivery is booked, the file cannot be
        /// archived, and the entry stays processed, so a retry of the failed files (-rf) books it no second time.
        /// </summary>
        [Fact]
        public void PurchaseDelivery_ThatCannotBeArchived_IsNotBookedAgain()
        {
            using (var job = new ToolJob())
            {
                string code = "ISA" + Guid.NewGuid().ToString("N").Substring(0, 5).ToUpperInvariant();
                string input = Setup(job, code);
                // Creating the Archive folder ahead of Setup's configuration is harmless, since
                // Setup only stores the path.
                Directory.CreateDirectory(Path.Combine(input, "Archive"));
                // The earlier file has exactly the name that Import writes (OPDN_ + code + .xml).
                // Import's archive check finds this copy, so it still goes on to check that the
                // entry is processed.
                File.WriteAllText(Path.Combine(input, "Archive", "OPDN_" + code + ".xml"), "an earlier file of the same name");

                Import(job, input, "OPDN", code, "purchasedelivery", "ISBOPDLN", "DEPDINT", 20, "<CardCode>V" + code + "</CardCode>", "<BaseType>-1</BaseType>", 4);
                // The second run retries the failed files of the type; because the entry stays
                // processed, it must not add the delivery again.
                job.Run(typeof(InterfaceToolCommandLineSettings).Assembly, ToolJob.UpToDateCompany, null, "-d:import", "-t:purchasedelivery", "-rf");

                // Still 4 rather than 8: only the first run booked stock.
                Assert.Equal(4, StockOn(code));
                // The supplier is unique to this test, so the count covers only this test's
                // deliveries and must be exactly one.
                using (SboConnection connection = ToolJob.OpenCompany(ToolJob.UpToDateCompany))
                    Assert.Equal(1, Convert.ToInt32(ToolJob.Query(connection, "SELECT COUNT(*) FROM \"OPDN\" WHERE \"CardCode\" = 'V" + code + "'").Fields.Item(0).Value));
            }
        }

        /// <summary>A delivery file's line of two stock lines, the first with an expiry date, the second without: the second's delivery line has no best-before date.</summary>
        [Fact]
        public void Delivery_StockLineWithoutExpiryDate_TakesNoneOfTheOneBefore()
        {
            using (var job = new ToolJob())
            {
                string code = "ISE" + Guid.NewGuid().ToString("N").Substring(0, 5).ToUpperInvariant();
                string input = Setup(job, code);
                // A free purchase delivery of 4 first puts stock on the bin, so that the delivery
                // below has something to take.
                Import(job, input, "OPDN", code, "purchasedelivery", "ISBOPDLN", "DEPDINT", 20, "<CardCode>V" + code + "</CardCode>", "<BaseType>-1</BaseType>", 4);
                // The element is left open so that each use can either append an ExpiryDate or
                // close it directly.
                string stockLine = "<TordeniaDocumentLine><StorageLocationCode>" + code + "B</StorageLocationCode><Quantity>1</Quantity><QualityStatusCode>RELEASED</QualityStatusCode>";

                // The quantity of 2 is split over two stock lines of 1 each; only the first
                // carries the expiry date 20270101.
                int delivery = Import(job, input, "ODLN", code, "salesdelivery", "ISBOSDLN", "DESDINT", 15, "<CardCode>C" + code + "</CardCode>" + Address, "<BaseType>-1</BaseType>", 2,
                    stockLine + "<ExpiryDate>20270101</ExpiryDate></TordeniaDocumentLine>" + stockLine + "</TordeniaDocumentLine>");

                // LineNum 1 is the delivery line of the second stock line, and its best-before
                // date must read as an empty string.
                using (SboConnection connection = ToolJob.OpenCompany(ToolJob.UpToDateCompany))
                    Assert.Equal("", Convert.ToString(ToolJob.Query(connection, "SELECT \"U_TORDENIA_BBDT\" FROM \"DLN1\" WHERE \"DocEntry\" = " + delivery + " AND \"LineNum\" = 1").Fields.Item(0).Value));
            }
        }

        /// <summary>A purchase delivery file's line of two stock lines, the first with an expiry date, the second without: the second's line has no best-before date.</summary>
        [Fact]
        public void PurchaseDelivery_StockLineWithoutExpiryDate_TakesNoneOfTheOneBefore()
        {
            using (var job = new ToolJob())
            {
                string code = "ISP" + Guid.NewGuid().ToString("N").Substring(0, 5).ToUpperInvariant();
                string input = Setup(job, code);
                // No stock is put on the bin first, since a purchase delivery adds stock rather
                // than taking it.
                string stockLine = "<TordeniaDocumentLine><StorageLocationCode>" + code + "B</StorageLocationCode><Quantity>1</Quantity><QualityStatusCode>RELEASED</QualityStatusCode>";

                int delivery = Import(job, input, "OPDN", code, "purchasedelivery", "ISBOPDLN", "DEPDINT", 20, "<CardCode>V" + code + "</CardCode>", "<BaseType>-1</BaseType>", 2,
                    stockLine + "<ExpiryDate>20270101</ExpiryDate></TordeniaDocumentLine>" + stockLine + "</TordeniaDocumentLine>");

                using (SboConnection connection = ToolJob.OpenCompany(ToolJob.UpToDateCompany))
                    Assert.Equal("", Convert.ToString(ToolJob.Query(connection, "SELECT \"U_TORDENIA_BBDT\" FROM \"PDN1\" WHERE \"DocEntry\" = " + delivery + " AND \"LineNum\" = 1").Fields.Item(0).Value));
            }
        }

        /// <summary>A sales return file's line of two stock lines, the first with an expiry date, the second without: the second's line has no best-before date.</summary>
        [Fact]
        public void SalesReturn_StockLineWithoutExpiryDate_TakesNoneOfTheOneBefore()
        {
            using (var job = new ToolJob())
            {
                string code = "ISR" + Guid.NewGuid().ToString("N").Substring(0, 5).ToUpperInvariant();
                string input = Setup(job, code);
                // A sales return adds stock, so, as with the purchase delivery, no stock is needed
                // on the bin beforehand.
                string stockLine = "<TordeniaDocumentLine><StorageLocationCode>" + code + "B</StorageLocationCode><Quantity>1</Quantity><QualityStatusCode>RELEASED</QualityStatusCode>";

                int salesReturn = Import(job, input, "ORDN", code, "salesreturn", "ISBOSR", "DESRINT", 16, "<CardCode>C" + code + "</CardCode>" + Address, "<BaseType>-1</BaseType>", 2,
                    stockLine + "<ExpiryDate>20270101</ExpiryDate></TordeniaDocumentLine>" + stockLine + "</TordeniaDocumentLine>");

                using (SboConnection connection = ToolJob.OpenCompany(ToolJob.UpToDateCompany))
                    Assert.Equal("", Convert.ToString(ToolJob.Query(connection, "SELECT \"U_TORDENIA_BBDT\" FROM \"RDN1\" WHERE \"DocEntry\" = " + salesReturn + " AND \"LineNum\" = 1").Fields.Item(0).Value));
            }
        }

        [Fact]
        public void SalesInvoice_OfAnOrderLineFromItsBin()
        {
            using (var job = new ToolJob())
            {
                string code = "ISI" + Guid.NewGuid().ToString("N").Substring(0, 5).ToUpperInvariant();
                string input = Setup(job, code);
                int docNum;
                using (SboConnection connection = ToolJob.OpenCompany(ToolJob.UpToDateCompany))
                {
                    var order = (SAPbobsCOM.Documents)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oOrders);
                    order.CardCode = "C" + code;
                    order.DocDueDate = DateTime.Today;
                    order.Lines.ItemCode = code;
                    order.Lines.Quantity = 2;
                    order.Lines.Price = 2;
                    order.Lines.WarehouseCode = code;
                    // Add returns 0 on success; any other value fails the test here, before any
                    // file is imported.
                    Assert.Equal(0, order.Add());
                    // The order is reloaded by its new key so that DocNum is filled; the file
                    // refers to the order by number, not by entry.
                    Assert.True(order.GetByKey(int.Parse(connection.Company.GetNewObjectKey())));
                    docNum = order.DocNum;
                }

                int invoice = Import(job, input, "OINV", code, "salesinvoice", "ISBOSINV", "DESIINT", 13, "<CardCode>C" + code + "</CardCode>" + Address,
                    "<BaseType>17</BaseType><BaseDocNum>" + docNum + "</BaseDocNum><BaseLine>0</BaseLine>", 1);

                using (SboConnection connection = ToolJob.OpenCompany(ToolJob.UpToDateCompany))
                {
                    var document = (SAPbobsCOM.Documents)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oInvoices);
                    Assert.True(document.GetByKey(invoice));
                    Assert.Equal(1, document.Lines.Quantity);
                    // BaseType is read back as the enum and cast, so the comparison is with the
                    // object type number 17.
                    Assert.Equal(17, (int)document.Lines.BaseType);
                }
            }
        }

        /// <summary>An invoice line names its order by number (an order of a manual number, other than its entry): it is based on that order.</summary>
        [Fact]
        public void SalesInvoice_IsBasedOnTheOrderItsDocNumNames()
        {
            using (var job = new ToolJob())
            {
                string code = "ISN" + Guid.NewGuid().ToString("N").Substring(0, 5).ToUpperInvariant();
                string input = Setup(job, code);
                // The number lies between 700000 and 799999 and is set by hand, so the order's
                // DocNum and DocEntry differ and the assertion can tell which one the import
                // resolved.
                int docNum = 700000 + new Random().Next(100000), orderEntry;
                using (SboConnection connection = ToolJob.OpenCompany(ToolJob.UpToDateCompany))
                {
                    var order = (SAPbobsCOM.Documents)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oOrders);
                    order.CardCode = "C" + code;
                    order.DocNum = docNum;
                    order.DocDueDate = DateTime.Today;
                    order.Lines.ItemCode = code;
                    order.Lines.Quantity = 2;
                    order.Lines.WarehouseCode = code;
                    Assert.Equal(0, order.Add());
                    // GetNewObjectKey gives the entry of the order just added, as a string.
                    orderEntry = int.Parse(connection.Company.GetNewObjectKey());
                }

                int invoice = Import(job, input, "OINV", code, "salesinvoice", "ISBOSINV", "DESIINT", 13, "<CardCode>C" + code + "</CardCode>" + Address,
                    "<BaseType>17</BaseType><BaseDocNum>" + docNum + "</BaseDocNum><BaseLine>0</BaseLine>", 1);

                using (SboConnection connection = ToolJob.OpenCompany(ToolJob.UpToDateCompany))
                {
                    var document = (SAPbobsCOM.Documents)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oInvoices);
                    Assert.True(document.GetByKey(invoice));
                    // The invoice line must point at the order's entry, not at the number written
                    // in the file.
                    Assert.Equal(orderEntry, document.Lines.BaseEntry);
                }
            }
        }

        /// <summary>
        /// Each import's line names its base document by number (one of a manual number, other than its entry): it is based on that
        /// document. A delivery or purchase return takes its stock from the bin, put there first by a free purchase delivery.
        /// </summary>
        [Theory]
        [InlineData(SAPbobsCOM.BoObjectTypes.oPurchaseOrders, 22, "OPDN", "purchasedelivery", "ISBOPDLN", "DEPDINT", 20)]
        [InlineData(SAPbobsCOM.BoObjectTypes.oOrders, 17, "ODLN", "salesdelivery", "ISBOSDLN", "DESDINT", 15)]
        [InlineData(SAPbobsCOM.BoObjectTypes.oDeliveryNotes, 15, "ORDN", "salesreturn", "ISBOSR", "DESRINT", 16)]
        [InlineData(SAPbobsCOM.BoObjectTypes.oPurchaseDeliveryNotes, 20, "ORPD", "purchasereturn", "ISBOPRTN", "DEPRINT", 21)]
        [InlineData(SAPbobsCOM.BoObjectTypes.oInvoices, 13, "ORIN", "salescreditnote", "ISBOSCN", "DESCINT", 14)]
        [InlineData(SAPbobsCOM.BoObjectTypes.oPurchaseInvoices, 18, "ORPC", "purchasecreditnote", "ISBOPCN", "DEPCINT", 19)]
        [InlineData(SAPbobsCOM.BoObjectTypes.oPurchaseOrders, 22, "OPCH", "purchaseinvoice", "ISBOPINV", "DEPIINT", 18)]
        public void Import_IsBasedOnTheDocumentItsBaseDocNumNames(SAPbobsCOM.BoObjectTypes baseObject, int baseType, string table, string type, string property, string extension, int objectType)
        {
            // Each data row gives the base document's object and type number, and the import's
            // table, tool type, property, extension and object type.
            using (var job = new ToolJob())
            {
                string code = "IBN" + Guid.NewGuid().ToString("N").Substring(0, 5).ToUpperInvariant();
                // Object types 14, 15 and 16 are made out to the customer and all others to the
                // supplier; for example the ORDN row (16) uses C + code, and the ORPD row (21)
                // uses V + code.
                string input = Setup(job, code), card = (objectType == 14 || objectType == 15 || objectType == 16 ? "C" : "V") + code;
                int docNum = 700000 + new Random().Next(100000), baseEntry;
                using (SboConnection connection = ToolJob.OpenCompany(ToolJob.UpToDateCompany))
                {
                    var document = (SAPbobsCOM.Documents)connection.Company.GetBusinessObject(baseObject);
                    document.CardCode = card;
                    document.DocNum = docNum;
                    document.DocDueDate = DateTime.Today;
                    document.Lines.ItemCode = code;
                    document.Lines.Quantity = 2;
                    document.Lines.WarehouseCode = code;
                    Assert.Equal(0, document.Add());
                    baseEntry = int.Parse(connection.Company.GetNewObjectKey());
                }
                // A sales delivery (15) or purchase return (21) takes stock from the bin, so a
                // free purchase delivery of 1 puts there exactly the piece that the import takes.
                if (objectType == 15 || objectType == 21)
                    Import(job, input, "OPDN", code, "purchasedelivery", "ISBOPDLN", "DEPDINT", 20, "<CardCode>V" + code + "</CardCode>", "<BaseType>-1</BaseType>", 1);

                // Only customer headers get the ship-to address; for supplier headers nothing is
                // appended.
                int imported = Import(job, input, table, code, type, property, extension, objectType, "<CardCode>" + card + "</CardCode>" + (card[0] == 'C' ? Address : ""),
                    "<BaseType>" + baseType + "</BaseType><BaseDocNum>" + docNum + "</BaseDocNum><BaseLine>0</BaseLine>", 1);

                // Dropping the table's first letter and adding "1" names the line table, for
                // example "ORPD" becomes "RPD1" and "OPDN" becomes "PDN1". The file has one line,
                // so the first row's BaseEntry is that line's.
                using (SboConnection connection = ToolJob.OpenCompany(ToolJob.UpToDateCompany))
                    Assert.Equal(baseEntry, Convert.ToInt32(ToolJob.Query(connection, "SELECT \"BaseEntry\" FROM \"" + table.Substring(1) + "1\" WHERE \"DocEntry\" = " + imported).Fields.Item(0).Value));
            }
        }

        /// <summary>
        /// A supplier (V + code) and a customer (C + code) with the file's ship-to address, an item (code) in the host's
        /// manual unit group, a warehouse (code, on an ERP warehouse code) with a bin (code + B) set up through the
        /// structure's providers as its editor saves them, and the company's input folders; returns the input folder.
        /// </summary>
        private static string Setup(ToolJob job, string code)
        {
            // Each job gets its own input folder, and the imports write their files there.
            string input = Path.Combine(job.Folder, "In");
            Directory.CreateDirectory(input);
            using (SboConnection connection = ToolJob.OpenCompany(ToolJob.UpToDateCompany))
            {
                // These three configuration rows are shared by the whole company, so each test
                // points them at its own input folder and that folder's Archive and Error
                // subfolders. Import expects processed files to end up in the Archive folder.
                ToolJob.Run(connection, "UPDATE \"TORDENIA_CNFG\" SET \"ConfigValue\" = @1 WHERE \"Code\" = 'IM_I_PTH'", input);
                ToolJob.Run(connection, "UPDATE \"TORDENIA_CNFG\" SET \"ConfigValue\" = @1 WHERE \"Code\" = 'IM_I_A_P'", Path.Combine(input, "Archive"));
                ToolJob.Run(connection, "UPDATE \"TORDENIA_CNFG\" SET \"ConfigValue\" = @1 WHERE \"Code\" = 'IM_I_E_P'", Path.Combine(input, "Error"));
                var supplier = (SAPbobsCOM.BusinessPartners)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oBusinessPartners);
                supplier.CardCode = "V" + code;
                supplier.CardName = "Supplier";
                supplier.CardType = SAPbobsCOM.BoCardTypes.cSupplier;
                Assert.Equal(0, supplier.Add());
                var customer = (SAPbobsCOM.BusinessPartners)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oBusinessPartners);
                customer.CardCode = "C" + code;
                customer.CardName = "Customer";
                // The address is named SHIP1 and filled to match the Address constant, which is
                // sent in the files' headers.
                customer.Addresses.AddressName = "SHIP1";
                customer.Addresses.AddressType = SAPbobsCOM.BoAddressType.bo_ShipTo;
                customer.Addresses.Street = "Main 1";
                customer.Addresses.City = "Gent";
                customer.Addresses.ZipCode = "9000";
                customer.Addresses.Country = "BE";
                Assert.Equal(0, customer.Add());
                AddStructureWarehouse(connection, code, false);
                var item = (SAPbobsCOM.Items)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
                item.ItemCode = code;
                item.ItemName = "Interfaced item";
                Assert.Equal(0, item.Add());
            }
            return input;
        }

        /// <summary>
        /// A warehouse (code, on an ERP warehouse code) with a bin (code + B) and, if asked, a loading dock (code + D),
        /// set up through the structure's providers as its editor saves them, under the company's element.
        /// </summary>
        internal static void AddStructureWarehouse(SboConnection connection, string code, bool loadingDock)
        {
            // The ERP warehouse has the same code as the structure warehouse, which refers to it
            // through SboWarehouseCode.
            var erp = (SAPbobsCOM.Warehouses)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oWarehouses);
            erp.WarehouseCode = code;
            erp.WarehouseName = code;
            Assert.Equal(0, erp.Add());
            // All provider writes below share one scope; leaving it without calling Complete rolls
            // them back.
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                // The connection has to join the ambient transaction; otherwise the provider
                // writes would not be part of the scope.
                connection.EnlistTransaction(Transaction.Current);
                // This is called before GetCompany, whose Code becomes the warehouse's ParentCode.
                SalesDeliveryJobTests.AddCompanyElement(connection, ToolJob.UpToDateCompany);
                var companies = new TordeniaOseCompanyProvider(connection);
                using (TordeniaOseCompany company = companies.GetCompany())
                {
                    var warehouses = new TordeniaOseWarehouseProvider(connection);
                    using (TordeniaOseWarehouse warehouse = warehouses.GetNewBO())
                    {
                        warehouse.Code = code;
                        warehouse.Name = code;
                        warehouse.ParentCode = company.Code;
                        warehouse.SboWarehouseCode = code;
                        warehouses.AddBO(warehouse);
                    }
                }
                var bins = new TordeniaOseBinProvider(connection);
                using (TordeniaOseBin bin = bins.GetNewBO())
                {
                    // The bin is code + B, the StorageLocationCode that Import's files and StockOn
                    // use, and it sits under the warehouse.
                    bin.Code = code + "B";
                    bin.Name = bin.Code;
                    bin.ParentCode = code;
                    bin.IsActive = true;
                    bin.IsPickLocation = true;
                    bins.AddBO(bin);
                }
                // Only callers that ask for it get a loading dock (code + D) under the same
                // warehouse.
                if (loadingDock)
                {
                    var docks = new TordeniaOseDockProvider(connection);
                    using (TordeniaOseDock dock = docks.GetNewBO())
                    {
                        dock.Code = code + "D";
                        dock.Name = dock.Code;
                        dock.ParentCode = code;
                        dock.IsActive = true;
                        dock.IsLoadingDock = true;
                        docks.AddBO(dock);
                    }
                }
                // Commits the warehouse, bin and optional dock together.
                scope.Complete();
            }
        }

        /// <summary>Imports a file of one line of the item from the bin (its stock line, or the stock lines given), with the type's default interface; returns the document made.</summary>
        private static int Import(ToolJob job, string input, string table, string code, string type, string property, string extension, int objectType,
            string header, string lineBase, double quantity, string stockLines = null)
        {
            // Sets the extension of the type's property row, so that this run uses that interface
            // for the type.
            using (SboConnection connection = ToolJob.OpenCompany(ToolJob.UpToDateCompany))
                ToolJob.Run(connection, "UPDATE \"TORDENIA_PROP\" SET \"ExtensionCode\" = @1 WHERE \"Code\" = @2", extension, property);
            // For example "OPDN_IST3FA9C.xml". The same name is looked for in the Archive folder
            // and in TORDENIA_IMHE.
            string file = table + "_" + code + ".xml";
            File.WriteAllText(Path.Combine(input, file), "<?xml version=\"1.0\" encoding=\"utf-8\"?><Document><DocumentHeader><ObjectType>" + objectType + "</ObjectType>" +
                "<DocumentDueDate>20261220</DocumentDueDate><NumAtCard>" + table + "-" + code + "</NumAtCard>" + header + "</DocumentHeader><DocumentLineList><DocumentLine>" +
                "<LineNumber>0</LineNumber>" + lineBase + "<ItemCode>" + code + "</ItemCode><Quantity>" + quantity + "</Quantity><UnitPrice>2</UnitPrice><WarehouseCode>" + code +
                "</WarehouseCode><TordeniaDocumentLineList>" + (stockLines ?? "<TordeniaDocumentLine><StorageLocationCode>" + code + "B</StorageLocationCode><Quantity>" + quantity +
                "</Quantity><QualityStatusCode>RELEASED</QualityStatusCode></TordeniaDocumentLine>") + "</TordeniaDocumentLineList></DocumentLine></DocumentLineList></Document>");

            // The tool's output is kept and shown as the message when the archive assertion fails.
            string output = job.Run(typeof(InterfaceToolCommandLineSettings).Assembly, ToolJob.UpToDateCompany, null, "-d:import", "-t:" + type);

            Assert.True(File.Exists(Path.Combine(input, "Archive", file)), output);
            using (SboConnection connection = ToolJob.OpenCompany(ToolJob.UpToDateCompany))
            {
                // The header row is found by file name, and only the first row returned is read.
                var rs = ToolJob.Query(connection, "SELECT \"InterfaceStatus\", \"LinkedDocEntry\" FROM \"TORDENIA_IMHE\" WHERE \"FileName\" = '" + file + "'");
                // The entry has to be processed ("P"); its LinkedDocEntry is the entry of the
                // document made, which is returned to the caller.
                Assert.Equal("P", Convert.ToString(rs.Fields.Item("InterfaceStatus").Value));
                return Convert.ToInt32(rs.Fields.Item("LinkedDocEntry").Value);
            }
        }

        /// <summary>
        /// COALESCE makes a bin without stock rows read as 0 rather than null.
        /// </summary>
        private static double StockOn(string code)
        {
            using (SboConnection connection = ToolJob.OpenCompany(ToolJob.UpToDateCompany))
                return Convert.ToDouble(ToolJob.Query(connection, "SELECT COALESCE(SUM(\"Quantity\"), 0) FROM \"TORDENIA_INVT\" WHERE \"ItemCode\" = '" + code + "' AND \"StorLocCode\" = '" + code + "B'").Fields.Item(0).Value);
        }
    }
}
