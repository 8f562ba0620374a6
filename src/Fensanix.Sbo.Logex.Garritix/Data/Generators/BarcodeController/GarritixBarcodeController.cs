/*
 * Turns a scanned string into a BarcodeContainer, filling the GTIN, item bar code, serial number
 * or free bar code as the input allows. An all-digit code of 13 or 14 characters is taken as a
 * plain GTIN. Anything else has its FNC characters stripped and is then checked for a
 * space-separated form that begins with the GTIN application identifier, from which the GTIN and
 * serial tags are read. A code that counts as FNC-started but yields no usable GTIN is handed,
 * with the same container, to the standard GS1BarcodeController on this provider's Connection. Any
 * other code is kept as a free bar code. The two public entry points differ only in whether a
 * serial is required.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Generators.BarcodeController;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.GS1;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using FensanixErrors = Fensanix.Foundation.GS1.FensanixErrors;

namespace Fensanix.Sbo.Logex.Garritix.Data.Generators.BarcodeController
{
    public class GarritixBarcodeController : SboProvider, IBarcodeController
    {
        private readonly static ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public GarritixBarcodeController() : base() { }

        public TordeniaDictionary<string, TordeniaParameterValue> Parameters { get; set; }

		/// <summary>
		/// Serial mode: in the GTIN path a missing serial throws, and a found serial goes only to
		/// SerialNumber, never to ItemBarcode.
		/// </summary>
		public BarcodeContainer GetSerialNumber(String scannedValue, BarcodeContainer barcodeContainer)
        {
            return this.ParseBarcode(scannedValue, barcodeContainer, true, false);
        }

        public BarcodeContainer GetScannedData(String scannedValue, bool forceGS1_128, BarcodeContainer barcodeContainer)
        {
            return this.ParseBarcode(scannedValue, barcodeContainer, false, forceGS1_128);
        }

        /// <summary>
        /// Fills and returns the container passed in, creating it if null. A null or empty scan
        /// returns it with only an empty GS1Data ensured.
        /// </summary>
        private BarcodeContainer ParseBarcode(String scannedValue, BarcodeContainer barcodeContainer, bool isForSerial, bool forceGS1_128)
        {
			if (barcodeContainer == null) barcodeContainer = new BarcodeContainer();
			if (barcodeContainer.GS1DataObject == null) barcodeContainer.GS1DataObject = new GS1Data();

            if (s_log.IsDebugEnabled) s_log.DebugFormat("Bar code scanned: {0}", scannedValue);
            if (!String.IsNullOrEmpty(scannedValue))
            {
                // Example: "8712345678906" has 13 digits, so it matches and is passed to
                // ConvertToEAN14 with "0". This check runs before FNC stripping, so such codes
                // never reach the GS1 controller.
                String codePattern = @"^[0-9]{13,14}$";
                RegexOptions options = RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace | RegexOptions.IgnoreCase;
                Regex regex = new Regex(codePattern, options);
                Match match = regex.Match(scannedValue);
                if(match.Success)
                {
                    barcodeContainer.GS1DataObject.GTIN = GS1Helper.ConvertToEAN14("0", scannedValue);
                    if (s_log.IsDebugEnabled) s_log.DebugFormat("Not a GARRITIX GS1. Found GTIN: {0}", barcodeContainer.GS1DataObject.GTIN);
                }
				else
				{
					bool startsWithFNC;
					String codeWithoutFNC = BarcodeHelper.StripSpecialCharacters(scannedValue,
						forceGS1_128, out startsWithFNC);

					bool validGarritix;
					String garritixPrefix = GS1Helper.GetStringFromAI(GS1ApplicationIdentifier.GTIN);
					bool shouldBeReparsed = false;
					// Without a leading FNC, two plain-text shapes are still treated as
					// FNC-started: "01..." carrying " 21", " 10" and " 91", or a code of exactly
					// 20 characters starting with 001789 or 009789. Only the second shape sets
					// shouldBeReparsed.
					if (!startsWithFNC)
					{
						if (codeWithoutFNC.StartsWith("01") && codeWithoutFNC.Contains(" 21")
												   && codeWithoutFNC.Contains(" 10") && codeWithoutFNC.Contains(" 91"))
						{
							startsWithFNC = true;
						}
						else if (codeWithoutFNC.StartsWith("001789") || codeWithoutFNC.StartsWith("009789"))
						{
							if (codeWithoutFNC.Length == 20)
							{
								startsWithFNC = true;
								shouldBeReparsed = true;
							}
						}
					}

					// validGarritix is assigned on every branch below and decides whether the
					// fallback handling runs.
					if (!startsWithFNC)
                    {
						validGarritix = false;
						if (s_log.IsDebugEnabled) s_log.DebugFormat("Not a GARRITIX GS1, bar code doesn't start with an allowed FNC character");
                    }
					else if (!codeWithoutFNC.StartsWith(garritixPrefix))
					{
						validGarritix = false;
						if (s_log.IsDebugEnabled) s_log.DebugFormat("Not a GARRITIX GS1, bar code doesn't start with {0}", garritixPrefix);
					}
					else
                    {
                        String serialPrefix = GS1Helper.GetStringFromAI(GS1ApplicationIdentifier.SerialNumber);
						String gtin = null;
						String serialNumber = null;
						// Tags are split on spaces, and the first two characters of a matching tag
						// are dropped as the identifier. Example: "0112345678901231 21ABC 10LOT
						// 91X" gives GTIN "12345678901231" and serial "ABC". A repeated tag
						// overwrites the earlier one.
						foreach (String tag in codeWithoutFNC.Split(Definitions.BARCODE_SPLITTER))
						{
							if (tag.StartsWith(garritixPrefix))
							{
								gtin = tag.Substring(2).Trim();
								if (String.IsNullOrEmpty(gtin)) gtin = null;
							}
							else if (tag.StartsWith(serialPrefix))
							{
								serialNumber = tag.Substring(2).Trim();
								if (String.IsNullOrEmpty(serialNumber)) serialNumber = null;
							}
						}

						// The GTIN must be present and at most 14 characters long. Otherwise the
						// code is treated as not matching and, being FNC-started here, goes to the
						// standard GS1 parser.
						if (gtin != null && gtin.Length <= 14)
						{
							validGarritix = true;
							if (isForSerial)
							{
								if (String.IsNullOrEmpty(serialNumber))
									throw new FensanixException(FensanixErrors.InvalidApplicationIdentifierValue(s_log,
										GS1ApplicationIdentifier.SerialNumber));

								barcodeContainer.SerialNumber = serialNumber;
							}
							else
							{
								barcodeContainer.ItemBarcode = gtin;
								if (serialNumber != null)
								{
									barcodeContainer.GS1DataObject.SerialNumber = serialNumber;
									barcodeContainer.SerialNumber = serialNumber;
								}
							}

							if (s_log.IsDebugEnabled) s_log.DebugFormat("GARRITIX GS1 bar code found. GTIN={0}, SerialNumber={1}", gtin, serialNumber);
						}
						else
						{
							validGarritix = false;
							if (s_log.IsDebugEnabled) s_log.DebugFormat("Not a GARRITIX GS1.", garritixPrefix);
						}
					}

                    if (!validGarritix)
                    {
                        if (startsWithFNC)
                        {
							// For the 20-character shape found above, the delegated parse is
							// forced to GS1-128 even if the caller did not ask for it.
							if (shouldBeReparsed)
							{
								forceGS1_128 = true;
							}

							if (s_log.IsDebugEnabled) s_log.DebugFormat("Parsing bar code with standard GS1 controller.");
                            // The standard controller gets the original scannedValue, not the
                            // stripped code, and may replace the container.
                            barcodeContainer = new GS1BarcodeController { Connection = this.Connection }.GetScannedData(scannedValue, forceGS1_128, barcodeContainer);
                        }
                        else
						{
							if (s_log.IsDebugEnabled) s_log.DebugFormat("Not parsing bar code without FNC.");
							// Without FNC, the code is kept as a free bar code. GS1DataObject is
							// reset to an empty instance when GS1-128 was forced and set to null
							// otherwise.
							if (forceGS1_128)
							{
								barcodeContainer.GS1DataObject = new GS1Data();
							}
							else
							{
								barcodeContainer.GS1DataObject = null;
							}
							barcodeContainer.FreeBarcode = scannedValue;
							if (isForSerial)
								barcodeContainer.SerialNumber = scannedValue;
						}
                    }
				}
            }

            return barcodeContainer;
        }

        public static class IDs
        {
            public const String ExtCode = "GARRITIX_BCC";
            public const String Description = "GARRITIX bar code controller";
        }

        /// <summary>
        /// Always true for this controller.
        /// </summary>
        public Boolean ValidateSSCC
        {
            get { return true; }
        }

        private static class Definitions
        {
            public const Char BARCODE_SPLITTER = ' ';
        }
    }
}
