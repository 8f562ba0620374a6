/*
 * Parses scanned values as GS1 data into a BarcodeContainer. GetScannedData first checks whether
 * the value, with AIM identifiers stripped, is a bare 13 or 14 digit number that can be taken
 * directly as a GTIN; otherwise it parses the value as a GS1 element string. An optional "BC-1715"
 * parameter copies the expiration date into the best-before date. Parse errors become
 * FensanixExceptions, and each result is kept as BarcodeContainer.LastBarcodeContainer.
 */
using System;
using System.Text.RegularExpressions;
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
    public class GS1BarcodeController : SboProvider, IBarcodeController
    {
        public static class Grouping
        {
            public const string General = "General";
        }

        public static class IDs
        {
            public const string ExtCode = "GS1BCC";

            public const string ExtParamSet17As15 = "GS1BCC.BC-1715";
        }

        //..Log
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public GS1BarcodeController()
        {
        }

        #region IBarcodeController Members

        public TordeniaDictionary<string, TordeniaParameterValue> Parameters { get; set; }

        /// <summary>
        /// True here, unlike the B10 controller.
        /// </summary>
        public bool ValidateSSCC => true;

        /// <summary>
        /// Parses without forcing GS1-128. If no GS1 serial number was found, the free barcode text
        /// is used as the serial number, and a value with neither throws an invalid application
        /// identifier error.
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

            FensanixError error = Fensanix.Foundation.Barcode.BarcodeHelper.ParseElementString(scannedValue.Trim(), false, barcodeContainer);

            if (error != null)
            {
                throw new FensanixException(error);
            }

            if (string.IsNullOrEmpty(barcodeContainer.GS1DataObject.SerialNumber))
            {
                if(string.IsNullOrEmpty(barcodeContainer.FreeBarcode))
                    throw new FensanixException(GS1.FensanixErrors.InvalidApplicationIdentifierValue(s_log, GS1ApplicationIdentifier.SerialNumber, "Not a GS1 barcode and not serial number: " + scannedValue));

                barcodeContainer.SerialNumber = barcodeContainer.FreeBarcode;
            }

            return barcodeContainer;
        }

        public BarcodeContainer GetScannedData(string scannedValue, bool forceGS1_128, BarcodeContainer barcodeContainer)
        {
            // Read before any parsing; it defaults to false when Parameters has no "BC-1715"
            // value.
            bool fixEanLength17As15 = TordeniaParameterValueProvider.GetParameterValue(Parameters, "BC-1715", false);

            if (barcodeContainer == null)
            {
                barcodeContainer = new BarcodeContainer();
            }

            if (barcodeContainer.GS1DataObject == null)
            {
                barcodeContainer.GS1DataObject = new GS1Data();
            }

            // if the barcode is not empty
            if (!string.IsNullOrEmpty(scannedValue))
            {
                // ha a gtinnel nem talal 13-14 szam, akkor altalanosan parseljuk
                var numericRegex = @"^[0-9]{13,14}$";

                // The pattern accepts only a whole value of 13 or 14 digits, such as a 13-digit
                // EAN scanned without application identifiers.
                Regex pattern = new Regex(numericRegex, (RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace));

                // AIM identifiers are removed only for this numeric test; the element-string parse
                // below still receives the original trimmed value.
                string barcode = BarcodeHelper.StripAimIds(scannedValue);

                Match numericMatch = pattern.Match(barcode);

                if (numericMatch.Success)
                {
                    // The number is converted to a 14-digit GTIN; with forceGS1_128 set it is
                    // taken as the GTIN without the check. Otherwise it is taken only when
                    // CheckGTIN returns no error, and a failing check falls back to element-string
                    // parsing.
                    if (forceGS1_128 || Fensanix.Foundation.GS1.GS1DataElementValidator.CheckGTIN(GS1Helper.ConvertToEAN14("0", barcode)) == null)
                    {
                        BarcodeHelper.SetGTIN(GS1Helper.ConvertToEAN14("0", barcode), barcodeContainer);
                    }
                    else
                    {
                        //..check for GTIN
                        FensanixError error = Fensanix.Foundation.Barcode.BarcodeHelper.ParseElementString(scannedValue.Trim(), forceGS1_128, barcodeContainer);

                        if (error != null)
                        {
                            throw new FensanixException(error);
                        }
                    }
                }
                else
                {
                    //..check for GTIN
                    FensanixError error = Fensanix.Foundation.Barcode.BarcodeHelper.ParseElementString(scannedValue.Trim(), forceGS1_128, barcodeContainer);

                    if (error != null)
                    {
                        throw new FensanixException(error);
                    }                    
                }
            }

            // GS1 application identifier 17 holds the expiration date and 15 the best-before date;
            // with the parameter on, an expiration date is also copied to BestBeforeDate and the
            // expiration date is kept.
            if (fixEanLength17As15)
            {
                if (barcodeContainer.GS1DataObject != null)
                {
                    // if ExpirationDate is not null set to BestBeforeDate
                    if(barcodeContainer.GS1DataObject.ExpirationDate.HasValue)
                        barcodeContainer.GS1DataObject.BestBeforeDate = barcodeContainer.GS1DataObject.ExpirationDate;
                }
            }

            // set to the last container
            BarcodeContainer.LastBarcodeContainer = barcodeContainer;

            return barcodeContainer;
        }

        #endregion
    }
}
