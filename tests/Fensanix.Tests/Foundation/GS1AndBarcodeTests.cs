/*
 * Tests the GS1-128 element string parser and builders, the GTIN and lot validators, and how the
 * barcode helper routes a scan. A parsed scan fills the properties of a GS1Data. Those properties
 * can be built back into an element string separated by GS, or into a digit string with each AI in
 * brackets. A scan without a symbology identifier is kept as a free barcode.
 */
using System;
using Fensanix.Foundation;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.GS1;
using Fensanix.Foundation.GS1.Barcodes;
using Xunit;

namespace Fensanix.Tests.FoundationCore
{
    public class GS1AndBarcodeTests
    {
        // AI 02 (GTIN), 17 (use-by date YYMMDD), 10 (lot, variable length, last field).
        private const string ElementString = "02" + "09501101020917" + "17" + "250101" + "10" + "LOT42";

        [Fact]
        public void ParseElementString_FillsEachApplicationIdentifier()
        {
            GS1Data data = new GS1Data();

            // A null result means no error. The lot (AI 10) is variable length but comes last, so
            // it needs no GS to end it.
            Assert.Null(GS1_128.ParseElementString(ElementString, data));
            Assert.Equal("09501101020917", data.GTIN);
            Assert.Equal(new DateTime(2025, 1, 1), data.ExpirationDate);
            Assert.Equal("LOT42", data.LotNumber);
        }

        [Fact]
        public void BuildElementString_GivesBackWhatWasParsed()
        {
            GS1Data data = new GS1Data();
            // Here the lot comes first, so a GS must end it before AI 02 can be read.
            GS1_128.ParseElementString("10LOT42" + GS1Helper.GS + "02" + "09501101020917", data);

            string built = GS1_128.BuildElementString(data, GS1Helper.GS);
            GS1Data reparsed = new GS1Data();

            Assert.Null(GS1_128.ParseElementString(built, reparsed));
            Assert.Equal(data.GTIN, reparsed.GTIN);
            Assert.Equal("LOT42", reparsed.LotNumber);
            // The digit string puts AI 02 before AI 10 even though the lot was parsed first.
            Assert.Equal("(02)09501101020917(10)LOT42", GS1_128.BuildDigitString(reparsed));
        }

        [Fact]
        public void ParseElementString_KeepsProductionDateTimeApartFromExpiration()
        {
            GS1Data data = new GS1Data();

            // AI 8008 holds YYMMDDhhmm: 2501011230 gives 1 January 2025 at 12:30, and the
            // expiration stays unset.
            Assert.Null(GS1_128.ParseElementString("10LOT42" + GS1Helper.GS + "8008" + "2501011230", data));
            Assert.Equal(new DateTime(2025, 1, 1, 12, 30, 0), data.ProductionDateTime);
            Assert.Null(data.ExpirationDateTime);
        }

        [Fact]
        public void BuildDigitString_WritesAWeightAsSixDigitsWithImpliedDecimals()
        {
            GS1Data data = new GS1Data();
            data.NetWeightKilo2 = 12.5;

            // The last digit of AI 3102 counts the implied decimals: 12.5 × 100 = 1250, padded to
            // six digits as 001250.
            Assert.Equal("(3102)001250", GS1_128.BuildDigitString(data));
        }

        [Fact]
        public void CheckLotNumber_RejectsASecondLineOverTheLength()
        {
            Assert.Null(GS1DataElementValidator.CheckLotNumber("LOT42"));
            // One line passes; a second line of 25 characters gives an error.
            Assert.NotNull(GS1DataElementValidator.CheckLotNumber("LOT42\n" + new string('A', 25)));
        }

        [Fact]
        public void ParseElementString_WithoutAnyApplicationIdentifier_ThrowsInvalidBarcode()
        {
            // "ABC" starts with no application identifier, so the parser throws instead of
            // returning an error.
            FensanixException ex = Assert.Throws<FensanixException>(() => GS1_128.ParseElementString("ABC", new GS1Data()));
            Assert.Equal(Fensanix.Foundation.GS1.FensanixErrorCodes.InvalidBarcode, ex.Error.ErrorCode);
        }

        [Fact]
        public void CheckGTIN_RejectsWrongCheckDigitAndWrongLength()
        {
            Assert.Null(GS1DataElementValidator.CheckGTIN("09501101020917"));
            // Changing only the last digit from 7 to 8 breaks the check digit. A 13-digit string
            // fails on format before any checksum is reached.
            Assert.Equal(Fensanix.Foundation.GS1.FensanixErrorCodes.InvalidChecksum, GS1DataElementValidator.CheckGTIN("09501101020918").ErrorCode);
            Assert.Equal(Fensanix.Foundation.GS1.FensanixErrorCodes.UnexpectedStringFormat, GS1DataElementValidator.CheckGTIN("9501101020917").ErrorCode);
        }

        [Fact]
        public void ConvertToEAN14_PadsAnEan13ThatThenPassesTheCheck()
        {
            // The indicator "0" put in front of the 13 digits gives 14 digits, and the check digit
            // still holds.
            string gtin = GS1Helper.ConvertToEAN14("0", "9501101020917");

            Assert.Equal("09501101020917", gtin);
            Assert.Null(GS1DataElementValidator.CheckGTIN(gtin));
        }

        [Fact]
        public void BarcodeHelper_ParsesAScanWithSymbologyIdentifierAsGS1()
        {
            BarcodeContainer container = new BarcodeContainer();

            // "]C1" is the GS1-128 symbology identifier; the helper strips it and parses the rest
            // as GS1 data.
            Assert.Null(BarcodeHelper.ParseElementString("]C1" + ElementString, false, container));
            Assert.Equal("LOT42", container.GS1DataObject.LotNumber);
            Assert.Equal("09501101020917", BarcodeHelper.GetProductIdentification(container));
        }

        [Fact]
        public void BarcodeHelper_KeepsAPlainScanAsFreeBarcode()
        {
            BarcodeContainer container = new BarcodeContainer();

            // With no symbology identifier, the whole scan is kept as the free barcode and no GS1
            // data is made.
            Assert.Null(BarcodeHelper.ParseElementString("ITEM-001", false, container));
            Assert.Equal("ITEM-001", container.FreeBarcode);
            Assert.Null(container.GS1DataObject);
        }
    }
}
