/*
 * Checks that the freight charges provider picks the freight definitions a customer's shipping
 * type, ship-to country and document price reach. The test adds a customer whose ship-to address
 * is in NL with tax code FRT, writes four definitions straight into @TORDENIA_FCDE, then asks the
 * provider with prices 150 and 50 and with another country. It shares the
 * UpToDateCompanyInterfaces company with other classes, so its codes carry a GUID fragment.
 */
using System;
using System.Linq;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Tests.ToolsJobs;
using Xunit;

namespace Fensanix.Tests.Views2
{
    /// <summary>
    /// The sales order's freight charges (TordeniaSalesOrderForm.AddFreightCharges) as the form asks them of the
    /// freight charges provider, whose controller (property FCCTRL, extension FGCONTR) reads the view
    /// TORDENIA_FREIGHT_CHARGES, on the up-to-date company of the tools' tests.
    /// </summary>
    [Collection("UpToDateCompanyInterfaces")]
    public class FreightChargesViewTests
    {
        [Fact]
        public void SalesOrdersFreightChargesAreTheDefinitionsTheDocumentPriceReaches()
        {
            string code = "FRC" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
            // A random shipping type from 1000 to 29999 keeps rows of earlier runs on the shared
            // company from matching.
            int shippingType = new Random().Next(1000, 30000);
            using (SboConnection connection = ToolJob.OpenCompany(ToolJob.UpToDateCompany))
            {
                var partner = (SAPbobsCOM.BusinessPartners)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oBusinessPartners);
                partner.CardCode = code;
                partner.CardName = "Freight customer";
                partner.Addresses.AddressName = "Ship to";
                partner.Addresses.AddressType = SAPbobsCOM.BoAddressType.bo_ShipTo;
                partner.Addresses.Country = "NL";
                partner.Addresses.TaxCode = "FRT";
                Assert.Equal(0, partner.Add());
                // Freight 1: 10 from a price of 0, 5 from 100; freight 2 costs nothing; freight 3 is another shipping type's.
                AddDefinition(connection, code + "A", 1, shippingType, 10, 0);
                // At price 150, A (from 0) and B (from 100) both reach; the test expects one
                // charge for freight 1 costing 5, the highest threshold reached, while at 50 only
                // A reaches, giving 10.
                AddDefinition(connection, code + "B", 1, shippingType, 5, 100);
                // Freight 2 costs 0 and the test expects it missing from the result.
                AddDefinition(connection, code + "C", 2, shippingType, 0, 0);
                AddDefinition(connection, code + "D", 3, shippingType + 1, 7, 0);

                var provider = new TordeniaFreightChargesProvider(connection);
                var charges = provider.GetFreightCharges(code, shippingType, "NL", 150);

                var charge = Assert.Single(charges);
                Assert.Equal(1, charge.FreightCode);
                Assert.Equal(5.0, charge.FreightCost);
                // The tax code is the one set on the partner's ship-to address.
                Assert.Equal("FRT", charge.TaxCode);
                Assert.Equal(10.0, provider.GetFreightCharges(code, shippingType, "NL", 50).Single().FreightCost);
                // The ship-to address is in NL, so asking for DE is expected to return nothing.
                Assert.Empty(provider.GetFreightCharges(code, shippingType, "DE", 150));
            }
        }

        private static void AddDefinition(SboConnection connection, string code, int freightCode, int shippingType, double cost, double minimumPrice)
        {
            // @1 appears twice, so Code and Name both take the code.
            ToolJob.Run(connection, "INSERT INTO \"@TORDENIA_FCDE\" (\"Code\", \"Name\", \"U_TORDENIA_FCDE\", \"U_TORDENIA_SHTY\", \"U_TORDENIA_COST\", \"U_TORDENIA_MDPR\") " +
                "VALUES (@1, @1, @2, @3, @4, @5)", code, freightCode, shippingType, cost, minimumPrice);
        }
    }
}
