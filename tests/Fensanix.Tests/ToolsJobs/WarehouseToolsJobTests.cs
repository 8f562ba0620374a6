/*
 * Runs the replenishment, sales-delivery and interfacing tools end to end against the shared
 * up-to-date company and checks their output, the files they move and the rows they write. Each
 * test creates a ToolJob, which runs the tool of the given assembly with command-line arguments
 * and returns its output as a string. Tests that need data open their own SboConnection first,
 * write config and property rows and add partners and items, then dispose it before the tool runs;
 * afterwards they open a fresh connection to check the result. SetInputFolder points imports at
 * the job's own folder, and MonitorRow reads a file's monitor row back as "status|docEntry".
 */
using System;
using System.IO;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Tools.InterfacingTool;
using Fensanix.Sbo.Logex.Tools.SalesDeliveryTool;
using Xunit;

namespace Fensanix.Tests.ToolsJobs
{
    /// <summary>
    /// The replenishment, sales-delivery and interfacing tools from their starts on an up-to-date company
    /// (ToolJob.UpToDateCompany).
    /// </summary>
    [Collection("UpToDateCompanyInterfaces")]
    public class WarehouseToolsJobTests
    {
        [Fact]
        public void Replenish_ReadsItsGeneratorsParametersAndEnds()
        {
            using (var job = new ToolJob())
            {
                string output = job.Run(typeof(Fensanix.Sbo.Logex.Tools.ReplenishTool.ReplenishTool).Assembly, ToolJob.UpToDateCompany, null);

                // The test passes only if the generator property entry appears and no " ERROR "
                // occurs; the spaces make only the word standing alone count, so a token such as
                // "ERRORS" would not fail it.
                Assert.Contains("[PropertyCode: REPLGE]", output);
                Assert.DoesNotContain(" ERROR ", output);
            }
        }

        [Fact]
        public void SalesDelivery_LooksBackTheGivenDaysAndEnds()
        {
            using (var job = new ToolJob())
            {
                // "-d:3" is the day count the test name refers to; the checks cover only that the
                // tool builds its connection pool and ends without an error or exception line, not
                // what it delivers.
                string output = job.Run(typeof(SalesDeliveryToolCommandLineSettings).Assembly, ToolJob.UpToDateCompany, null, "-d:3");

                Assert.Contains("Create new SBO Connection pool.", output);
                Assert.DoesNotContain(" ERROR ", output);
                Assert.DoesNotContain("Exception", output);
            }
        }

        [Fact]
        public void InterfacingExport_ReachesTheStockInterfaceTheCompanyNames()
        {
            // The update tool names no stock interface (a customer's extension does): the export stops
            // there, after its direct connection found the signed-in user.
            using (var job = new ToolJob())
            {
                string output = job.Run(typeof(InterfaceToolCommandLineSettings).Assembly, ToolJob.UpToDateCompany, null, "-d:export", "-t:stock");

                Assert.Contains("Export stock: No controller is set.", output);
                // This message's absence shows the user lookup succeeded; the controller message
                // alone would not prove that.
                Assert.DoesNotContain("Could not retrieve key for user", output);
            }
        }

        [Fact]
        public void InterfacingImport_RecordsAFailedFileAndMovesItToTheErrorFolder()
        {
            // The move order's item is unknown: its transaction is rolled back, and the import's error
            // path records the file in the interface monitor in a transaction of its own.
            using (var job = new ToolJob())
            {
                string company = ToolJob.UpToDateCompany;
                string input = Path.Combine(job.Folder, "In");
                // The "N" Guid format gives 32 hex digits without hyphens, so each run's file name
                // is new, and MonitorRow's lookup by FileName finds only this run's row.
                string file = "TORDENIA_MO_" + Guid.NewGuid().ToString("N") + ".csv";
                Directory.CreateDirectory(input);
                // One header line and one data row, whose item code is never created, so the
                // import of this row must fail.
                File.WriteAllText(Path.Combine(input, file), "FromTordeniaWhsCode,ToTordeniaWhsCode,ItemCode,Quantity\n01,01,NOSUCHITEM,2\n");
                // The connection is only for writing the folder config and is disposed before the
                // tool runs.
                using (SboConnection connection = ToolJob.OpenCompany(company))
                {
                    SetInputFolder(connection, input);
                }

                string output = job.Run(typeof(InterfaceToolCommandLineSettings).Assembly, company, null, "-d:import", "-t:moveorder");

                Assert.Contains("The item with code 'NOSUCHITEM' could not be found.", output);
                // Guards the error path itself: the failure must be reported by message, not by a
                // crash while recording it.
                Assert.DoesNotContain("NullReferenceException", output);
                // The Error folder is the one SetInputFolder configured under the input folder;
                // the failed file is expected there, not left in the input folder.
                Assert.True(File.Exists(Path.Combine(input, "Error", file)));
                // A failed import links no document, so the null LinkedDocEntry adds nothing and
                // MonitorRow gives exactly "E|".
                Assert.StartsWith("E|", MonitorRow(company, file));
            }
        }

        [Fact]
        public void InterfacingExport_WritesTheItemMasterDataFileTheCompanyNames()
        {
            // The update tool names the default item master data interface (ISBOIMD); the export writes
            // every item into one file of the output folder.
            using (var job = new ToolJob())
            {
                string company = ToolJob.UpToDateCompany;
                // The test never creates this folder, so if the export did not create it,
                // Directory.GetFiles would throw and the test would fail.
                string output = Path.Combine(job.Folder, "Out");
                string itemCode;
                using (SboConnection connection = ToolJob.OpenCompany(company))
                {
                    // The value "output" is bound to @1, pointing the export's output path config
                    // at this job's folder.
                    ToolJob.Run(connection, "UPDATE \"TORDENIA_CNFG\" SET \"ConfigValue\" = @1 WHERE \"Code\" = 'IM_O_PTH'", output);
                    var item = (SAPbobsCOM.Items)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
                    // "IMD" plus 8 hex digits gives an 11-character code that is new on each run,
                    // so the assertion below cannot match an item left by an earlier run.
                    item.ItemCode = itemCode = "IMD" + Guid.NewGuid().ToString("N").Substring(0, 8);
                    item.ItemName = "Exported item";
                    // The DI API Add returns 0 on success; any other value stops the test before
                    // the tool runs.
                    Assert.Equal(0, item.Add());
                }

                job.Run(typeof(InterfaceToolCommandLineSettings).Assembly, company, null, "-d:export", "-t:itemmasterdata");

                // Assert.Single fails if the export wrote no OITM_*.XML file or more than one, and
                // returns the path of the one it wrote.
                string xml = File.ReadAllText(Assert.Single(Directory.GetFiles(output, "OITM_*.XML")));
                // Both elements are matched as one string, so Description must follow ItemNumber
                // directly, with no whitespace between them.
                Assert.Contains("<ItemNumber>" + itemCode + "</ItemNumber><Description>Exported item</Description>", xml);
            }
        }

        [Fact]
        public void InterfacingImport_MakesTheSalesOrderOfAFileForAPartnersShipToAddress()
        {
            // The company's sales order interface is the default one (a user's choice in the property);
            // the file's ship-to address must be one of the partner's.
            using (var job = new ToolJob())
            {
                string company = ToolJob.UpToDateCompany;
                string input = Path.Combine(job.Folder, "In");
                // One code serves as card code, item code, file name and NumAtCard suffix, which
                // ties the file, the master data and the created order to this run only.
                string code = "SOI" + Guid.NewGuid().ToString("N").Substring(0, 8);
                string file = "ORDR_" + code + ".xml";
                Directory.CreateDirectory(input);
                // The ship-to fields (Main 1, Gent, 9000, BE) match the SHIP1 address given to the
                // partner below; the import has to find that address for the order.
                File.WriteAllText(Path.Combine(input, file), "<?xml version=\"1.0\" encoding=\"utf-8\"?><Document><DocumentHeader><ObjectType>17</ObjectType>" +
                    "<DocumentNumber>1</DocumentNumber><DocumentDate>20261215</DocumentDate><DocumentDueDate>20261220</DocumentDueDate><NumAtCard>PO-" + code + "</NumAtCard>" +
                    "<CardCode>" + code + "</CardCode><ShipTo><Street>Main 1</Street><City>Gent</City><ZipCode>9000</ZipCode><CountryCode>BE</CountryCode></ShipTo>" +
                    "</DocumentHeader><DocumentLineList><DocumentLine><LineNumber>0</LineNumber><ItemCode>" + code + "</ItemCode><Quantity>5</Quantity>" +
                    "<UnitPrice>2</UnitPrice><WarehouseCode>01</WarehouseCode></DocumentLine></DocumentLineList></Document>");
                using (SboConnection connection = ToolJob.OpenCompany(company))
                {
                    SetInputFolder(connection, input);
                    // Sets DESOINT as the extension of the sales order interface property, the
                    // choice the test comment describes.
                    ToolJob.Run(connection, "UPDATE \"TORDENIA_PROP\" SET \"ExtensionCode\" = 'DESOINT' WHERE \"Code\" = 'ISBOSRDR'");
                    var partner = (SAPbobsCOM.BusinessPartners)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oBusinessPartners);
                    partner.CardCode = code;
                    partner.CardName = "Importing customer";
                    // The address name SHIP1 is what the created order's ShipToCode is later
                    // expected to carry.
                    partner.Addresses.AddressName = "SHIP1";
                    partner.Addresses.AddressType = SAPbobsCOM.BoAddressType.bo_ShipTo;
                    partner.Addresses.Street = "Main 1";
                    partner.Addresses.City = "Gent";
                    partner.Addresses.ZipCode = "9000";
                    partner.Addresses.Country = "BE";
                    Assert.Equal(0, partner.Add());
                    var item = (SAPbobsCOM.Items)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
                    item.ItemCode = code;
                    item.ItemName = "Imported item";
                    Assert.Equal(0, item.Add());
                }

                job.Run(typeof(InterfaceToolCommandLineSettings).Assembly, company, null, "-d:import", "-t:salesorder");

                // A successful import moves the file to the Archive folder, not to Error.
                Assert.True(File.Exists(Path.Combine(input, "Archive", file)));
                string monitor = MonitorRow(company, file);
                // On success the monitor links the created order, e.g. "P|1234".
                Assert.StartsWith("P|", monitor);
                using (SboConnection connection = ToolJob.OpenCompany(company))
                {
                    var order = (SAPbobsCOM.Documents)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oOrders);
                    // Substring(2) drops the "P|" prefix, so "P|1234" gives the key 1234 that
                    // loads the created order.
                    Assert.True(order.GetByKey(int.Parse(monitor.Substring(2))));
                    Assert.Equal(code, order.CardCode);
                    Assert.Equal("PO-" + code, order.NumAtCard);
                    Assert.Equal("SHIP1", order.ShipToCode);
                    // The file has a single line, so the document's current line is that line,
                    // with the file's quantity of 5.
                    Assert.Equal(5, order.Lines.Quantity);
                }
            }
        }

        [Fact]
        public void InterfacingImport_MakesThePurchaseOrderOfAFile()
        {
            // The company's purchase order interface is the default one (a user's choice in the property).
            using (var job = new ToolJob())
            {
                string company = ToolJob.UpToDateCompany;
                string input = Path.Combine(job.Folder, "In");
                // "POI" plus 8 hex digits, used as supplier code, item code and file name, as in
                // the sales order test.
                string code = "POI" + Guid.NewGuid().ToString("N").Substring(0, 8);
                string file = "OPOR_" + code + ".xml";
                Directory.CreateDirectory(input);
                File.WriteAllText(Path.Combine(input, file), "<?xml version=\"1.0\" encoding=\"utf-8\"?><Document><DocumentHeader><ObjectType>22</ObjectType>" +
                    "<DocumentDate>20261215</DocumentDate><DocumentDueDate>20261220</DocumentDueDate><NumAtCard>SO-" + code + "</NumAtCard><CardCode>" + code + "</CardCode>" +
                    "</DocumentHeader><DocumentLineList><DocumentLine><LineNumber>0</LineNumber><ItemCode>" + code + "</ItemCode><Quantity>7</Quantity>" +
                    "<UnitPrice>3</UnitPrice><WarehouseCode>01</WarehouseCode></DocumentLine></DocumentLineList></Document>");
                using (SboConnection connection = ToolJob.OpenCompany(company))
                {
                    SetInputFolder(connection, input);
                    // Sets DEPOINT as the extension of the purchase order interface property
                    // before the import runs.
                    ToolJob.Run(connection, "UPDATE \"TORDENIA_PROP\" SET \"ExtensionCode\" = 'DEPOINT' WHERE \"Code\" = 'ISBOPURO'");
                    var partner = (SAPbobsCOM.BusinessPartners)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oBusinessPartners);
                    partner.CardCode = code;
                    partner.CardName = "Supplier";
                    // The partner is added as a supplier because the purchase order's CardCode
                    // names it.
                    partner.CardType = SAPbobsCOM.BoCardTypes.cSupplier;
                    Assert.Equal(0, partner.Add());
                    var item = (SAPbobsCOM.Items)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
                    item.ItemCode = code;
                    item.ItemName = "Purchased item";
                    Assert.Equal(0, item.Add());
                }

                job.Run(typeof(InterfaceToolCommandLineSettings).Assembly, company, null, "-d:import", "-t:purchaseorder");

                Assert.True(File.Exists(Path.Combine(input, "Archive", file)));
                string monitor = MonitorRow(company, file);
                Assert.StartsWith("P|", monitor);
                using (SboConnection connection = ToolJob.OpenCompany(company))
                {
                    var order = (SAPbobsCOM.Documents)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oPurchaseOrders);
                    // As in the sales order test, the key after "P|" loads the created purchase
                    // order.
                    Assert.True(order.GetByKey(int.Parse(monitor.Substring(2))));
                    Assert.Equal(code, order.CardCode);
                    Assert.Equal(7, order.Lines.Quantity);
                }
            }
        }

        [Fact]
        public void InterfacingReprocess_RetriesAFailedImport()
        {
            // The order's partner has no ship-to address: the import fails, and -rf takes it again.
            using (var job = new ToolJob())
            {
                string company = ToolJob.UpToDateCompany;
                string input = Path.Combine(job.Folder, "In");
                // The RF prefix plus 8 hex digits keeps this file apart from the other tests'
                // ORDR_ files in the monitor table.
                string file = "ORDR_RF" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".xml";
                Directory.CreateDirectory(input);
                // The file has no dates, prices or warehouse, its ship-to holds only a street, and
                // this test creates no partner or item.
                File.WriteAllText(Path.Combine(input, file), "<?xml version=\"1.0\" encoding=\"utf-8\"?><Document><DocumentHeader><ObjectType>17</ObjectType>" +
                    "<CardCode>NOSHIPTO</CardCode><ShipTo><Street>Main 1</Street></ShipTo></DocumentHeader><DocumentLineList><DocumentLine><ItemCode>X</ItemCode>" +
                    "<Quantity>1</Quantity></DocumentLine></DocumentLineList></Document>");
                using (SboConnection connection = ToolJob.OpenCompany(company))
                {
                    SetInputFolder(connection, input);
                    ToolJob.Run(connection, "UPDATE \"TORDENIA_PROP\" SET \"ExtensionCode\" = 'DESOINT' WHERE \"Code\" = 'ISBOSRDR'");
                }
                job.Run(typeof(InterfaceToolCommandLineSettings).Assembly, company, null, "-d:import", "-t:salesorder");
                // The first run must have recorded a failure, so the reprocess run below has a
                // failed row to take again.
                Assert.StartsWith("E|", MonitorRow(company, file));

                // "-rf" with only "-d:import" and no type reprocesses failed imports instead of
                // reading the input folder.
                string output = job.Run(typeof(InterfaceToolCommandLineSettings).Assembly, company, null, "-rf", "-d:import");

                Assert.DoesNotContain("Error reprocessing failed interfacings", output);
                using (SboConnection connection = ToolJob.OpenCompany(company))
                using (var rs = SboRecordsetHelper.RunQuery(Fensanix.Foundation.Diagnostics.LogProvider.GetLogger(typeof(WarehouseToolsJobTests)),
                    "SELECT \"NumberOfRetries\" FROM \"TORDENIA_IMHE\" WHERE \"FileName\" = @1", connection,
                    new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, object>> { new System.Collections.Generic.KeyValuePair<string, object>("@1", file) }))
                {
                    // One reprocess run raises the retry count of the file's row to exactly 1.
                    Assert.Equal(1, rs.GetTypedValue<int>("NumberOfRetries"));
                }
            }
        }

        /// <summary>The company's interface input folder and its archive and error folders, as a user configures them.</summary>
        private static void SetInputFolder(SboConnection connection, string input)
        {
            // The three rows set the input folder and, under it, Archive and Error folders; the
            // import tests look for moved files there.
            ToolJob.Run(connection, "UPDATE \"TORDENIA_CNFG\" SET \"ConfigValue\" = @1 WHERE \"Code\" = 'IM_I_PTH'", input);
            ToolJob.Run(connection, "UPDATE \"TORDENIA_CNFG\" SET \"ConfigValue\" = @1 WHERE \"Code\" = 'IM_I_A_P'", Path.Combine(input, "Archive"));
            ToolJob.Run(connection, "UPDATE \"TORDENIA_CNFG\" SET \"ConfigValue\" = @1 WHERE \"Code\" = 'IM_I_E_P'", Path.Combine(input, "Error"));
        }

        /// <summary>The interface monitor's status and linked document of the file: "status|docEntry".</summary>
        private static string MonitorRow(string company, string file)
        {
            // Each call opens its own connection, so the tool's writes are read back outside any
            // test connection.
            using (SboConnection connection = ToolJob.OpenCompany(company))
            using (var rs = SboRecordsetHelper.RunQuery(Fensanix.Foundation.Diagnostics.LogProvider.GetLogger(typeof(WarehouseToolsJobTests)),
                "SELECT \"InterfaceStatus\", \"LinkedDocEntry\" FROM \"TORDENIA_IMHE\" WHERE \"FileName\" = @1", connection,
                new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, object>> { new System.Collections.Generic.KeyValuePair<string, object>("@1", file) }))
            {
                // The status comes first, then the linked document key, e.g. "P|57"; a null key
                // adds nothing, giving "E|".
                return rs.GetTypedValue<string>("InterfaceStatus") + "|" + rs.GetTypedValue<int?>("LinkedDocEntry");
            }
        }
    }
}
