using Fensanix.Sbo.Logex.LanroNix.Generators.BarcodeController;
using Xunit;

namespace Fensanix.Tests.Customers
{
    /// <summary>
    /// LanroNix's "item%quantity" label, read by its barcode controller without a company.
    /// </summary>
    public class LanroNixTests
    {
        [Fact]
        public void ItemQuantityLabelGivesItemAndQuantityWithAPointAsDecimalSeparator()
        {
            var container = new LanroNixBarcodeController().GetScannedData(" ABC123%12.5 ", false, null);

            Assert.Equal("ABC123", container.ItemCode);
            Assert.Equal(12.5, container.GS1DataObject.NetWeightPound2);
        }
    }
}
