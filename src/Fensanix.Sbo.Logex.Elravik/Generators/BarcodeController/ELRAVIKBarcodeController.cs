using System;
using System.Collections.Generic;
using System.Reflection;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Generators.BarcodeController;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.GS1;

namespace Fensanix.Sbo.Logex.Elravik.Generators.BarcodeController
{
    /// <summary>
    /// Reads semicolon-separated item code, batch and quantity barcodes; any other shape goes to
    /// serial-number handling or to the GS1 controller.
    /// </summary>
    public class ELRAVIKBarcodeController : SboProvider, IBarcodeController
    {
        private static readonly ILog s_log =
            LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// ElraVik bar code controller definitions
        /// </summary>
        private static class Definitions
        {
            /// <summary>
            /// Barcode splitter
            /// </summary>
            public const char BARCODE_SPLITTER = ';';
            /// <summary>
            /// Number of fields
            /// </summary>
            public const int BARCODE_NUMBER_OF_FIELDS = 3;
            /// <summary>
            /// Item code index in barcode
            /// </summary>
            public const int BARCODE_ITEM_CODE_INDEX = 0;
            /// <summary>
            /// Batch index in barcode
            /// </summary>
            public const int BARCODE_BATCH_INDEX = 1;
            /// <summary>
            /// Quantity index in barcode
            /// </summary>
            public const int BARCODE_QUANTITY_INDEX = 2;
        }

        /// <summary>
        /// Shared by every instance because it is static, so whatever QuantityCalculation sets last
        /// applies to all parsers in the process. Starts empty, which means no scaling.
        /// </summary>
        private static Dictionary<string, double> s_quantityCalculation = new Dictionary<string, double>();

        public static class IDs
        {
            public const string ExtCode = "QSP_BCC";
            public const string Description = "ElraVik bar code controller";

            /// <summary>
            /// The parameter code is the extension code plus a dot plus the parameter code, so it
            /// reads "QSP_BCC.QSP-IGQC". The installer registers it under this exact string.
            /// </summary>
            public const string ExtParamItemGroupsQtyCalculation = ExtCode + "." +
                Logex.Elravik.BusinessObjects.Definitions.TordeniaQSPExtensionParameterCodes.ITEM_GROUPS_FOR_QUANTITY_CALCULATION;
        }

        public ELRAVIKBarcodeController()
        {

        }

        public void QuantityCalculation(Dictionary<string, double> qtyCalc)
        {
            // Replaces the whole map by reference instead of merging into it. Passing null makes
            // every later three-field parse throw on ContainsKey.
            s_quantityCalculation = qtyCalc;
        }

        /// <summary>
        /// Parameters
        /// </summary>
        public Fensanix.Foundation.Collections.TordeniaDictionary<string, TordeniaParameterValue> Parameters { get; set; }

        /// <summary>
        /// Validate SSCC
        /// </summary>
        public bool ValidateSSCC
        {
            // Always false, so SSCC checking is never requested from this controller.
            get { return false; }
        }

        /// <summary>
        /// Parse barcode for serial numbers
        /// </summary>
        /// <param name="scannedValue"></param>
        /// <param name="barcodeContainer"></param>
        /// <returns> The function parses the barcode for serial number</returns>
        public BarcodeContainer GetSerialNumber(string scannedValue, BarcodeContainer barcodeContainer)
        {
            // Serial mode: a value that is not three fields becomes the serial number unchanged
            // and never reaches the GS1 parser.
            return ParseBarcode(scannedValue, barcodeContainer, true, false); ;
        }
        /// <summary>
        /// Parse barcode
        /// </summary>
        /// <param name="scannedValue"></param>
        /// <param name="forceGS1_128"></param>
        /// <param name="barcodeContainer"></param>
        /// <returns> The function parses the barcode</returns>
        public BarcodeContainer GetScannedData(string scannedValue, bool forceGS1_128, BarcodeContainer barcodeContainer)
        {
            return ParseBarcode(scannedValue, barcodeContainer, false, forceGS1_128);
        }
        /// <summary>
        /// Parse barcode.
        /// </summary>
        /// <param name="scannedValue">Scanned barcode</param>
        /// <param name="barcodeContainer">Barcode Container</param>
        /// <param name="isForSerial">Is barcode for serial number parsing</param>
        /// <param name="forceGS1_128">Force GS1-128</param>
        /// <returns> The function parses the barcode and extracts barcode parameters</returns>
        private BarcodeContainer ParseBarcode(string scannedValue, BarcodeContainer barcodeContainer, bool isForSerial, bool forceGS1_128)
        {
            // A null container is replaced, so callers always get a usable object back.
            if (barcodeContainer == null)
                barcodeContainer = new BarcodeContainer();

            if (barcodeContainer.GS1DataObject == null)
                barcodeContainer.GS1DataObject = new GS1Data();

            // Null or empty input returns the container unchanged, with no fields set.
            if (!string.IsNullOrEmpty(scannedValue))
            {
                var parsedString = scannedValue.Split(Definitions.BARCODE_SPLITTER);

                double calcQty = 0.0f;


                // Only exactly three parts count as this format. "A;B" or "A;B;C;D" go to the
                // serial or GS1 branch, and an empty part such as "A;;5" still matches.
                if (parsedString.Length == Definitions.BARCODE_NUMBER_OF_FIELDS)
                {
                    // getting item code
                    barcodeContainer.ItemCode = parsedString[Definitions.BARCODE_ITEM_CODE_INDEX];

                    // getting batch number
                    barcodeContainer.GS1DataObject.LotNumber = parsedString[Definitions.BARCODE_BATCH_INDEX];

                    // getting quantity of item

                    if (s_quantityCalculation.ContainsKey(barcodeContainer.ItemCode))
                    {
                        // The factor multiplies the quantity and the product is rounded to an int,
                        // so a factor of 2.5 with "ITEM;LOT;4" gives 10.
                        s_quantityCalculation.TryGetValue(barcodeContainer.ItemCode, out calcQty);
                        // A product outside the int range makes Convert.ToInt32 throw. A non-numeric or
                        // empty quantity part makes Convert.ToInt32 throw FormatException.
                        barcodeContainer.GS1DataObject.Count = Convert.ToInt32(calcQty * Convert.ToInt32(parsedString[Definitions.BARCODE_QUANTITY_INDEX]));
                    }
                    else
                    {
                        // Unscaled quantity, e.g. "ITEM;LOT;12" gives 12. The same exceptions
                        // apply to a non-numeric quantity.
                        barcodeContainer.GS1DataObject.Count = Convert.ToInt32(parsedString[Definitions.BARCODE_QUANTITY_INDEX]);
                    }
                }
                else
                {
                    if (isForSerial) // serializálás kezdete
                    {
                        barcodeContainer.SerialNumber = scannedValue;
                    }
                    else
                    {
                        // Hands the value to the standard GS1 controller on this provider's
                        // connection, and returns whatever container that call produces.
                        var gs1BarcodeController = new GS1BarcodeController();
                        gs1BarcodeController.Connection = Connection;
                        barcodeContainer = gs1BarcodeController.GetScannedData(scannedValue, forceGS1_128, barcodeContainer);
                    }
                }
            }
            return barcodeContainer;
        }
    }
}
