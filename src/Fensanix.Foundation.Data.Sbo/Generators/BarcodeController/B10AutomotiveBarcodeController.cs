/*
 * Reads barcodes of the B10 automotive kind. A scan that starts with the ]A0 symbology identifier
 * and whose data begins with S, Q, P or V fills the SSCC, the count or free text, the item code,
 * or the supplier code of the container. Any scan not recognised this way goes to a
 * GS1BarcodeController that shares this provider's Connection, and non-empty serial number scans
 * go straight to that controller. GetScannedData throws a FensanixException when parsing reports
 * an error, and stores each result as BarcodeContainer.LastBarcodeContainer.
 */
using System;
using System.Collections.Generic;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.ViewObjects;
using Fensanix.Foundation.GS1;


namespace Fensanix.Foundation.Data.Sbo.Generators.BarcodeController
{
    public class B10AutomotiveBarcodeController : SboProvider, IBarcodeController
    {
        public static class IDs
        {
            public const string ExtCode = "B10AUBCC";
        }

        //..Log
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public B10AutomotiveBarcodeController()
        {
        }

        #region IBarcodeController Members

        public TordeniaDictionary<string, TordeniaParameterValue> Parameters { get; set; }

        /// <summary>
        /// False here, and GetScannedData copies it onto the container's GS1 data before parsing.
        /// </summary>
        public bool ValidateSSCC => false;

        /// <summary>
        /// Only ensures a container and GS1 data exist; all parsing of a non-empty value is done by
        /// the GS1 controller. An empty or null value returns the prepared container unchanged.
        /// </summary>
        public BarcodeContainer GetSerialNumber(string scannedValue, BarcodeContainer barcodeContainer)
        {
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
                    s_log.DebugFormat("Parsing bar code with standard GS1 controller.");

                var b = new GS1BarcodeController {Connection = Connection};

                barcodeContainer = b.GetSerialNumber(scannedValue, barcodeContainer);
            }

            return barcodeContainer;
        }

        /// <summary>
        /// A null container is replaced with a new one, so the returned container is the one
        /// callers must use.
        /// </summary>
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
                s_log.DebugFormat("Bar code scanned: {0}", scannedValue);


            // if the barcode is not empty
            if (!string.IsNullOrEmpty(scannedValue))
            {
                bool isB10Parameter = false;
                // The flag is set on the container itself, so it stays false when the same
                // container is later handed to the GS1 controller.
                barcodeContainer.GS1DataObject.ValidateSSCC = ValidateSSCC;

                // The value is trimmed for the B10 parse only; the GS1 fallback below receives the
                // untrimmed scannedValue.
                FensanixError error = this.ParseElementString(scannedValue.Trim(), barcodeContainer, out isB10Parameter);

                // if there is an error the return the error
                if (error != null)
                {
                    throw new FensanixException(error);
                }
                
                // A recognised B10 element ends parsing here, so GS1 parsing never overwrites the
                // field that was just set.
                if (!isB10Parameter)
                {
                    if (s_log.IsDebugEnabled)
                        s_log.DebugFormat("Parsing bar code with standard GS1 controller.");

                    // The fallback controller reuses this provider's Connection; its Parameters
                    // are not set here.
                    var b = new GS1BarcodeController {Connection = Connection};

                    barcodeContainer = b.GetScannedData(scannedValue, forceGS1_128, barcodeContainer);
                }
            }

            // set to the last container
            BarcodeContainer.LastBarcodeContainer = barcodeContainer;

            return barcodeContainer;
        }

        #endregion

        #region B10AutomotiveBarcodeController implementation

        /// <summary>
        /// Returns null when the value is not a B10 code, and sets isB10BarCode only when one of
        /// the S, Q, P or V prefixes matched. A single collected error is returned as it is;
        /// several are wrapped as InnerErrors of one InvalidBarcode error.
        /// </summary>
        private FensanixError ParseElementString(string elementString, BarcodeContainer barcodeContainer, out bool isB10BarCode)
        {
            isB10BarCode = false;
            Validate.IsNotNullOrEmpty(elementString, "elementString");
            Validate.IsNotNull(barcodeContainer, "barcodeContainer");
            Validate.IsNotNull(barcodeContainer.GS1DataObject, "barcodeContainer.GS1DataObject");

            List<FensanixError> errors = new List<FensanixError>();

            // if the barcode doesn't start with the expected symbology identifier, it contains none of the special codes
            if (elementString.ToUpper().StartsWith("]A0") == false)
            {
                return null;
            }

            bool unidentAllbat = false;
            // The stripped string replaces elementString, and its first character is what selects
            // the field below.
            elementString = BarcodeHelper.StripSpecialCharacters(elementString, false, out unidentAllbat);
            
            // if the allbat start with a not expected value
            if (unidentAllbat == true)
            {
                return null;
            }

            //..Parse string elements     
            int intResult;
            if (elementString.Length > 0)
            {
                switch (elementString.Substring(0, 1))
                {
                    case "S":
                        barcodeContainer.GS1DataObject.Sscc = elementString.Substring(1);
                        isB10BarCode = true;
                        break;

                    // If the stripped value is "Q25", Count becomes 25; for "QABC" the text "ABC"
                    // goes to FreeBarcode, and both cases count as a B10 code.
                    case "Q":
                        if (Int32.TryParse(elementString.Substring(1), out intResult))
                        {
                            barcodeContainer.GS1DataObject.Count = intResult;
                            isB10BarCode = true;
                        }
                        else
                        {
                            barcodeContainer.FreeBarcode = elementString.Substring(1);
                            isB10BarCode = true;
                        }
                        break;

                    case "P":
                        barcodeContainer.ItemCode = elementString.Substring(1);
                        isB10BarCode = true;
                        break;

                    case "V":
                        barcodeContainer.SupplierCode = elementString.Substring(1);
                        isB10BarCode = true;
                        break;

                    // Any other leading character leaves isB10BarCode false, so the caller passes
                    // the scan to the GS1 controller.
                    default:
                        break;
                }
            }

            if (errors.Count == 0)
            {
                return null;
            }

            if (errors.Count == 1)
            {
                return errors[0];
            }

            FensanixError result = GS1.FensanixErrors.InvalidBarcode(s_log);

            for (int i = 0; i < errors.Count; ++i)
            {
                result.InnerErrors.Add(errors[i]);
            }

            return result;
        }

        #endregion
    }
}
