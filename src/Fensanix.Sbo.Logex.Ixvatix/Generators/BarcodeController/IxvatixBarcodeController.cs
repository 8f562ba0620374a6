/*
 * Reads scanned bar codes. GetScannedData first tries a local format: the ]A0 prefix, an item
 * code, a separator, then a field whose first four digits are a count followed by an SSCC. When
 * the value is not in that format, it hands the raw value to the standard GS1 controller, which
 * uses this provider's Connection. GetSerialNumber skips the local format and uses the GS1
 * controller for any non-empty input. Both methods create the container and its GS1 data object
 * when they are missing, so callers may pass null.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Generators.BarcodeController;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.GS1;
using System.Collections.Generic;
using System.Reflection;
using System.Transactions;
using FensanixErrors = Fensanix.Foundation.GS1.FensanixErrors;
using Validate = Fensanix.Foundation.Validate;

namespace Fensanix.Sbo.Logex.Ixvatix.Generators.BarcodeController
{    
    public class IxvatixBarcodeController : SboProvider, IBarcodeController
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static class IDs
        {
            public const string ExtCode = "QORBCC";
        }

        public IxvatixBarcodeController()
        {
            
        }

        public TordeniaDictionary<string, TordeniaParameterValue> Parameters { get; set; }

        /// <summary>
        /// Always false. GetScannedData copies it into the GS1 data object before parsing, so SSCC
        /// checks are off for every scan handled here.
        /// </summary>
        public bool ValidateSSCC
        {
            get
            {
                return false;
            }
        }
        

        /// <summary>
        /// Gets the serial number.
        /// </summary>
        /// <param name="scannedValue">The scanned value.</param>
        /// <param name="barcodeContainer">The barcode container.</param>
        /// <returns></returns>
        public BarcodeContainer GetSerialNumber(string scannedValue, BarcodeContainer barcodeContainer)
        {
            // A null container is replaced, so the returned container may not be the one passed
            // in. For a null or empty scanned value it is returned without any parsing.
            if (barcodeContainer == null)
            {
                barcodeContainer = new BarcodeContainer();
            }

            if (barcodeContainer.GS1DataObject == null)
            {
                barcodeContainer.GS1DataObject = new GS1Data();
            }

            if (!string.IsNullOrEmpty(scannedValue))
            {
                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Parsing bar code with standard GS1 controller.");
                }

                var gs1Provider = new GS1BarcodeController { Connection = Connection };

                barcodeContainer = gs1Provider.GetSerialNumber(scannedValue, barcodeContainer);
            }

            return barcodeContainer;
        }

        /// <summary>
        /// Gets the scanned data.
        /// </summary>
        /// <param name="scannedValue">The scanned value.</param>
        /// <param name="forceGS1_128">if set to <c>true</c> [force gs1_128].</param>
        /// <param name="barcodeContainer">The barcode container.</param>
        /// <returns></returns>
        public BarcodeContainer GetScannedData(string scannedValue, bool forceGS1_128, BarcodeContainer barcodeContainer)
        {
            if (barcodeContainer == null)
            {
                barcodeContainer = new BarcodeContainer();
            }

            if (barcodeContainer.GS1DataObject == null)
            {
                barcodeContainer.GS1DataObject = new GS1Data();
            }

            if (s_log.IsDebugEnabled)
            {
                s_log.DebugFormat("Bar code scanned: {0}", scannedValue);
            }

            if (!string.IsNullOrEmpty(scannedValue))
            {
                bool parsedCorrectly = false;

                // Set before parsing, so both the local parser and the GS1 fallback are handed a
                // container that carries the flag.
                barcodeContainer.GS1DataObject.ValidateSSCC = ValidateSSCC;

                // The local parser gets the trimmed value, while the GS1 fallback below receives
                // the untrimmed scannedValue.
                var err = ParseElementString(scannedValue.Trim(), barcodeContainer, out parsedCorrectly);
                if (err != null)
                {
                    throw new FensanixException(err);
                }

                // parsedCorrectly stays false when the value is not in the local format. This
                // includes every value without the ]A0 prefix or without a separator.
                if (!parsedCorrectly)
                {
                    var gs1Provider = new GS1BarcodeController {Connection = Connection};

                    if (s_log.IsDebugEnabled)
                    {
                        s_log.DebugFormat("Parsing bar code with standard GS1 controller.");
                    }

                    barcodeContainer = gs1Provider.GetScannedData(scannedValue, forceGS1_128, barcodeContainer);
                }
            }
            
            return barcodeContainer;
        }

        /// <summary>
        /// Parses the element string, storing the results in the provided barcode container
        /// </summary>
        /// <param name="elementString">Element string</param>
        /// <param name="barcodeContainer">The barcode container.</param>
        /// <param name="isOldBarcode">set to <c>true</c> when the old bar code format was parsed.</param>
        private FensanixError ParseElementString(string elementString, BarcodeContainer barcodeContainer, out bool isOldBarcode)
        {
            isOldBarcode = false;

            Validate.IsNotNullOrEmpty(elementString, "elementString");
            Validate.IsNotNull(barcodeContainer, "barcodeContainer");
            Validate.IsNotNull(barcodeContainer.GS1DataObject, "barcodeContainer.GS1DataObject");

            var errors = new List<FensanixError>();
            bool parseSuccess;
            string tab = null;

            // Six spaces are checked after the tab, so when both appear, the six spaces are used
            // as the separator.
            if (elementString.Contains("\t"))
            {
                tab = "\t";
            }

            if (elementString.Contains("      "))
            {
                tab = "      ";
            }

            // The prefix test ignores case, so ]a0 also matches. Returning null with isOldBarcode
            // false is not an error; it tells the caller to fall back to GS1 parsing.
            if (!elementString.ToUpper().StartsWith("]A0") || string.IsNullOrEmpty(tab))
            {
                return null;
            }

            elementString = BarcodeHelper.StripSpecialCharacters(elementString, false, out parseSuccess);

            if (elementString.Length > 0)
            {
                // StringSplitOptions.None keeps empty parts. v[0] is taken as the item code and
                // v[1] as the count followed by the SSCC.
                var v = elementString.Split(new[] { tab }, System.StringSplitOptions.None);

                // Example: if the stripped string is ITEM1, a tab, then 0012123456789012345678,
                // the first four characters "0012" give count 12 and the rest is the SSCC. A v[1]
                // of four characters or fewer, or one that does not start with four parsable
                // characters, leaves the container unchanged and isOldBarcode false.
                if (v[1].Length > 4)
                {
                    var s = v[1].Substring(0, 4);
                    var sscc = v[1].Substring(4);

                    int d;
                    if (int.TryParse(s, out d))
                    {
                        barcodeContainer.ItemCode = v[0];
                        barcodeContainer.GS1DataObject.Count = d;
                        barcodeContainer.GS1DataObject.Sscc = sscc;

                        isOldBarcode = true;
                    }
                }
            }

            // A single collected error is returned as it is. Several errors are wrapped as inner
            // errors of one invalid barcode error.
            if (errors.Count == 0)
            {
                return null;
            }

            if (errors.Count == 1)
            {
                return errors[0];
            }

            var error = FensanixErrors.InvalidBarcode(s_log);

            for (var i = 0; i < errors.Count; i++)
            {
                error.InnerErrors.Add(errors[i]);
            }

            return error;
        }
    }
}
