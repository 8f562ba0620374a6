/*
 * Checks how five customer barcode controllers split a raw scan into item code, lot, date, count,
 * SSCC, GTIN or serial number. Each test builds its own controller and passes false and null for
 * the last two arguments. The scan goes to GetScannedData, or to GetSerialNumber where the test
 * reads a serial. The Elravik controller is first given a per-item factor table, and its later
 * scans read quantities through that table.
 */
using System;
using System.Collections.Generic;
using Fensanix.Sbo.Logex.Dralefen.Generators.BarcodeController;
using Fensanix.Foundation;
using Fensanix.Sbo.Logex.Elravik.Generators.BarcodeController;
using Fensanix.Sbo.Logex.Garritix.Data.Generators.BarcodeController;
using Fensanix.Sbo.Logex.IXVIVAN.Generators.BarcodeController;
using Fensanix.Sbo.Logex.Ixvatix.Generators.BarcodeController;
using Xunit;

namespace Fensanix.Tests.Customers
{
    /// <summary>
    /// The customers' own barcode formats, read by their barcode controllers without a company.
    /// </summary>
    public class BarcodeControllerTests
    {
        [Fact]
        public void DralefenBarcodeGivesItemLotDateAndSerial()
        {
            // The Dralefen scan has semicolon-separated fields: item, lot, a third field, and a
            // yyyyMMdd date, ending with a semicolon.
            var container = new DralefenBarcodeController().GetScannedData("A1;L7;0042;20250131;", false, null);

            Assert.Equal("A1", container.ItemCode);
            Assert.Equal("L7", container.GS1DataObject.LotNumber);
            Assert.Equal(new DateTime(2025, 1, 31), container.GS1DataObject.BestBeforeDate);
            // The serial joins the lot "L7" to the third field "0042".
            Assert.Equal("L70042", container.SerialNumber);
        }

        [Fact]
        public void DralefenSerialWithWrongFieldCountIsRejected()
        {
            // Assert.Throws wants exactly Exception, so a subclass thrown here would fail the
            // test; the input lacks the date field and the trailing semicolon.
            Assert.Throws<Exception>(() => new DralefenBarcodeController().GetSerialNumber("A1;L7;0042", null));
        }

        [Fact]
        public void ElravikQuantityIsScaledByTheItemsFactor()
        {
            var controller = new ELRAVIKBarcodeController();
            // Item BOX gets factor 3.
            controller.QuantityCalculation(new Dictionary<string, double> { { "BOX", 3 } });

            // BOX scanned with quantity 4 gives 4 × 3 = 12.
            Assert.Equal(12, controller.GetScannedData("BOX;L1;4", false, null).GS1DataObject.Count);
            // LOOSE has no entry in the table, so its scanned 5 is kept.
            Assert.Equal(5, controller.GetScannedData("LOOSE;L1;5", false, null).GS1DataObject.Count);
            // Serial mode keeps any other shape as the serial number.
            Assert.Equal("SN-1", controller.GetSerialNumber("SN-1", null).SerialNumber);
        }

        [Fact]
        public void IxvivanSupplierCodeIsTakenAsSscc()
        {
            var controller = new IXVIVANBarcodeController();

            // An eight-character code starting with K is taken whole.
            Assert.Equal("K1234567", controller.GetScannedData("K1234567", false, null).GS1DataObject.Sscc);
            // Nine characters with F second: the code starts at the F.
            Assert.Equal("F1234567", controller.GetScannedData("xF1234567", false, null).GS1DataObject.Sscc);
        }

        [Fact]
        public void IxvatixOldLabelGivesItemCountAndSscc()
        {
            // After the "]A0" prefix comes the item code and a tab; the 22 digits after the tab
            // give count 12 from "0012" and the remaining 18 digits as the SSCC.
            var container = new IxvatixBarcodeController().GetScannedData("]A0ITEM1\t0012376123450000000017", false, null);

            Assert.Equal("ITEM1", container.ItemCode);
            Assert.Equal(12, container.GS1DataObject.Count);
            Assert.Equal("376123450000000017", container.GS1DataObject.Sscc);
        }
        [Fact]
        public void GarritixLabelGivesGtinAndSerial()
        {
            var controller = new GarritixBarcodeController();
            // "]C1" is the GS1-128 symbology prefix; AI 02 carries the 14-digit code, a space
            // separates it, and AI 21 carries the serial.
            var container = controller.GetScannedData("]C10205412345000013 21SN123", false, null);

            Assert.Equal("05412345000013", container.ItemBarcode);
            Assert.Equal("SN123", container.SerialNumber);
            // A plain 13-digit code is a GTIN, padded to 14 digits.
            Assert.Equal("05412345000013", controller.GetScannedData("5412345000013", false, null).GS1DataObject.GTIN);
            // Reading a serial from a label without one is refused.
            Assert.Throws<FensanixException>(() => controller.GetSerialNumber("]C10205412345000013 21", null));
        }
    }
}
