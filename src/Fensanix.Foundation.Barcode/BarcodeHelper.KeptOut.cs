/*
 * Helper routines that move barcode text in and out of BarcodeContainer. ParseElementString logs
 * the scanned text, and StripSpecialCharacters decides whether it is GS1 by looking for FNC1
 * markers. GS1 text is parsed into the container's GS1Data; any other text is stored as
 * FreeBarcode. BuildElementString, BuildDigitString and GetProductIdentification take the opposite
 * direction and branch on whether GS1DataObject exists. Further helpers compare GTINs after
 * padding them to 14 digits, strip AIM symbology prefixes, and pick a quantity for a measure type
 * from GS1 weights or count. An app setting can make extra Code 128 prefixes count as GS1.
 */
using System;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.GS1;
using System.Text;
using System.Reflection;
using Fensanix.Foundation.Attributes;
using Fensanix.Foundation.GS1.Barcodes;
using System.Configuration;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Fensanix.Foundation.Barcode
{
    /// <summary>
    /// Generic helper methods for GS1-128 barcodes
    /// </summary>
    [Serializable]
    public class BarcodeHelper
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Created on demand by several methods, but every call below goes through GS1_128's static
        /// members.
        /// </summary>
        private static GS1_128 s_gs1_128 = null;
        /// <summary>
        /// Cached result of the ParseCode128AsGS1 setting.
        /// </summary>
        private static bool s_parseCode128AsGS1 = false;
        /// <summary>
        /// The raw setting text; while it is null or empty, the setting is read again on the next
        /// call.
        /// </summary>
        private static String s_strParseCode128AsGS1 = null;

        /// <summary>
        /// The switch comes from the app setting "Fensanix.Barcode.ParseCode128AsGS1". A missing or
        /// non-boolean value yields false.
        /// </summary>
        private static Boolean ParseCode128AsGS1()
        {
            // A present setting is read once per process; a missing or empty one is looked up
            // again on each call, because the cache key stays empty.
            if(String.IsNullOrEmpty(s_strParseCode128AsGS1))
            {
                s_strParseCode128AsGS1 = ConfigurationManager.AppSettings["Fensanix.Barcode.ParseCode128AsGS1"];

                if(!Boolean.TryParse(s_strParseCode128AsGS1, out s_parseCode128AsGS1))
                {
                    s_parseCode128AsGS1 = false;
                }
            }

            return s_parseCode128AsGS1;
        }

        /// <summary>
        /// Transforms elementString to barcode string by BarcodeStringParser and returns an object containing the data.
        /// </summary>
        public static FensanixError ParseElementString(String elementString, Boolean forceGS1_128, BarcodeContainer barcodeContainer)
        {
            Boolean hadFunctionCharacter;

            // Strips AIM IDs and leading data, and reports whether the text counts as GS1 (an FNC1
            // marker was found, or forceGS1_128 was set).
            elementString = StripSpecialCharacters(elementString, forceGS1_128, out hadFunctionCharacter);

            if (hadFunctionCharacter)
            {
                if (s_gs1_128 == null)
                    s_gs1_128 = new GS1_128();

                // The parser needs a GS1Data to fill; an existing one is reused, so values from
                // earlier scans it does not overwrite stay in place.
                if (barcodeContainer.GS1DataObject == null)
                {
                    barcodeContainer.GS1DataObject = new GS1Data();
                }

                // The parser's FensanixError is returned to the caller; on this path FreeBarcode
                // is left unchanged.
                return GS1_128.ParseElementString(elementString, barcodeContainer.GS1DataObject);
            }
            else
            {
                // The text is stored after AIM stripping, so "]A0ABC" would be stored as "ABC".
                // barcodeContainer must not be null on either path.
                barcodeContainer.FreeBarcode = elementString;
            }
            // Null means success for free barcodes.
            return null;
        }

        public static Boolean HasGS1FncCharacter(String elementString)
        {
            // Copied into a new list so the optional Code 128 prefixes are added without changing
            // GS1Helper.Fnc1Types.
            var listOfFnc = new List<String>();
            listOfFnc.AddRange(GS1Helper.Fnc1Types);

            // 23.11.2016 first char of scanned barcode '}c0' '}d1' has to be changed by '}b1' to be parsed and handled as GS1_128 barcode.
            //            It's fixed now, and barcoded has to be prefixed by ']', but it's still possible to get this config param to handle
            //            barcodes prefixed in other way (f.ex. leat normal parsing of GS1-128)
            if (ParseCode128AsGS1())
            {
                // Contains is ordinal and case-sensitive, so these two match only in exactly this
                // casing.
                listOfFnc.Add("]C0");
                listOfFnc.Add("]d1");
            }

            // method for check occurence of FNC1 function code (there are more function codes defined for GS1)
            // this does not apply to ITF14 (FNC1 is not used at all in this case)
            if (GS1Helper.StartsWithPrefixedFnc1Type(elementString) || GS1Helper.StartsWithPrefixedFnc1Type(elementString, GS1Helper.GS) || listOfFnc.Any(elementString.Contains))
            {
                // The text is GS1 if it starts with a prefixed FNC1 type (with or without GS as
                // the second argument) or contains any listed marker anywhere.
                return true;
            }

            return false;
        }

        /// <summary>
        /// Strips AIM ID from GS1-128 barcode if it is present.
        /// </summary>
        public static String StripSpecialCharacters(String elementString, Boolean forceGS1_128, out Boolean hadGS1FncCharacter)
        {
            // Logs each character's code, for example "A1" is logged as "0x41 0x31 ".
            // elementString must not be null, because it is read here first.
            StringBuilder hexstring = new StringBuilder();
            foreach (char c in elementString.ToCharArray())
            {
                int charval = Convert.ToInt32(c);
                hexstring.Append(String.Format("0x{0:X2} ", charval));
            }
            s_log.InfoFormat("Barcode string {0} scanned with hex value: {1}", elementString, hexstring.ToString());

            // The non-short-circuit "|" means HasGS1FncCharacter, and its setting lookup, run even
            // when forceGS1_128 is true.
            if (HasGS1FncCharacter(elementString) | forceGS1_128)
            {
                // Each marker found cuts the text so it starts at that marker; later markers are
                // searched in the already shortened text. Everything before the marker, such as a
                // reader prefix, is dropped.
                foreach (String fncType in GS1Helper.Fnc1Types)
                {
                    if (elementString.IndexOf(fncType, StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        // The search ignores case, unlike the Contains check in
                        // HasGS1FncCharacter, so a lower-case marker can be cut here without
                        // having made the text GS1.
                        elementString = elementString.Substring(elementString.IndexOf(fncType, StringComparison.OrdinalIgnoreCase), elementString.Length - elementString.IndexOf(fncType, StringComparison.OrdinalIgnoreCase));
                    }
                }

                // Passing true removes a leading AIM-shaped prefix even when it is an FNC1 marker,
                // so the GS1 parser receives only the data.
                elementString = StripAimIds(elementString, true);
                hadGS1FncCharacter = true;
                return elementString;
            }

            // For non-GS1 text an FNC1-type prefix is kept and only other AIM IDs are removed.
            elementString = StripAimIds(elementString);
            hadGS1FncCharacter = false;
            return elementString;
        }
        
        /// <summary>
        /// Builds elementString string using elementStrings from all elementString attributes of barcodecontainer. Provide printer propriate FNC1 character.
        /// </summary>
        public static String BuildElementString(String printerGS, BarcodeContainer barcodeContainer)
        {
            // With GS1Data, the element string comes wholly from its fields, and FreeBarcode is
            // ignored.
            if (barcodeContainer.GS1DataObject != null)
            {
                if (s_gs1_128 == null)
                    s_gs1_128 = new GS1_128();

                return GS1_128.BuildElementString(barcodeContainer.GS1DataObject, printerGS);
            }
            else
            {
                // Wraps the free text in the printer's separator: printerGS "X" and FreeBarcode
                // "ABC" give "XABCX"; a null FreeBarcode gives "XX".
                StringBuilder elementString = new StringBuilder();
                elementString.Append(printerGS);
                elementString.Append(barcodeContainer.FreeBarcode);
                elementString.Append(printerGS);
                return elementString.ToString();
            }
        }

        /// <summary>
        /// Builds digit string from all gtin elementString attributes of barcodecontainer.
        /// This elementString is bcarcode elementString without applications identifier.
        /// </summary>
        public static String BuildDigitString(BarcodeContainer barcodeContainer)
        {
            // With GS1Data, FreeBarcode is ignored even when it is the only value set.
            if (barcodeContainer.GS1DataObject != null)
            {
                if (s_gs1_128 == null)
                    s_gs1_128 = new GS1_128();

                return GS1_128.BuildDigitString(barcodeContainer.GS1DataObject);
            }
            else
            {
                return barcodeContainer.FreeBarcode;
            }
        }

        /// <summary>
        /// Get product identification as GTIN or GTIN-LU if available from barcodecontainer
        /// </summary>
        public static String GetProductIdentification(BarcodeContainer barcodeContainer)
        {
            // Returns the first non-empty of GTIN, GTINLU, VariableGTIN, ItemBarcode, FreeBarcode;
            // without GS1Data only ItemBarcode, then FreeBarcode.
            if (barcodeContainer != null)
            {
                // A container whose SerialNumber was set has GS1Data, so it takes this branch and
                // returns null if all five values are empty.
                if (barcodeContainer.GS1DataObject != null)
                {
                    if (!string.IsNullOrEmpty(barcodeContainer.GS1DataObject.GTIN))
                    {
                        return barcodeContainer.GS1DataObject.GTIN;
                    }
                    else if(!string.IsNullOrEmpty(barcodeContainer.GS1DataObject.GTINLU))
                    {
                        return barcodeContainer.GS1DataObject.GTINLU;
                    }
                    else if(!string.IsNullOrEmpty(barcodeContainer.GS1DataObject.VariableGTIN))
                    {
                        return barcodeContainer.GS1DataObject.VariableGTIN;
                    }
                    else if(!string.IsNullOrEmpty(barcodeContainer.ItemBarcode)) // this is only for item identification on item barcodes in GS1 - it does not apply to UCC/EAN barcodes
                    {
                        return barcodeContainer.ItemBarcode;
                    }
                    else if(!string.IsNullOrEmpty(barcodeContainer.FreeBarcode))
                    {
                        return barcodeContainer.FreeBarcode;
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(barcodeContainer.ItemBarcode))
                    {
                        return barcodeContainer.ItemBarcode;
                    }
                    else
                    {
                        // May return null or an empty string when no free barcode was scanned.
                        return barcodeContainer.FreeBarcode;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Same order as the GS1 branch above but without the container fallbacks; gs1Data must not
        /// be null.
        /// </summary>
        public static String GetProductIdentification(GS1Data gs1Data)
        {
            if (!string.IsNullOrEmpty(gs1Data.GTIN))
            {
                return gs1Data.GTIN;
            }
            else if (!string.IsNullOrEmpty(gs1Data.GTINLU))
            {
                return gs1Data.GTINLU;
            }
            else if (!string.IsNullOrEmpty(gs1Data.VariableGTIN))
            {
                return gs1Data.VariableGTIN;
            }

            return null;
        }

        public static Boolean CompareAsGTIN14(String gtinA, String gtinB, out FensanixError tordeniaError)
        {
            // The error is set only for malformed input; a plain mismatch returns false with a
            // null error.
            tordeniaError = null;

            // Two empty values count as equal; one empty and one filled are unequal, with no
            // error.
            if (String.IsNullOrEmpty(gtinA) || String.IsNullOrEmpty(gtinB))
            {
                return String.IsNullOrEmpty(gtinA) && String.IsNullOrEmpty(gtinB);
            }

            // "&&" binds tighter than "||": the value is rejected if its length is not 8, 13 or
            // 14, or if it does not parse as Int64.
            if (gtinA.Length != 8 && gtinA.Length != 13 && gtinA.Length != 14 || !Int64.TryParse(gtinA, out Int64 gtinB1))
            {
                tordeniaError = FensanixErrors.InvalidBarcode(s_log);
                return false;
            }

            if (gtinB.Length != 8 && gtinB.Length != 13 && gtinB.Length != 14 || !Int64.TryParse(gtinB, out Int64 gtin))
            {
                tordeniaError = FensanixErrors.InvalidBarcode(s_log);
                return false;
            }

            // Left-padding makes different GTIN lengths comparable: "12345670" and
            // "00000012345670" both become "00000012345670" and match.
            return gtinA.PadLeft(14, '0') == gtinB.PadLeft(14, '0');
        }

        /// <summary>
        /// Clears FreeBarcode and GTIN, if GS1DataObject exists
        /// </summary>
        public static void ResetProductIdentification(BarcodeContainer barcode)
        {
            // Clears more than ClearProductInfo (VariableGTIN too), but leaves ItemBarcode and
            // ItemCode set.
            if (barcode != null)
            {
                barcode.FreeBarcode = null;
                if (barcode.GS1DataObject != null)
                {
                    barcode.GS1DataObject.GTIN = null;
                    barcode.GS1DataObject.GTINLU = null;
                    barcode.GS1DataObject.VariableGTIN = null;
                }
            }
        }

        public static String StripAimIds(String input)
        {
            return StripAimIds(input, false);
        }

        /// <summary>
        /// Strips AIM IDs from barcode elementString if present.
        /// </summary>
        public static String StripAimIds(String input, Boolean alsoStripFnc1)
        {
            // A null input is returned unchanged.
            if (input == null)
                return input;

            String fnc = null;

            // When the FNC1 marker is to be kept, its first three characters are saved so they can
            // be put back after the regex runs.
            if (!alsoStripFnc1)
            {
                foreach (String fncType in GS1Helper.Fnc1Types)
                {
                    if (input.StartsWith(fncType, StringComparison.OrdinalIgnoreCase))
                    {
                        fnc = input.Substring(0, 3);
                        break;
                    }
                }
            }

            // Removes one leading AIM ID: "]", one letter and one digit. "]E0123" becomes "123"
            // unless "]E0" is an FNC1 type and alsoStripFnc1 is false.
            input = Regex.Replace(input, @"^\][a-zA-Z][0-9]", "");
            // Concatenating a null fnc adds nothing; a saved marker is put back at the front,
            // replacing what the regex removed.
            input = fnc + input;
            return input;
        }

        /// <summary>
        /// Insert propriate quantity value from barcodecontainer for measure purposes
        /// </summary>
        public static Double? GetQuantityForMeasureType(TordeniaItemGS1MeasureType measureType, BarcodeContainer container, Double? defaultValue)
        {
            // Without a container or GS1Data the default is returned unchanged.
            if (container?.GS1DataObject != null)
            {
                return GetQuantityForMeasureType(measureType, container.GS1DataObject, defaultValue);
            }
            return defaultValue;
        }

        public static Double? GetQuantityForMeasureType(TordeniaItemGS1MeasureType measureType, GS1Data gs1Data, Double? defaultValue)
        {
            // Starts as the default, so a measure type with no matching value returns
            // defaultValue.
            Double? quantity = defaultValue;
            if (gs1Data != null)
            {
                switch (measureType)
                {
                    case TordeniaItemGS1MeasureType.EA:
                        if (gs1Data.Count.HasValue)
                        {
                            // Count is converted to double so all measure types return one type.
                            quantity = Convert.ToDouble(gs1Data.Count.Value);
                        }
                        break;
                    // The first NetWeightKilo field with a value wins, checked from 0 to 5; pounds
                    // follow the same order below.
                    case TordeniaItemGS1MeasureType.KG:
                        if (gs1Data.NetWeightKilo0.HasValue)
                        {
                            quantity = gs1Data.NetWeightKilo0.Value;
                        }
                        else if (gs1Data.NetWeightKilo1.HasValue)
                        {
                            quantity = gs1Data.NetWeightKilo1.Value;
                        }
                        else if (gs1Data.NetWeightKilo2.HasValue)
                        {
                            quantity = gs1Data.NetWeightKilo2.Value;
                        }
                        else if (gs1Data.NetWeightKilo3.HasValue)
                        {
                            quantity = gs1Data.NetWeightKilo3.Value;
                        }
                        else if (gs1Data.NetWeightKilo4.HasValue)
                        {
                            quantity = gs1Data.NetWeightKilo4.Value;
                        }
                        else if (gs1Data.NetWeightKilo5.HasValue)
                        {
                            quantity = gs1Data.NetWeightKilo5.Value;
                        }
                        break;
                    case TordeniaItemGS1MeasureType.LB:
                        if (gs1Data.NetWeightPound0.HasValue)
                        {
                            quantity = gs1Data.NetWeightPound0.Value;
                        }
                        else if (gs1Data.NetWeightPound1.HasValue)
                        {
                            quantity = gs1Data.NetWeightPound1.Value;
                        }
                        else if (gs1Data.NetWeightPound2.HasValue)
                        {
                            quantity = gs1Data.NetWeightPound2.Value;
                        }
                        else if (gs1Data.NetWeightPound3.HasValue)
                        {
                            quantity = gs1Data.NetWeightPound3.Value;
                        }
                        else if (gs1Data.NetWeightPound4.HasValue)
                        {
                            quantity = gs1Data.NetWeightPound4.Value;
                        }
                        else if (gs1Data.NetWeightPound5.HasValue)
                        {
                            quantity = gs1Data.NetWeightPound5.Value;
                        }
                        break;
                    default:
                        break;
                }
            }
            return quantity;

        }

        /// <summary>
        /// Wrapper
        /// </summary>
        public static object GetValue(string ai, GS1Data gs1Data, object defaultValue)
        {
            // Passes straight to GS1_128, so AI lookups and defaults are decided there.
            return GS1_128.GetValue(ai, gs1Data, defaultValue);
        }

        /// <summary>
        /// Wrapper
        /// </summary>
        public static void SetValue(string ai, GS1Data gs1Data, object value)
        {
            GS1_128.SetValue(ai, gs1Data, value);
        }

        /// <summary>
        /// Wrapper
        /// </summary>
        public static void SetGTIN(string gtin, BarcodeContainer container)
        {
            if (container == null)
            {
                container = new BarcodeContainer();
            }

            // After this the container has GS1Data, so the helpers above treat it as GS1 from now
            // on.
            if (container.GS1DataObject == null)
            {
                container.GS1DataObject = new GS1Data();
            }

            GS1_128.SetGTIN(gtin, container.GS1DataObject);
        }
    }
}
