/*
 * Bar code controller that recognises short IXVIVAN pallet codes before falling back to the
 * standard GS1 controller. GetScannedData trims the scan and asks ParseElementString whether it is
 * an 8-character code starting with K, A or F, after ExtraIXVIVANCheck has reduced a 9-character F
 * code to 8; a match is stored as the SSCC and GS1 parsing is skipped. Any other scan, and every
 * call to GetSerialNumber, is parsed by a new GS1BarcodeController that shares this controller's
 * connection.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Generators.BarcodeController;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.GS1;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using FensanixErrors = Fensanix.Foundation.GS1.FensanixErrors;
using Validate = Fensanix.Foundation.Validate;
namespace Fensanix.Sbo.Logex.IXVIVAN.Generators.BarcodeController
{
    public class IXVIVANBarcodeController : SboProvider, IBarcodeController
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static class IDs
        {
            public const string ExtCode = "IXVIVAN_BCC";
            public const string Description = "IXVIVAN bar code controller";
            /// <summary>
            /// Short pallet codes are 8 characters; 9-character scans are reduced to 8 by
            /// ExtraIXVIVANCheck.
            /// </summary>
            public const int LENGTHBARCODE = 8;
            public const int LENGTHBARCODE2 = 9;
        }

        public IXVIVANBarcodeController()
        {
            
        }

        public Fensanix.Foundation.Collections.TordeniaDictionary<string, TordeniaParameterValue> Parameters { get; set; }

        /// <summary>
        /// Always false; GetScannedData copies it into the GS1 data before parsing, so scans
        /// handled here are flagged not to validate SSCCs.
        /// </summary>
        public bool ValidateSSCC
        {
            get {return false; }
        }

        /// <summary>
        /// Guarantees a container with GS1 data even when nothing is scanned: an empty or null
        /// value returns the prepared container without parsing.
        /// </summary>
        public BarcodeContainer GetSerialNumber(string scannedValue, BarcodeContainer barcodeContainer)
        {

            //create new Bercontainer instance if it is null
            if (barcodeContainer == null)
                barcodeContainer = new BarcodeContainer();

            if (barcodeContainer.GS1DataObject == null)
            {
                barcodeContainer.GS1DataObject = new GS1Data();
            }

            if (!string.IsNullOrEmpty(scannedValue))
            {
                if (s_log.IsDebugEnabled)
                    s_log.DebugFormat("Parsing bar code with standard GS1 controller.");

                //parse
                GS1BarcodeController barcodeController = new GS1BarcodeController() { Connection = this.Connection };
                // No IXVIVAN short-code check is done here; the GS1 controller alone parses the
                // value.
                barcodeContainer = barcodeController.GetSerialNumber(scannedValue, barcodeContainer);
            }


            return barcodeContainer;
        }

        public BarcodeContainer GetScannedData(string scannedValue, bool forceGS1_128, BarcodeContainer barcodeContainer)
        {
            //create new Bercontainer instance if it is null
            if (barcodeContainer == null)
                barcodeContainer = new BarcodeContainer();

            if (barcodeContainer.GS1DataObject == null)
            {
                barcodeContainer.GS1DataObject = new GS1Data();
            }

            if (s_log.IsDebugEnabled)
                s_log.DebugFormat("Bar code scanned: {0}", scannedValue);

            //there is a value
            if (!string.IsNullOrEmpty(scannedValue))
            {
                bool isIXVIVANBarCode = false;
                barcodeContainer.GS1DataObject.ValidateSSCC = ValidateSSCC;
                //check if Elementstring
                FensanixError error = ParseElementString(scannedValue.Trim(), barcodeContainer,out isIXVIVANBarCode);

                if (error != null)
                {
                    throw new FensanixException(error);
                }

                // A recognised short code is final: the container returns with the SSCC set by
                // ParseElementString and no GS1 parsing.
                if (!isIXVIVANBarCode) 
                {
                    if (s_log.IsDebugEnabled)
                        s_log.DebugFormat("Parsing bar code with standard GS1 controller.");

                    //parse
                    GS1BarcodeController barcodeController = new GS1BarcodeController() { Connection = this.Connection };
                    // This fallback receives the untrimmed scannedValue, while ParseElementString
                    // was given the trimmed one.
                    barcodeContainer = barcodeController.GetScannedData(scannedValue, forceGS1_128, barcodeContainer);
                }
            }

            return barcodeContainer;
        }

        /// <summary>
        /// Turns a 9-character scan whose second character is F and whose last seven characters are
        /// digits into the 8 characters from the F on; the first character is dropped whatever it
        /// is. Example: XF1234567 becomes F1234567, while XK1234567 or XF12345A7 are returned
        /// unchanged.
        /// </summary>
        private string ExtraIXVIVANCheck(string elementString)
        {
            string retVal = elementString;

            if (elementString.Length > 0 && elementString.Length == IDs.LENGTHBARCODE2)
            {
                string regeX = @"^[0-9]{7}";
                if (Regex.IsMatch(elementString.Substring(2), regeX))
                {
                    string prefix = elementString.Substring(1, 1);
                    if (prefix == "F")
                    {
                        retVal = elementString.Substring(1, IDs.LENGTHBARCODE);
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Sets isIXVIVANBarCode when the stripped value is 8 characters starting with K, A or F.
        /// The errors list is never filled here, so this always returns null.
        /// </summary>
        private FensanixError ParseElementString(string elementString, BarcodeContainer barcodeContainer,out bool isIXVIVANBarCode)
        {
            isIXVIVANBarCode = false;
            Validate.IsNotNullOrEmpty(elementString, "elementString");
            Validate.IsNotNull(barcodeContainer, "barcodeContainer");
            Validate.IsNotNull(barcodeContainer.GS1DataObject, "barcodeContainer.GS1DataObject");
            List<FensanixError> errors = new List<FensanixError>();
            //check if it is a correct bar code element string
            bool ignoreEverythingBeforeFormat = false;
            // StripSpecialCharacters also reports through ignoreEverythingBeforeFormat, which
            // decides below whether a ]A0 scan returns early.
            elementString = BarcodeHelper.StripSpecialCharacters(elementString, ignoreEverythingBeforeFormat, out ignoreEverythingBeforeFormat);

            //It is not a valid GS1 code, parse it but ignore all errors, not a GS1 thinggy 
            if (!elementString.ToUpper().StartsWith("]A0"))
            {
                // Reached only for scans without the ]A0 prefix, compared case-insensitively; they
                // are checked as short codes and then return, leaving the rest to the caller's GS1
                // fallback.
                elementString = ExtraIXVIVANCheck(elementString);
                // Length must be exactly 8 after the F reduction, e.g. K1234567 matches while
                // K12345678 does not.
                if (elementString.Length > 0 && elementString.Length == IDs.LENGTHBARCODE)
                {
                    string prefix = elementString.Substring(0, 1);
                    // The prefix match is case-sensitive, and # codes are not treated as short
                    // codes here.
                    if (prefix == "K" || prefix == "A" || prefix == "F")
                    {
                        barcodeContainer.GS1DataObject.Sscc = elementString;
                        isIXVIVANBarCode = true;

                    }
                }
                return null;
            }

            //Is a GS1 code, or error ignored -> treat it as one
            if (ignoreEverythingBeforeFormat)
            {
                // When the helper set the flag, a ]A0 scan returns without the short-code check.
                return null;
            }

            elementString = ExtraIXVIVANCheck(elementString);

            if (elementString.Length > 0 && elementString.Length == IDs.LENGTHBARCODE)
            {
                string prefix = elementString.Substring(0, 1);
                if (prefix == "K" || prefix == "A" || prefix == "F")
                {
                    barcodeContainer.GS1DataObject.Sscc = elementString;
                    isIXVIVANBarCode = true;
                }
            }

            if (errors.Count == 0)
                return null;

            if (errors.Count == 1)
                return errors[0];

            //more than one error, need to mass it up
            FensanixError retError = FensanixErrors.InvalidBarcode(s_log);
            for (int i = 0; i < errors.Count; i++)
            {
                retError.InnerErrors.Add(errors[i]);
            }
            return retError;
        }
    }
}
