/*
 * Checks the CalvaRex order-type convertor in both directions, and the SQL text that EvbeTec
 * builds for open sales orders.
 */
using System.Globalization;
using Fensanix.Sbo.Logex.CalvaRex.BusinessObjects;
using Fensanix.Sbo.Logex.CalvaRex.BusinessObjects.Convertors;
using Xunit;

namespace Fensanix.Tests.Customers
{
    /// <summary>
    /// Column convertors and queries the customer extensions add to the data layer.
    /// </summary>
    public class CustomerDataTests
    {
        [Fact]
        public void CalvaRexOrderTypeIsStoredAsItsTextAndUnknownTextReadsAsEmpty()
        {
            var convertor = new TordeniaOrderTypePLConvertor();

            // The stored text is the display text with its space, not the member name.
            Assert.Equal("Empty Cartridge", convertor.ConvertBOPropertyToColumn(TordeniaOrderTypePL.EmptyCartridge));
            Assert.Equal(TordeniaOrderTypePL.Promo, convertor.ConvertColumnToBOProperty("Promo"));
            // Unknown text and null both read back as Empty rather than failing.
            Assert.Equal(TordeniaOrderTypePL.Empty, convertor.ConvertColumnToBOProperty("Other"));
            Assert.Equal(TordeniaOrderTypePL.Empty, convertor.ConvertColumnToBOProperty(null));
        }

        [Fact]
        public void EvbeTecOpenSalesOrdersTakeTopAndCustomerOnlyWhenGiven()
        {
            // A fixed culture keeps the query text the same on every machine.
            var culture = CultureInfo.GetCultureInfo("en-US");
            var all = Fensanix.Sbo.Logex.EvbeTec.SboCommands.GetAllOpenSalesOrders(0, null, null, culture);
            // The quote in the customer code checks that it is doubled inside the SQL literal.
            var one = Fensanix.Sbo.Logex.EvbeTec.SboCommands.GetAllOpenSalesOrders(0, 50, "C'1", culture);

            // With no top count and no customer given, neither clause appears.
            Assert.DoesNotContain("TOP(", all);
            Assert.DoesNotContain("CardCode", all);
            Assert.Contains("TOP(50)", one);
            Assert.Contains("'C''1'", one);
        }
    }
}
