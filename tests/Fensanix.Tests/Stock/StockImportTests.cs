/*
 * Stocks an item at two locations of one warehouse and adds a customer with a ship-to address
 * through the DI API. It then writes a one-line sales delivery XML whose line splits its 5 units
 * into 3 from LocationA and 2 from LocationB. It points the interfacing tool's input, archive and
 * error folders into the job folder and runs the tool's sales delivery import. It expects the file
 * to be archived and each location's stock to drop by its own quantity, with StockTests supplying
 * the warehouse, locations and item and reading the stock back.
 */
using System;
using System.IO;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Sbo.Logex.Tools.InterfacingTool;
using Fensanix.Tests.ToolsJobs;
using Xunit;

namespace Fensanix.Tests.Stock
{
    /// <summary>
    /// The interfacing tool's import of a delivery file whose line names its stock lines (location and
    /// quantity each), from the tool's start on the up-to-date company, as the interfacing tests run it.
    /// </summary>
    [Collection("UpToDateCompanyInterfaces")]
    public class StockImportTests
    {
        [Fact]
        public void AnImportedDeliveryTakesEachStockLinesQuantityFromItsLocation()
        {
            string company = ToolJob.UpToDateCompany;
            var stock = new StockTests();
            // customer is C plus eight upper-case hex digits, unique per run, and it also names
            // the input file ODLN_<customer>.xml.
            string item, customer = "C" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
            using (SboConnection connection = ToolJob.OpenCompany(company))
            {
                stock.Stocked(connection, out item);
                var partner = (SAPbobsCOM.BusinessPartners)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oBusinessPartners);
                partner.CardCode = customer;
                partner.CardName = "Delivered customer";
                // The ship-to fields hold the same street, city, zip code and country as the
                // file's ShipTo block.
                partner.Addresses.AddressName = "SHIP1";
                partner.Addresses.AddressType = SAPbobsCOM.BoAddressType.bo_ShipTo;
                partner.Addresses.Street = "Main 1";
                partner.Addresses.City = "Gent";
                partner.Addresses.ZipCode = "9000";
                partner.Addresses.Country = "BE";
                Assert.Equal(0, partner.Add());
            }
            using (var job = new ToolJob())
            {
                string input = Path.Combine(job.Folder, "In");
                Directory.CreateDirectory(input);
                // The document line's Quantity 5 is the sum of its TordeniaDocumentLine
                // quantities: 3 at LocationA and 2 at LocationB.
                File.WriteAllText(Path.Combine(input, "ODLN_" + customer + ".xml"), "<?xml version=\"1.0\" encoding=\"utf-8\"?><Document><DocumentHeader>" +
                    "<ObjectType>15</ObjectType><DocumentDate>20261215</DocumentDate><DocumentDueDate>20261215</DocumentDueDate><CardCode>" + customer + "</CardCode>" +
                    "<ShipTo><Street>Main 1</Street><City>Gent</City><ZipCode>9000</ZipCode><CountryCode>BE</CountryCode></ShipTo></DocumentHeader><DocumentLineList><DocumentLine><LineNumber>0</LineNumber>" +
                    "<ItemCode>" + item + "</ItemCode><Quantity>5</Quantity><UnitPrice>2</UnitPrice><WarehouseCode>" + stock.Warehouse + "</WarehouseCode><TordeniaDocumentLineList>" +
                    "<TordeniaDocumentLine><Quantity>3</Quantity><StorageLocationCode>" + stock.LocationA + "</StorageLocationCode></TordeniaDocumentLine>" +
                    "<TordeniaDocumentLine><Quantity>2</Quantity><StorageLocationCode>" + stock.LocationB + "</StorageLocationCode></TordeniaDocumentLine>" +
                    "</TordeniaDocumentLineList></DocumentLine></DocumentLineList></Document>");
                using (SboConnection connection = ToolJob.OpenCompany(company))
                {
                    // The input folder is new and holds only this file; IM_I_A_P names the Archive
                    // folder that the assertion below checks, and IM_I_E_P names an Error folder
                    // beside it.
                    ToolJob.Run(connection, "UPDATE \"TORDENIA_CNFG\" SET \"ConfigValue\" = @1 WHERE \"Code\" = 'IM_I_PTH'", input);
                    ToolJob.Run(connection, "UPDATE \"TORDENIA_CNFG\" SET \"ConfigValue\" = @1 WHERE \"Code\" = 'IM_I_A_P'", Path.Combine(input, "Archive"));
                    ToolJob.Run(connection, "UPDATE \"TORDENIA_CNFG\" SET \"ConfigValue\" = @1 WHERE \"Code\" = 'IM_I_E_P'", Path.Combine(input, "Error"));
                    ToolJob.Run(connection, "UPDATE \"TORDENIA_PROP\" SET \"ExtensionCode\" = 'DESDINT' WHERE \"Code\" = 'ISBOSDLN'");
                }

                // The tool's console output is kept so that it can serve as the failure message of
                // the next assertion.
                string output = job.Run(typeof(InterfaceToolCommandLineSettings).Assembly, company, null, "-d:import", "-t:salesdelivery");

                // The file's presence in Archive shows that the import took it; the stock is then
                // read on a fresh connection.
                Assert.True(File.Exists(Path.Combine(input, "Archive", "ODLN_" + customer + ".xml")), output);
                using (SboConnection connection = ToolJob.OpenCompany(company))
                {
                    // Each location must lose only its own stock line's quantity; 9 and 3 are what
                    // must remain there once 3 and 2 have been taken.
                    Assert.Equal(9.0, StockTests.Stock(connection, item, stock.LocationA));
                    Assert.Equal(3.0, StockTests.Stock(connection, item, stock.LocationB));
                }
            }
        }
    }
}
