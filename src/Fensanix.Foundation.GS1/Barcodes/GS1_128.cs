/*
 * Parses GS1 element strings into a GS1Data object, and writes GS1Data back out as element strings
 * or as bracketed digit strings. Parsing repeatedly searches the remaining text for the earliest
 * known AI code, reads its value with a fixed-length or separator-ended reader, converts it and
 * stores it on GS1Data, collecting errors as it goes. The typed readers call
 * GetVariableStringValueFromGS1BarCode or GetStringValueFromGS1BarCode, which in turn call
 * CheckForBrackets. Writing walks the AI enum in value order through ConvertToString and AddFnc1,
 * with the same implied decimals as parsing. SetGTIN, SetValue and GetValue split variable-measure
 * GTINs and read or write values by AI code text.
 */
using Fensanix.Foundation.GS1.DataObjects;
using Fensanix.Foundation.Utilities;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Fensanix.Foundation.Diagnostics;
using System.Reflection;

namespace Fensanix.Foundation.GS1.Barcodes
{
    /// <summary>
    /// Marked serializable although it has no instance fields. The only field is the static logger,
    /// and static fields are not part of serialized state. Every method except the
    /// separator-normalising overload of ParseElementString is static, so creating an instance
    /// carries no state from one call to the next.
    /// </summary>
    [Serializable]
    public class GS1_128
    {
        /// <summary>
        /// A single logger shared by the whole class. It is passed to every FensanixErrors factory
        /// call. BuildElementString and BuildDigitString send conversion errors to its Debug
        /// output, and SetGTIN, SetValue and GetValue write their warnings and errors to it.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Lets callers whose scanners emit their own separator strings reuse the static parser.
        /// Each non-null entry of groupSeparators is replaced by GS1Helper.GS, and the result is
        /// handed on unchanged. Example: with groupSeparators holding "|", an input "ABC|DEF" is
        /// passed on with GS1Helper.GS where the bar was. This overload does not check dataToFill.
        /// That check, and the empty-string check, happen in the static overload it calls.
        /// </summary>
        public FensanixError ParseElementString(string elementString, GS1Data dataToFill, string[] groupSeparators)
        {
            // The null check runs before the replacements, so the separators are swapped only in a
            // string known to exist. Empty input is rejected later, by the static overload.
            Validate.IsNotNull(elementString, "ElementString");
            // A null array, or null entries in it, is skipped. Every other separator becomes
            // GS1Helper.GS, so the parser below has only one group separator to look for.
            if (groupSeparators != null)
                foreach (string groupSeparator in groupSeparators)
                {
                    if (groupSeparator != null)
                    {
                        // Replacements run in array order. If one separator contains another, the
                        // longer one must come first, or it will already be split up when its turn
                        // comes.
                        elementString = elementString.Replace(groupSeparator, GS1Helper.GS);
                    }
                }

            // Overload resolution picks the static two-argument method here, so this call does not
            // recurse.
            return ParseElementString(elementString, dataToFill);
        }

        /// <summary>
        /// Parses the element string from left to right and writes each recognised AI value into
        /// dataToFill. Returns null when nothing failed. Returns the single error when exactly one
        /// failed. Otherwise returns an InvalidBarcode error that holds all collected errors as
        /// inner errors. Throws only when no AI is found anywhere in the input.
        /// </summary>
        public static FensanixError ParseElementString(string elementString, GS1Data dataToFill)
        {
            // This overload is public and can be called directly, so it repeats the null check and
            // adds the empty check. The instance overload depends on it for both the empty-string
            // case and the dataToFill check, because it only tests elementString for null itself.
            Validate.IsNotNullOrEmpty(elementString, "elementString");
            // dataToFill is written in place and never replaced. Values stored before a later
            // failure therefore stay set on it even when the method returns an error, and the
            // caller sees a partly filled object together with that error.
            Validate.IsNotNull(dataToFill, "dataToFill");

            // Holds at most one extraction or conversion error, because such an error also clears
            // noError and ends the loop. It can also hold any number of errors caught as
            // FensanixException from GS1Data setters or SetGTIN. Entries are kept in the order
            // they occurred, and the final count decides whether the method returns null, the
            // error itself, or a wrapper.
            List<FensanixError> errorList = new List<FensanixError>();
            // These start values are never read. Every case fills the shared locals through an out
            // parameter before it reads them, so whatever a previous pass left in them has no
            // effect on the next field.
            double newDoubleValue = -1;
            int newIntValue = -1;
            string newStringValue = null;
            // Nullable to match the date readers' out parameter, which stays null when they fail.
            // The date cases store it only after the reader has returned no error, so the parser
            // never writes a null date into dataToFill.
            DateTime? newDateTimeValue;
            // This is the offset, within the current remainder, of the first character after the
            // AI just handled. It is 0 before the first pass, so the first Substring keeps the
            // whole string.
            int actualLength = 0;
            // Carries the value length from the case that handled the AI to the advance computed
            // after the switch. Fixed cases assign their constant. Variable cases receive it from
            // their reader, and that value includes the separator that ended the value.
            int valueLength = 0;

            // Scan symbol handling must run before the AI search, so that everything after it sees
            // the normalised text.
            elementString = GS1Helper.ProcessScanSymbol(elementString);

            // Declared as object rather than as the enum, so that null can mean that this pass
            // found no AI, independently of any enum value. The loop condition, the storing branch
            // and the InvalidBarcode branch all test this null.
            object lastAI;
            // Starts as the normalised input. It is shortened by Substring at the top of each
            // pass, so text already consumed by earlier fields is never searched again, and each
            // index found in a pass is relative to the shortened string.
            string restElementString = elementString;
            // Stays true until the first AI is found. It separates two cases: input with no AI at
            // all, which throws, and input whose tail holds no further AI, which simply ends the
            // loop with whatever was collected.
            bool firstIteration = true;
            // This flag ends the loop after the first field that fails to extract or convert.
            // Exceptions thrown by the GS1Data setters are only collected and do not clear it, so
            // parsing goes on after them.
            bool noError = true;

            // Each pass handles one AI. It searches the remainder, extracts and stores one value,
            // then works out how far to cut for the next pass. Passes repeat while an AI was found
            // and no reader or conversion error occurred. Example: with two well-formed fields,
            // passes one and two each store a value, and a third pass finds no AI in the empty
            // remainder, leaves lastAI null and ends the loop.
            do
            {
                // Must be cleared before the search. The search assigns lastAI only on a match, so
                // without this reset a pass that finds nothing would keep the previous AI, handle
                // the same field again and never leave the loop.
                lastAI = null;
                // The remainder is cut after the previous field. Every index below is therefore
                // relative to this shorter string, not to the original input.
                restElementString = restElementString.Substring(actualLength);
                // Starting at Length means any real match counts as earlier than "no match".
                int index = restElementString.Length;
                // Every known AI is looked up in the remainder, and the one starting earliest
                // wins. The strict "<" keeps the first enum value on a tie, so when AI strings
                // share a prefix at the same position, the winner depends on enum order.
                // Characters before the winning index are skipped without complaint.
                foreach (int ai in Enum.GetValues(typeof(GS1ApplicationIdentifier)))
                {
                    // Each enum member is turned into its code text and searched for in the
                    // remainder, so each pass runs one ordinal IndexOf per enum member. A new enum
                    // member becomes searchable here without further changes. To have its value
                    // stored, it also needs a case in the switch below.
                    string aiString = GS1Helper.GetStringFromAI((GS1ApplicationIdentifier) ai);
                    // An AI code can also match digits inside a value. Only the earliest position
                    // is used, so a value containing another AI's code is safe only when its own
                    // AI starts first.
                    int newIndex = restElementString.IndexOf(aiString, StringComparison.Ordinal);
                    // A result of -1 means not found and is ignored. On a tie, the strict
                    // comparison keeps the member found first. Example: if one member's code is
                    // found at index 4 and a later member's code at index 0, the later member
                    // replaces it, because 0 is less than 4.
                    if (newIndex > -1 && newIndex < index)
                    {
                        lastAI = (GS1ApplicationIdentifier) ai;
                        index = newIndex;
                    }
                }

                // If no AI is found after at least one pass, the loop simply ends: trailing text
                // with no AI is ignored.
                if (lastAI != null)
                {
                    // This is cleared as soon as one AI is found, so an InvalidBarcode exception
                    // is only ever thrown for input with no AI at all.
                    firstIteration = false;
                    // The length of the AI code text in front of the value, set by each case. The
                    // value is read at index + startIndex. Example: a 3-character code found at
                    // index 5 puts the first value character at position 8 of the remainder.
                    int startIndex = 0;
                    // For fixed-length fields, valueLength is set in each case. Variable-length
                    // cases overwrite it through the out parameter, and that value already
                    // includes the length of the separator consumed. This keeps actualLength
                    // correct for both kinds.
                    valueLength = 0;
                    // Every case follows one pattern. It sets startIndex and either a fixed
                    // valueLength or a maximum length, calls the matching reader, then either
                    // records the reader's error or stores the value inside a try that collects
                    // FensanixException from the setter. Cases that share a layout are grouped,
                    // and an inner switch only picks the GS1Data property.
                    switch ((GS1ApplicationIdentifier) lastAI)
                    {
                        // GTINLU and GTIN share the fixed 14-character layout and are read the
                        // same way. They differ only in how the value is stored below: one goes
                        // through SetGTIN and its validation, the other goes straight into its
                        // property.
                        case GS1ApplicationIdentifier.GTINLU:
                        case GS1ApplicationIdentifier.GTIN:
                            {
                                // Fixed 14 characters. The value is read at index + startIndex,
                                // where startIndex is the length of the 2-character AI code.
                                valueLength = 14;

                                startIndex = 2;

                                // Reads exactly 14 characters with no numeric test in this method.
                                // For GTIN, validation happens in SetGTIN through
                                // GS1DataElementValidator.CheckGTIN. GTINLU is stored without that
                                // check. Example: a 2-character code at index 0 puts the value at
                                // 2, and after the switch the advance is 0 + 2 + 14 = 16.
                                FensanixError error = GetStringValueFromGS1BarCode((GS1ApplicationIdentifier) lastAI,
                                    restElementString, index + startIndex, valueLength, out newStringValue);
                                // Errors from extraction stop the loop. Values are stored only
                                // while no earlier field has failed, and the same pattern repeats
                                // in every case below.
                                if (error != null)
                                {
                                    errorList.Add(error);
                                    noError = false;
                                }
                                else if (noError)
                                {
                                    // Only FensanixException is caught, so any other exception
                                    // from a setter or from SetGTIN leaves this method. SetGTIN
                                    // logs and rethrows whatever it catches, so, for example, a
                                    // failure while converting a variable-measure part reaches the
                                    // caller of ParseElementString.
                                    try
                                    {
                                        // A GTIN goes through SetGTIN, which may split a
                                        // variable-measure code into VariableGTIN plus a measured
                                        // value. GTINLU is stored unchanged.
                                        if ((GS1ApplicationIdentifier) lastAI == GS1ApplicationIdentifier.GTIN)
                                            SetGTIN(newStringValue, dataToFill);
                                        else
                                            dataToFill.GTINLU = newStringValue;
                                    }
                                    catch (FensanixException ex)
                                    {
                                        // SetGTIN throws FensanixException when the GTIN check
                                        // fails. The error is recorded but does not stop parsing
                                        // of later fields.
                                        errorList.Add(ex.Error);
                                    }
                                }
                            }
                            break;
                        // The SSCC is taken as text, with no numeric or check-digit test in this
                        // method. Any further validation belongs to the Sscc setter. If that
                        // setter throws FensanixException, the error is collected and parsing
                        // continues with the next field.
                        case GS1ApplicationIdentifier.Sscc:
                            {
                                // An SSCC is a fixed 18 characters after a 2-character AI.
                                valueLength = 18;

                                startIndex = 2;

                                FensanixError error = GetStringValueFromGS1BarCode((GS1ApplicationIdentifier) lastAI,
                                    restElementString, index + startIndex, valueLength, out newStringValue);
                                if (error != null)
                                {
                                    errorList.Add(error);
                                    noError = false;
                                }
                                else if (noError)
                                {
                                    try
                                    {
                                        dataToFill.Sscc = newStringValue;
                                    }
                                    catch (FensanixException ex)
                                    {
                                        errorList.Add(ex.Error);
                                    }
                                }
                            }
                            break;
                        // ProductVariant uses the fixed-length integer reader, which runs
                        // IsNumeric before Convert.ToInt32. Example: "07" gives 7. "7A" returns an
                        // error, the error is recorded, and the loop ends after this pass.
                        case GS1ApplicationIdentifier.ProductVariant:
                            {
                                // A two-digit value that must be numeric. It is converted with
                                // Convert.ToInt32, so it ranges from 0 to 99.
                                valueLength = 2;

                                startIndex = 2;

                                FensanixError error = GetIntValueFromGS1BarCode((GS1ApplicationIdentifier) lastAI,
                                    restElementString, index + startIndex, valueLength, out newIntValue);
                                if (error != null)
                                {
                                    errorList.Add(error);
                                    noError = false;
                                }
                                else if (noError)
                                {
                                    try
                                    {
                                        // The setter receives the converted integer, so leading
                                        // zeros in the barcode are not kept. "07" and a
                                        // hypothetical "7" padded to two characters store the same
                                        // value.
                                        dataToFill.ProductVariant = newIntValue;
                                    }
                                    catch (FensanixException ex)
                                    {
                                        errorList.Add(ex.Error);
                                    }
                                }
                            }
                            break;
                        // The trailing digit of each member name here is the implied decimal
                        // count. That same mapping appears in this case's inner switch, in
                        // GetDecimalValueFromGS1BarCode and in ConvertDecimalToString. When a
                        // member is added, all of these lists must be kept in step, or parsing and
                        // writing will disagree.
                        case GS1ApplicationIdentifier.NetWeightKilo0:
                        case GS1ApplicationIdentifier.NetWeightKilo1:
                        case GS1ApplicationIdentifier.NetWeightKilo2:
                        case GS1ApplicationIdentifier.NetWeightKilo3:
                        case GS1ApplicationIdentifier.NetWeightKilo4:
                        case GS1ApplicationIdentifier.NetWeightKilo5:
                        case GS1ApplicationIdentifier.NetWeightKilo6:
                        case GS1ApplicationIdentifier.ProductLength1DimensionInMeters0:
                        case GS1ApplicationIdentifier.ProductLength1DimensionInMeters1:
                        case GS1ApplicationIdentifier.ProductLength1DimensionInMeters2:
                        case GS1ApplicationIdentifier.ProductLength1DimensionInMeters3:
                        case GS1ApplicationIdentifier.ProductLength1DimensionInMeters4:
                        case GS1ApplicationIdentifier.ProductLength1DimensionInMeters5:
                        case GS1ApplicationIdentifier.ProductLength1DimensionInMeters6:
                        case GS1ApplicationIdentifier.NetWeightPound0:
                        case GS1ApplicationIdentifier.NetWeightPound1:
                        case GS1ApplicationIdentifier.NetWeightPound2:
                        case GS1ApplicationIdentifier.NetWeightPound3:
                        case GS1ApplicationIdentifier.NetWeightPound4:
                        case GS1ApplicationIdentifier.NetWeightPound5:
                        case GS1ApplicationIdentifier.NetWeightPound6:
                        case GS1ApplicationIdentifier.GrossWeightKilo0:
                        case GS1ApplicationIdentifier.GrossWeightKilo1:
                        case GS1ApplicationIdentifier.GrossWeightKilo2:
                        case GS1ApplicationIdentifier.GrossWeightKilo3:
                        case GS1ApplicationIdentifier.GrossWeightKilo4:
                        case GS1ApplicationIdentifier.GrossWeightKilo5:
                        case GS1ApplicationIdentifier.GrossWeightKilo6:
                        case GS1ApplicationIdentifier.GrossWeightPound0:
                        case GS1ApplicationIdentifier.GrossWeightPound1:
                        case GS1ApplicationIdentifier.GrossWeightPound2:
                        case GS1ApplicationIdentifier.GrossWeightPound3:
                        case GS1ApplicationIdentifier.GrossWeightPound4:
                        case GS1ApplicationIdentifier.GrossWeightPound5:
                        case GS1ApplicationIdentifier.GrossWeightPound6:
                        case GS1ApplicationIdentifier.NetWeightTroyOunce0:
                        case GS1ApplicationIdentifier.NetWeightTroyOunce1:
                        case GS1ApplicationIdentifier.NetWeightTroyOunce2:
                        case GS1ApplicationIdentifier.NetWeightTroyOunce3:
                        case GS1ApplicationIdentifier.NetWeightTroyOunce4:
                        case GS1ApplicationIdentifier.NetWeightTroyOunce5:
                        case GS1ApplicationIdentifier.NetWeightTroyOunce6:
                            {
                                // All these AIs share one layout: a 4-character AI whose last
                                // digit is the number of implied decimals, followed by a fixed
                                // 6-digit value. GetDecimalValueFromGS1BarCode maps the AI to that
                                // decimal count, for example "001250" with 2 decimals gives 12.5.
                                valueLength = 6;

                                // Example: a 4-character code found at index 0, followed by
                                // "001250", has its value read from position 4 to 9. After the
                                // switch, actualLength is 0 + 4 + 6 = 10, so the next pass starts
                                // right after the last digit.
                                startIndex = 4;

                                // The reader takes 6 characters, checks them with IsNumeric and
                                // then applies the decimal count. A non-numeric value, a remainder
                                // too short for 6 characters, or an AI missing from the reader's
                                // mapping each return an error that ends the loop.
                                FensanixError error = GetDecimalValueFromGS1BarCode((GS1ApplicationIdentifier) lastAI,
                                    restElementString, index + startIndex, valueLength, out newDoubleValue);
                                if (error != null)
                                {
                                    errorList.Add(error);
                                    noError = false;
                                }
                                else if (noError)
                                {
                                    try
                                    {
                                        // The value has already been parsed with the AI's own
                                        // decimal count. This switch only routes it to the
                                        // matching property.
                                        switch ((GS1ApplicationIdentifier) lastAI)
                                        {
                                            case GS1ApplicationIdentifier.NetWeightKilo0:
                                                dataToFill.NetWeightKilo0 = newDoubleValue;
                                                break;
                                            case GS1ApplicationIdentifier.NetWeightKilo1:
                                                dataToFill.NetWeightKilo1 = newDoubleValue;
                                                break;
                                            case GS1ApplicationIdentifier.NetWeightKilo2:
                                                dataToFill.NetWeightKilo2 = newDoubleValue;
                                                break;
                                            case GS1ApplicationIdentifier.NetWeightKilo3:
                                                dataToFill.NetWeightKilo3 = newDoubleValue;
                                                break;
                                            case GS1ApplicationIdentifier.NetWeightKilo4:
                                                dataToFill.NetWeightKilo4 = newDoubleValue;
                                                break;
                                            case GS1ApplicationIdentifier.NetWeightKilo5:
                                                dataToFill.NetWeightKilo5 = newDoubleValue;
                                                break;
                                            case GS1ApplicationIdentifier.NetWeightKilo6:
                                                dataToFill.NetWeightKilo6 = newDoubleValue;
                                                break;
                                            case GS1ApplicationIdentifier.NetWeightPound0:
                                                dataToFill.NetWeightPound0 = newDoubleValue;
                                                break;
                                            case GS1ApplicationIdentifier.NetWeightPound1:
                                                dataToFill.NetWeightPound1 = newDoubleValue;
                                                break;
                                            case GS1ApplicationIdentifier.NetWeightPound2:
                                                dataToFill.NetWeightPound2 = newDoubleValue;
                                                break;
                                            case GS1ApplicationIdentifier.NetWeightPound3:
                                                dataToFill.NetWeightPound3 = newDoubleValue;
                                                break;
                                            case GS1ApplicationIdentifier.NetWeightPound4:
                                                dataToFill.NetWeightPound4 = newDoubleValue;
                                                break;
                                            case GS1ApplicationIdentifier.NetWeightPound5:
                                                dataToFill.NetWeightPound5 = newDoubleValue;
                                                break;
                                            case GS1ApplicationIdentifier.NetWeightPound6:
                                                dataToFill.NetWeightPound6 = newDoubleValue;
                                                break;
                                            case GS1ApplicationIdentifier.GrossWeightKilo0:
                                                dataToFill.GrossWeightKilo0 = newDoubleValue;
                                                break;
                                            case GS1ApplicationIdentifier.GrossWeightKilo1:
                                                dataToFill.GrossWeightKilo1 = newDoubleValue;
                                                break;
                                            case GS1ApplicationIdentifier.GrossWeightKilo2:
                                                dataToFill.GrossWeightKilo2 = newDoubleValue;
                                                break;
                                            case GS1ApplicationIdentifier.GrossWeightKilo3:
                                                dataToFill.GrossWeightKilo3 = newDoubleValue;
                                                break;
                                            case GS1ApplicationIdentifier.GrossWeightKilo4:
                                                dataToFill.GrossWeightKilo4 = newDoubleValue;
                                                break;
                                            case GS1ApplicationIdentifier.GrossWeightKilo5:
                                                dataToFill.GrossWeightKilo5 = newDoubleValue;
                                                break;
                                            case GS1ApplicationIdentifier.GrossWeightKilo6:
                                                dataToFill.GrossWeightKilo6 = newDoubleValue;
                                                break;
                                            case GS1ApplicationIdentifier.GrossWeightPound0:
                                                dataToFill.GrossWeightPound0 = newDoubleValue;
                                                break;
                                            case GS1ApplicationIdentifier.GrossWeightPound1:
                                                dataToFill.GrossWeightPound1 = newDoubleValue;
                                                break;
                                            case GS1ApplicationIdentifier.GrossWeightPound2:
                                                dataToFill.GrossWeightPound2 = newDoubleValue;
                                                break;
                                            case GS1ApplicationIdentifier.GrossWeightPound3:
                                                dataToFill.GrossWeightPound3 = newDoubleValue;
                                                break;
                                            case GS1ApplicationIdentifier.GrossWeightPound4:
                                                dataToFill.GrossWeightPound4 = newDoubleValue;
                                                break;
                                            case GS1ApplicationIdentifier.GrossWeightPound5:
                                                dataToFill.GrossWeightPound5 = newDoubleValue;
                                                break;
                                            case GS1ApplicationIdentifier.GrossWeightPound6:
                                                dataToFill.GrossWeightPound6 = newDoubleValue;
                                                break;
                                            case GS1ApplicationIdentifier.ProductLength1DimensionInMeters0:
                                                dataToFill.ProductLength1DimensionInMeters0 = newDoubleValue;
                                                break;
                                            case GS1ApplicationIdentifier.ProductLength1DimensionInMeters1:
                                                dataToFill.ProductLength1DimensionInMeters1 = newDoubleValue;
                                                break;
                                            case GS1ApplicationIdentifier.ProductLength1DimensionInMeters2:
                                                dataToFill.ProductLength1DimensionInMeters2 = newDoubleValue;
                                                break;
                                            case GS1ApplicationIdentifier.ProductLength1DimensionInMeters3:
                                                dataToFill.ProductLength1DimensionInMeters3 = newDoubleValue;
                                                break;
                                            case GS1ApplicationIdentifier.ProductLength1DimensionInMeters4:
                                                dataToFill.ProductLength1DimensionInMeters4 = newDoubleValue;
                                                break;
                                            case GS1ApplicationIdentifier.ProductLength1DimensionInMeters5:
                                                dataToFill.ProductLength1DimensionInMeters5 = newDoubleValue;
                                                break;
                                            case GS1ApplicationIdentifier.ProductLength1DimensionInMeters6:
                                                dataToFill.ProductLength1DimensionInMeters6 = newDoubleValue;
                                                break;
                                            case GS1ApplicationIdentifier.NetWeightTroyOunce0:
                                                dataToFill.NetWeightTroyOunce0 = newDoubleValue;
                                                break;
                                            case GS1ApplicationIdentifier.NetWeightTroyOunce1:
                                                dataToFill.NetWeightTroyOunce1 = newDoubleValue;
                                                break;
                                            case GS1ApplicationIdentifier.NetWeightTroyOunce2:
                                                dataToFill.NetWeightTroyOunce2 = newDoubleValue;
                                                break;
                                            case GS1ApplicationIdentifier.NetWeightTroyOunce3:
                                                dataToFill.NetWeightTroyOunce3 = newDoubleValue;
                                                break;
                                            case GS1ApplicationIdentifier.NetWeightTroyOunce4:
                                                dataToFill.NetWeightTroyOunce4 = newDoubleValue;
                                                break;
                                            case GS1ApplicationIdentifier.NetWeightTroyOunce5:
                                                dataToFill.NetWeightTroyOunce5 = newDoubleValue;
                                                break;
                                            case GS1ApplicationIdentifier.NetWeightTroyOunce6:
                                                dataToFill.NetWeightTroyOunce6 = newDoubleValue;
                                                break;
                                        }
                                    }
                                    catch (FensanixException ex)
                                    {
                                        errorList.Add(ex.Error);
                                    }
                                }
                            }
                            break;
                        // Amounts with the decimal count taken from the member's trailing digit,
                        // read with the separator-ended reader. There is no fixed width, so "1250"
                        // with suffix 2 gives 12.5, just as "001250" would. The digits still pass
                        // IsNumeric before conversion.
                        case GS1ApplicationIdentifier.AmountPayableVariableMeasureSingleMonetaryUnit0:
                        case GS1ApplicationIdentifier.AmountPayableVariableMeasureSingleMonetaryUnit1:
                        case GS1ApplicationIdentifier.AmountPayableVariableMeasureSingleMonetaryUnit2:
                        case GS1ApplicationIdentifier.AmountPayableVariableMeasureSingleMonetaryUnit3:
                        case GS1ApplicationIdentifier.AmountPayableVariableMeasureSingleMonetaryUnit4:
                        case GS1ApplicationIdentifier.AmountPayableVariableMeasureSingleMonetaryUnit5:
                            {
                                // At most 15 digits, ended by a separator or by the end of the
                                // string. valueLength comes back from the helper and includes the
                                // separator, so the next pass starts after it.
                                const int maxLength = 15;
                                startIndex = 4;

                                // The reader writes valueLength even when it returns an error. The
                                // advance computed from it is not used in that case, because
                                // clearing noError ends the loop. Example: a 4-character code at
                                // index 0, value "1250" and a 1-character separator give
                                // valueLength 5 and an advance of 9.
                                FensanixError error = GetVariableDecimalValueFromGS1BarCode(
                                    (GS1ApplicationIdentifier) lastAI,
                                    restElementString, index + startIndex, maxLength, out valueLength,
                                    out newDoubleValue);
                                if (error != null)
                                {
                                    errorList.Add(error);
                                    noError = false;
                                }
                                else if (noError)
                                {
                                    try
                                    {
                                        switch ((GS1ApplicationIdentifier) lastAI)
                                        {
                                            case GS1ApplicationIdentifier.AmountPayableVariableMeasureSingleMonetaryUnit0:
                                                dataToFill.AmountPayableVariableMeasureSingleMonetaryUnit0 =
                                                    newDoubleValue;
                                                break;
                                            case GS1ApplicationIdentifier.AmountPayableVariableMeasureSingleMonetaryUnit1:
                                                dataToFill.AmountPayableVariableMeasureSingleMonetaryUnit1 =
                                                    newDoubleValue;
                                                break;
                                            case GS1ApplicationIdentifier.AmountPayableVariableMeasureSingleMonetaryUnit2:
                                                dataToFill.AmountPayableVariableMeasureSingleMonetaryUnit2 =
                                                    newDoubleValue;
                                                break;
                                            case GS1ApplicationIdentifier.AmountPayableVariableMeasureSingleMonetaryUnit3:
                                                dataToFill.AmountPayableVariableMeasureSingleMonetaryUnit3 =
                                                    newDoubleValue;
                                                break;
                                            case GS1ApplicationIdentifier.AmountPayableVariableMeasureSingleMonetaryUnit4:
                                                dataToFill.AmountPayableVariableMeasureSingleMonetaryUnit4 =
                                                    newDoubleValue;
                                                break;
                                            case GS1ApplicationIdentifier.AmountPayableVariableMeasureSingleMonetaryUnit5:
                                                dataToFill.AmountPayableVariableMeasureSingleMonetaryUnit5 =
                                                    newDoubleValue;
                                                break;
                                        }
                                    }
                                    catch (FensanixException ex)
                                    {
                                        errorList.Add(ex.Error);
                                    }
                                }
                            }
                            break;
                        // Currency amounts use the string reader instead of the decimal reader,
                        // because the value starts with a 3-character code that IsNumeric would
                        // reject if it held letters. Only the part after the code is converted, in
                        // the inner switch.
                        case GS1ApplicationIdentifier.AmountPayableVariableMeasureISOCurrency0:
                        case GS1ApplicationIdentifier.AmountPayableVariableMeasureISOCurrency1:
                        case GS1ApplicationIdentifier.AmountPayableVariableMeasureISOCurrency2:
                        case GS1ApplicationIdentifier.AmountPayableVariableMeasureISOCurrency3:
                        case GS1ApplicationIdentifier.AmountPayableVariableMeasureISOCurrency4:
                        case GS1ApplicationIdentifier.AmountPayableVariableMeasureISOCurrency5:
                            {
                                // This is 18 rather than 15 because the first 3 characters are the
                                // currency code, leaving up to 15 digits for the amount.
                                const int maxLength = 18;
                                // Example: a 4-character code at index 0 with the value "EUR1250"
                                // and a 1-character separator gives valueLength 8 from the reader
                                // and an advance of 12.
                                startIndex = 4;
                                // The value is reset because the amount is converted further down,
                                // after the currency code has been split off.
                                newDoubleValue = -1;
                                // The 18-character limit is checked on the whole value, code
                                // included, before the code is split off. A value of 19 characters
                                // is rejected here, and the rest of the case does not run.
                                FensanixError error = GetVariableStringValueFromGS1BarCode(
                                    (GS1ApplicationIdentifier) lastAI, restElementString, index + startIndex, maxLength,
                                    out valueLength, out newStringValue);
                                if (error != null)
                                {
                                    errorList.Add(error);
                                    noError = false;
                                }
                                else if (noError)
                                {
                                    // This assumes the extracted value has at least 3 characters.
                                    // A shorter value makes Substring throw
                                    // ArgumentOutOfRangeException, which the FensanixException
                                    // handler below does not catch.
                                    string amountIsoCode = newStringValue.Substring(0, 3);
                                    // The rest after the 3-character code is converted with the
                                    // decimal count from the AI's last digit. For example, AI
                                    // suffix 2 with "EUR1250" gives code "EUR" and amount 12.5.
                                    string stringValue = newStringValue.Remove(0, 3);
                                    try
                                    {
                                        switch ((GS1ApplicationIdentifier) lastAI)
                                        {
                                            case GS1ApplicationIdentifier.AmountPayableVariableMeasureISOCurrency0:
                                                // ConvertStringToDouble returns an error only when
                                                // the amount has fewer digits than the decimal
                                                // count. The object is still assigned (with -1)
                                                // before that error is checked below.
                                                error = ConvertStringToDouble((GS1ApplicationIdentifier) lastAI,
                                                    stringValue, 0, out newDoubleValue);
                                                // The inner switch only chooses which of the six
                                                // properties receives the IsoCurrencyAmount. The
                                                // decimal count passed to ConvertStringToDouble is
                                                // written into each case by hand and must match the
                                                // member's trailing digit, which is the count
                                                // ConvertDecimalToString uses when writing.
                                                dataToFill.AmountPayableVariableMeasureISOCurrency0 =
                                                    new IsoCurrencyAmount(amountIsoCode, newDoubleValue);
                                                break;
                                            case GS1ApplicationIdentifier.AmountPayableVariableMeasureISOCurrency1:
                                                error = ConvertStringToDouble((GS1ApplicationIdentifier) lastAI,
                                                    stringValue, 1, out newDoubleValue);
                                                dataToFill.AmountPayableVariableMeasureISOCurrency1 =
                                                    new IsoCurrencyAmount(amountIsoCode, newDoubleValue);
                                                break;
                                            case GS1ApplicationIdentifier.AmountPayableVariableMeasureISOCurrency2:
                                                error = ConvertStringToDouble((GS1ApplicationIdentifier) lastAI,
                                                    stringValue, 2, out newDoubleValue);
                                                dataToFill.AmountPayableVariableMeasureISOCurrency2 =
                                                    new IsoCurrencyAmount(amountIsoCode, newDoubleValue);
                                                break;
                                            case GS1ApplicationIdentifier.AmountPayableVariableMeasureISOCurrency3:
                                                error = ConvertStringToDouble((GS1ApplicationIdentifier) lastAI,
                                                    stringValue, 3, out newDoubleValue);
                                                dataToFill.AmountPayableVariableMeasureISOCurrency3 =
                                                    new IsoCurrencyAmount(amountIsoCode, newDoubleValue);
                                                break;
                                            case GS1ApplicationIdentifier.AmountPayableVariableMeasureISOCurrency4:
                                                error = ConvertStringToDouble((GS1ApplicationIdentifier) lastAI,
                                                    stringValue, 4, out newDoubleValue);
                                                dataToFill.AmountPayableVariableMeasureISOCurrency4 =
                                                    new IsoCurrencyAmount(amountIsoCode, newDoubleValue);
                                                break;
                                            case GS1ApplicationIdentifier.AmountPayableVariableMeasureISOCurrency5:
                                                error = ConvertStringToDouble((GS1ApplicationIdentifier) lastAI,
                                                    stringValue, 5, out newDoubleValue);
                                                dataToFill.AmountPayableVariableMeasureISOCurrency5 =
                                                    new IsoCurrencyAmount(amountIsoCode, newDoubleValue);
                                                break;
                                        }

                                        // A conversion error found here stops the loop in the same
                                        // way as an extraction error.
                                        if (error != null)
                                        {
                                            errorList.Add(error);
                                            noError = false;
                                        }
                                    }
                                    catch (FensanixException ex)
                                    {
                                        errorList.Add(ex.Error);
                                    }
                                }
                            }
                            break;
                        // Approval numbers reuse the separator-ended string reader. The whole
                        // value, country code plus number, must fit in 33 characters. Nothing is
                        // converted, so the number keeps any leading zeros and letters.
                        case GS1ApplicationIdentifier.ApprovalNumberOfSlaughterhouseISOCountry:
                        case GS1ApplicationIdentifier.ApprovalNumberOfProcessor1ISOCountry:
                        case GS1ApplicationIdentifier.ApprovalNumberOfProcessor2ISOCountry:
                        case GS1ApplicationIdentifier.ApprovalNumberOfProcessor3ISOCountry:
                        case GS1ApplicationIdentifier.ApprovalNumberOfProcessor4ISOCountry:
                        case GS1ApplicationIdentifier.ApprovalNumberOfProcessor5ISOCountry:
                        case GS1ApplicationIdentifier.ApprovalNumberOfProcessor6ISOCountry:
                        case GS1ApplicationIdentifier.ApprovalNumberOfProcessor7ISOCountry:
                        case GS1ApplicationIdentifier.ApprovalNumberOfSlaughterhouse2ISOCountry:
                        case GS1ApplicationIdentifier.ApprovalNumberOfSlaughterhouse3ISOCountry:
                            {
                                // This allows 3 country characters plus up to 30 characters of
                                // approval number.
                                const int maxLength = 33;
                                startIndex = 4;

                                FensanixError error = GetVariableStringValueFromGS1BarCode(
                                    (GS1ApplicationIdentifier) lastAI, restElementString, index + startIndex, maxLength,
                                    out valueLength, out newStringValue);
                                if (error != null)
                                {
                                    errorList.Add(error);
                                    noError = false;
                                }
                                else if (noError)
                                {
                                    // The first 3 characters are the ISO country code and the rest
                                    // is the approval number. As above, a value shorter than 3
                                    // characters makes Substring throw
                                    // ArgumentOutOfRangeException.
                                    string amountIsoCode = newStringValue.Substring(0, 3);
                                    // When the value is exactly 3 characters, the number part is
                                    // empty, and IsoCountryApprovalNumber receives an empty string
                                    // for it. Example: a value of "ABC1234" gives the code "ABC"
                                    // and the number "1234".
                                    string stringValue = newStringValue.Remove(0, 3);
                                    try
                                    {
                                        switch ((GS1ApplicationIdentifier) lastAI)
                                        {
                                            case GS1ApplicationIdentifier.ApprovalNumberOfProcessor1ISOCountry:
                                                dataToFill.ApprovalNumberOfProcessor1ISOCountry =
                                                    new IsoCountryApprovalNumber(amountIsoCode, stringValue);
                                                break;
                                            case GS1ApplicationIdentifier.ApprovalNumberOfProcessor2ISOCountry:
                                                dataToFill.ApprovalNumberOfProcessor2ISOCountry =
                                                    new IsoCountryApprovalNumber(amountIsoCode, stringValue);
                                                break;
                                            case GS1ApplicationIdentifier.ApprovalNumberOfProcessor3ISOCountry:
                                                dataToFill.ApprovalNumberOfProcessor3ISOCountry =
                                                    new IsoCountryApprovalNumber(amountIsoCode, stringValue);
                                                break;
                                            case GS1ApplicationIdentifier.ApprovalNumberOfProcessor4ISOCountry:
                                                dataToFill.ApprovalNumberOfProcessor4ISOCountry =
                                                    new IsoCountryApprovalNumber(amountIsoCode, stringValue);
                                                break;
                                            case GS1ApplicationIdentifier.ApprovalNumberOfProcessor5ISOCountry:
                                                dataToFill.ApprovalNumberOfProcessor5ISOCountry =
                                                    new IsoCountryApprovalNumber(amountIsoCode, stringValue);
                                                break;
                                            case GS1ApplicationIdentifier.ApprovalNumberOfProcessor6ISOCountry:
                                                dataToFill.ApprovalNumberOfProcessor6ISOCountry =
                                                    new IsoCountryApprovalNumber(amountIsoCode, stringValue);
                                                break;
                                            case GS1ApplicationIdentifier.ApprovalNumberOfProcessor7ISOCountry:
                                                dataToFill.ApprovalNumberOfProcessor7ISOCountry =
                                                    new IsoCountryApprovalNumber(amountIsoCode, stringValue);
                                                break;
                                            case GS1ApplicationIdentifier.ApprovalNumberOfSlaughterhouseISOCountry:
                                                dataToFill.ApprovalNumberOfSlaughterhouseISOCountry =
                                                    new IsoCountryApprovalNumber(amountIsoCode, stringValue);
                                                break;
                                            case GS1ApplicationIdentifier.ApprovalNumberOfSlaughterhouse2ISOCountry:
                                                dataToFill.ApprovalNumberOfSlaughterhouse2ISOCountry =
                                                    new IsoCountryApprovalNumber(amountIsoCode, stringValue);
                                                break;
                                            case GS1ApplicationIdentifier.ApprovalNumberOfSlaughterhouse3ISOCountry:
                                                dataToFill.ApprovalNumberOfSlaughterhouse3ISOCountry =
                                                    new IsoCountryApprovalNumber(amountIsoCode, stringValue);
                                                break;
                                        }
                                    }
                                    catch (FensanixException ex)
                                    {
                                        errorList.Add(ex.Error);
                                    }
                                }
                            }
                            break;
                        // All five date AIs share the fixed 6-character layout. The length
                        // argument of 6 passed to the reader selects the yyMMdd branch, and with
                        // it the rule for a day of "00".
                        case GS1ApplicationIdentifier.ProductionDate:
                        case GS1ApplicationIdentifier.DueDate:
                        case GS1ApplicationIdentifier.PackDate:
                        case GS1ApplicationIdentifier.BestBeforeDate:
                        case GS1ApplicationIdentifier.ExpirationDate:
                            {
                                // A six-digit yyMMdd date after a 2-character AI. A day of "00" is
                                // read as the last day of that month (see
                                // GetDateValueFromGS1BarCode).
                                valueLength = 6;

                                // Example: a date code found at index 3 of the remainder puts the
                                // value at 5 and gives an advance of 3 + 2 + 6 = 11. The 3
                                // characters before the code are skipped without an error.
                                startIndex = 2;

                                FensanixError error = GetDateValueFromGS1BarCode((GS1ApplicationIdentifier) lastAI,
                                    restElementString, index + startIndex, valueLength, out newDateTimeValue);
                                if (error != null)
                                {
                                    errorList.Add(error);
                                    noError = false;
                                }
                                else if (noError)
                                {

                                    try
                                    {
                                        switch ((GS1ApplicationIdentifier) lastAI)
                                        {
                                            case GS1ApplicationIdentifier.ProductionDate:
                                                dataToFill.ProductionDate = newDateTimeValue;
                                                break;
                                            case GS1ApplicationIdentifier.ExpirationDate:
                                                dataToFill.ExpirationDate = newDateTimeValue;
                                                break;
                                            case GS1ApplicationIdentifier.BestBeforeDate:
                                                dataToFill.BestBeforeDate = newDateTimeValue;
                                                break;
                                            case GS1ApplicationIdentifier.PackDate:
                                                dataToFill.PackDate = newDateTimeValue;
                                                break;
                                            case GS1ApplicationIdentifier.DueDate:
                                                dataToFill.DueDate = newDateTimeValue;
                                                break;
                                        }
                                    }
                                    catch (FensanixException ex)
                                    {
                                        errorList.Add(ex.Error);
                                    }
                                }
                            }
                            break;
                        case GS1ApplicationIdentifier.ExpirationDateTime:
                            {
                                // Ten digits, yyMMddHHmm, after a 4-character AI. The length of 10
                                // selects the date-and-time format in GetDateValueFromGS1BarCode.
                                valueLength = 10;

                                startIndex = 4;

                                // If the ten characters hold an impossible date or time,
                                // ParseExact throws inside the reader, which returns
                                // InvalidApplicationIdentifierValue instead. The loop then ends
                                // like it does for any extraction error. Example: a code at index
                                // 0 gives an advance of 0 + 4 + 10 = 14.
                                FensanixError error = GetDateValueFromGS1BarCode((GS1ApplicationIdentifier) lastAI,
                                    restElementString, index + startIndex, valueLength, out newDateTimeValue);
                                if (error != null)
                                {
                                    errorList.Add(error);
                                    noError = false;
                                }
                                else if (noError)
                                {
                                    try
                                    {
                                        dataToFill.ExpirationDateTime = newDateTimeValue;
                                    }
                                    catch (FensanixException ex)
                                    {
                                        errorList.Add(ex.Error);
                                    }
                                }
                            }
                            break;
                        case GS1ApplicationIdentifier.ProductionDateTime:
                            {
                                // Up to 12 digits. GetVariableDateValueFromGS1BarCode accepts only
                                // lengths 6, 8, 10 or 12, so a variable value of any other length
                                // is an error.
                                const int maxLength = 12;
                                startIndex = 4;

                                // Unlike the fixed date cases, this value must be ended by a
                                // separator or by the end of the input, because its length decides
                                // its precision. Example: 6 digits followed by a separator give a
                                // date only and valueLength 7.
                                FensanixError error = GetVariableDateValueFromGS1BarCode(
                                    (GS1ApplicationIdentifier) lastAI, restElementString, index + startIndex, maxLength,
                                    out valueLength, out newDateTimeValue);
                                if (error != null)
                                {
                                    errorList.Add(error);
                                    noError = false;
                                }
                                else if (noError)
                                {
                                    try
                                    {
                                        // Stored through SetItem with the AI, not through a named
                                        // property. This is the same path that SetValue uses when
                                        // it stores a value by AI code.
                                        dataToFill.SetItem(GS1ApplicationIdentifier.ProductionDateTime, newDateTimeValue);
                                    }
                                    catch (FensanixException ex)
                                    {
                                        errorList.Add(ex.Error);
                                    }
                                }
                            }
                            break;
                        case GS1ApplicationIdentifier.LotNumber:
                            {
                                // Variable length up to 20 characters, ended by FNC1/GS or by the
                                // end of the input.
                                const int maxLength = 20;

                                startIndex = 2;

                                // Any characters up to the separator are accepted as the lot
                                // number. The reader checks only the 20-character limit, that the
                                // value does not start with ')', and that the start lies inside
                                // the remainder. Example: "ABC" at the end of the input gives
                                // valueLength 3 and leaves an empty remainder.
                                FensanixError error = GetVariableStringValueFromGS1BarCode((GS1ApplicationIdentifier) lastAI,
                                    restElementString, index + startIndex, maxLength, out valueLength, out newStringValue);
                                if (error != null)
                                {
                                    errorList.Add(error);
                                    noError = false;
                                }
                                else if (noError)
                                {
                                    try
                                    {
                                        dataToFill.LotNumber = newStringValue;
                                    }
                                    catch (FensanixException ex)
                                    {
                                        errorList.Add(ex.Error);
                                    }
                                }
                            }
                            break;
                        // The serial number uses the same separator-ended layout and 20-character
                        // limit as the lot number. The text is stored as read, so leading zeros
                        // and letters are kept.
                        case GS1ApplicationIdentifier.SerialNumber:
                            {
                                const int maxLength = 20;

                                startIndex = 2;

                                FensanixError error = GetVariableStringValueFromGS1BarCode((GS1ApplicationIdentifier) lastAI,
                                    restElementString, index + startIndex, maxLength, out valueLength, out newStringValue);
                                if (error != null)
                                {
                                    errorList.Add(error);
                                    noError = false;
                                }
                                else if (noError)
                                {
                                    try
                                    {
                                        dataToFill.SerialNumber = newStringValue;
                                    }
                                    catch (FensanixException ex)
                                    {
                                        errorList.Add(ex.Error);
                                    }
                                }
                            }
                            break;
                        // A separator-ended value of up to 29 characters after a 2-character code,
                        // stored as text without any conversion or content check.
                        case GS1ApplicationIdentifier.HIBCCNumber:
                            {
                                const int maxLength = 29;

                                startIndex = 2;

                                FensanixError error = GetVariableStringValueFromGS1BarCode((GS1ApplicationIdentifier) lastAI,
                                    restElementString, index + startIndex, maxLength, out valueLength, out newStringValue);
                                if (error != null)
                                {
                                    errorList.Add(error);
                                    noError = false;
                                }
                                else if (noError)
                                {
                                    try
                                    {
                                        dataToFill.HIBCCNumber = newStringValue;
                                    }
                                    catch (FensanixException ex)
                                    {
                                        errorList.Add(ex.Error);
                                    }
                                }
                            }
                            break;
                        case GS1ApplicationIdentifier.CustomerPurchaseOrderNumber:
                            {
                                // The AI code is 3 characters here, so startIndex is 3 even though
                                // the value rules are the same as for the 2-character variable
                                // AIs.
                                const int maxLength = 30;

                                startIndex = 3;

                                FensanixError error = GetVariableStringValueFromGS1BarCode((GS1ApplicationIdentifier) lastAI,
                                    restElementString, index + startIndex, maxLength, out valueLength, out newStringValue);
                                if (error != null)
                                {
                                    errorList.Add(error);
                                    noError = false;
                                }
                                else if (noError)
                                {
                                    try
                                    {
                                        dataToFill.CustomerPurchaseOrderNumber = newStringValue;
                                    }
                                    catch (FensanixException ex)
                                    {
                                        errorList.Add(ex.Error);
                                    }
                                }
                            }
                            break;
                        // Three AIs with the same 3-character code length and the same
                        // 30-character limit. The inner switch only routes the text to the
                        // matching property. Example: a code at index 0 with a 10-character value
                        // and a 1-character separator gives an advance of 0 + 3 + 11 = 14.
                        case GS1ApplicationIdentifier.AdditionalProductID:
                        case GS1ApplicationIdentifier.SecondSerialNumber:
                        case GS1ApplicationIdentifier.ReferenceToSourceEntity:
                            {
                                const int maxLength = 30;

                                startIndex = 3;

                                FensanixError error = GetVariableStringValueFromGS1BarCode((GS1ApplicationIdentifier) lastAI,
                                    restElementString, index + startIndex, maxLength, out valueLength, out newStringValue);
                                if (error != null)
                                {
                                    errorList.Add(error);
                                    noError = false;
                                }
                                else if (noError)
                                {
                                    try
                                    {
                                        switch ((GS1ApplicationIdentifier) lastAI)
                                        {
                                            case GS1ApplicationIdentifier.AdditionalProductID:
                                                dataToFill.AdditionalProductID = newStringValue;
                                                break;
                                            case GS1ApplicationIdentifier.SecondSerialNumber:
                                                dataToFill.SecondSerialNumber = newStringValue;
                                                break;
                                            case GS1ApplicationIdentifier.ReferenceToSourceEntity:
                                                dataToFill.ReferenceToSourceEntity = newStringValue;
                                                break;
                                        }
                                    }
                                    catch (FensanixException ex)
                                    {
                                        errorList.Add(ex.Error);
                                    }
                                }
                            }
                            break;
                        case GS1ApplicationIdentifier.QuantityEach:
                        case GS1ApplicationIdentifier.Count:
                            {
                                // Up to 8 digits, parsed as Int32. Eight digits always fit, so
                                // Convert.ToInt32 cannot overflow once IsNumeric has passed.
                                const int maxLength = 8;

                                startIndex = 2;

                                // An empty value fails IsNumeric, so a separator directly after
                                // the AI code stops the loop with an error. Example: "25" followed
                                // by a 1-character separator gives 25 with valueLength 3.
                                FensanixError error = GetVariableIntValueFromGS1BarCode((GS1ApplicationIdentifier) lastAI,
                                    restElementString, index + startIndex, maxLength, out valueLength, out newIntValue);
                                if (error != null)
                                {
                                    errorList.Add(error);
                                    noError = false;
                                }
                                else if (noError)
                                {
                                    try
                                    {
                                        switch ((GS1ApplicationIdentifier) lastAI)
                                        {
                                            case GS1ApplicationIdentifier.QuantityEach:
                                                dataToFill.QuantityEach = newIntValue;
                                                break;
                                            case GS1ApplicationIdentifier.Count:
                                                dataToFill.Count = newIntValue;
                                                break;
                                        }

                                        dataToFill.Count = newIntValue;
                                    }
                                    catch (FensanixException ex)
                                    {
                                        errorList.Add(ex.Error);
                                    }
                                }
                            }
                            break;
                        case GS1ApplicationIdentifier.LotNumber0:
                        case GS1ApplicationIdentifier.LotNumber1:
                        case GS1ApplicationIdentifier.LotNumber2:
                        case GS1ApplicationIdentifier.LotNumber3:
                        case GS1ApplicationIdentifier.LotNumber4:
                        case GS1ApplicationIdentifier.LotNumber5:
                        case GS1ApplicationIdentifier.LotNumber6:
                        case GS1ApplicationIdentifier.LotNumber7:
                        case GS1ApplicationIdentifier.LotNumber8:
                        case GS1ApplicationIdentifier.LotNumber9:
                            {
                                // Up to 19 characters after a 3-character AI.
                                const int maxLength = 19;

                                startIndex = 3;

                                // Ten lot number members share this layout, and only the inner
                                // switch tells them apart. A value of 20 characters exceeds the
                                // limit of 19, returns an error and stops parsing.
                                FensanixError error = GetVariableStringValueFromGS1BarCode((GS1ApplicationIdentifier) lastAI,
                                    restElementString, index + startIndex, maxLength, out valueLength,
                                    out newStringValue);
                                if (error != null)
                                {
                                    errorList.Add(error);
                                    noError = false;
                                }
                                else if (noError)
                                {
                                    try
                                    {
                                        switch ((GS1ApplicationIdentifier) lastAI)
                                        {
                                            case GS1ApplicationIdentifier.LotNumber0:
                                                dataToFill.LotNumber0 = newStringValue;
                                                break;
                                            case GS1ApplicationIdentifier.LotNumber1:
                                                dataToFill.LotNumber1 = newStringValue;
                                                break;
                                            case GS1ApplicationIdentifier.LotNumber2:
                                                dataToFill.LotNumber2 = newStringValue;
                                                break;
                                            case GS1ApplicationIdentifier.LotNumber3:
                                                dataToFill.LotNumber3 = newStringValue;
                                                break;
                                            case GS1ApplicationIdentifier.LotNumber4:
                                                dataToFill.LotNumber4 = newStringValue;
                                                break;
                                            case GS1ApplicationIdentifier.LotNumber5:
                                                dataToFill.LotNumber5 = newStringValue;
                                                break;
                                            case GS1ApplicationIdentifier.LotNumber6:
                                                dataToFill.LotNumber6 = newStringValue;
                                                break;
                                            case GS1ApplicationIdentifier.LotNumber7:
                                                dataToFill.LotNumber7 = newStringValue;
                                                break;
                                            case GS1ApplicationIdentifier.LotNumber8:
                                                dataToFill.LotNumber8 = newStringValue;
                                                break;
                                            case GS1ApplicationIdentifier.LotNumber9:
                                                dataToFill.LotNumber9 = newStringValue;
                                                break;
                                        }
                                    }
                                    catch (FensanixException ex)
                                    {
                                        errorList.Add(ex.Error);
                                    }
                                }
                            }
                            break;
                        case GS1ApplicationIdentifier.ShipToGLN:
                        case GS1ApplicationIdentifier.BillToGLN:
                        case GS1ApplicationIdentifier.PurchaseFromGLN:
                        case GS1ApplicationIdentifier.ShipForGLN:
                        case GS1ApplicationIdentifier.PhysicalLocationGLN:
                            {
                                // A fixed 13-character location number after a 3-character AI. It
                                // is stored as text, so no check digit is verified here.
                                valueLength = 13;

                                startIndex = 3;

                                // Fixed reads do not stop at separators. If a separator lies
                                // inside the 13 characters, it becomes part of the value, while
                                // the length check done beforehand counts the remainder without
                                // separators. Example: a code at index 0 gives an advance of 0 + 3
                                // + 13 = 16.
                                FensanixError error = GetStringValueFromGS1BarCode((GS1ApplicationIdentifier) lastAI,
                                    restElementString, index + startIndex, valueLength, out newStringValue);
                                if (error != null)
                                {
                                    errorList.Add(error);
                                    noError = false;
                                }
                                else if (noError)
                                {
                                    try
                                    {
                                        switch ((GS1ApplicationIdentifier) lastAI)
                                        {
                                            case GS1ApplicationIdentifier.ShipToGLN:
                                                dataToFill.ShipToGLN = newStringValue;
                                                break;
                                            case GS1ApplicationIdentifier.BillToGLN:
                                                dataToFill.BillToGLN = newStringValue;
                                                break;
                                            case GS1ApplicationIdentifier.PurchaseFromGLN:
                                                dataToFill.PurchaseFromGLN = newStringValue;
                                                break;
                                            case GS1ApplicationIdentifier.ShipForGLN:
                                                dataToFill.ShipForGLN = newStringValue;
                                                break;
                                            case GS1ApplicationIdentifier.PhysicalLocationGLN:
                                                dataToFill.PhysicalLocationGLN = newStringValue;
                                                break;
                                        }
                                    }
                                    catch (FensanixException ex)
                                    {
                                        errorList.Add(ex.Error);
                                    }
                                }
                            }
                            break;
                        case GS1ApplicationIdentifier.CountryOfOrigin:
                        case GS1ApplicationIdentifier.CountryOfProcessing:
                        case GS1ApplicationIdentifier.CountryOfDisassembly:
                        case GS1ApplicationIdentifier.CountryOfFullProcessChain:
                            {
                                // Exactly 3 characters, stored as text without any numeric check.
                                valueLength = 3;

                                startIndex = 3;

                                // Example: a code at index 0 followed by three characters gives an
                                // advance of 0 + 3 + 3 = 6. Letters and digits are both accepted,
                                // because only the length is checked.
                                FensanixError error = GetStringValueFromGS1BarCode((GS1ApplicationIdentifier) lastAI,
                                    restElementString, index + startIndex, valueLength, out newStringValue);
                                if (error != null)
                                {
                                    errorList.Add(error);
                                    noError = false;
                                }
                                else if (noError)
                                {
                                    try
                                    {
                                        switch ((GS1ApplicationIdentifier) lastAI)
                                        {
                                            case GS1ApplicationIdentifier.CountryOfOrigin:
                                                dataToFill.CountryOfOrigin = newStringValue;
                                                break;
                                            case GS1ApplicationIdentifier.CountryOfDisassembly:
                                                dataToFill.CountryOfDisassembly = newStringValue;
                                                break;
                                            case GS1ApplicationIdentifier.CountryOfFullProcessChain:
                                                dataToFill.CountryOfFullProcessChain = newStringValue;
                                                break;
                                            case GS1ApplicationIdentifier.CountryOfProcessing:
                                                dataToFill.CountryOfProcessing = newStringValue;
                                                break;
                                        }
                                    }
                                    catch (FensanixException ex)
                                    {
                                        errorList.Add(ex.Error);
                                    }
                                }
                            }
                            break;
                        case GS1ApplicationIdentifier.CountriesOfInitialProcessing:
                            {
                                // valueLength is passed in as the maximum length (15) and is then
                                // overwritten through the out parameter with the consumed length,
                                // including the separator. This makes the advance below correct.
                                valueLength = 15;
                                startIndex = 3;

                                FensanixError error = GetVariableStringValueFromGS1BarCode((GS1ApplicationIdentifier) lastAI,
                                    restElementString, index + startIndex, valueLength, out valueLength,
                                    out newStringValue);
                                if (error != null)
                                {
                                    errorList.Add(error);
                                    noError = false;
                                }
                                else if (noError)
                                {
                                    try
                                    {
                                        dataToFill.CountriesOfInitialProcessing = newStringValue;
                                    }
                                    catch (FensanixException ex)
                                    {
                                        errorList.Add(ex.Error);
                                    }
                                }
                            }
                            break;
                        case GS1ApplicationIdentifier.NatoStockNumber:
                            {
                                // A fixed 13 characters after a 4-character AI.
                                valueLength = 13;

                                startIndex = 4;

                                // The value is stored as text without a numeric check in this
                                // method. Example: a 4-character code at index 0 gives an advance
                                // of 0 + 4 + 13 = 17.
                                FensanixError error = GetStringValueFromGS1BarCode((GS1ApplicationIdentifier) lastAI,
                                    restElementString, index + startIndex, valueLength, out newStringValue);
                                if (error != null)
                                {
                                    errorList.Add(error);
                                    noError = false;
                                }
                                else if (noError)
                                {
                                    try
                                    {
                                        dataToFill.NatoStockNumber = newStringValue;
                                    }
                                    catch (FensanixException ex)
                                    {
                                        errorList.Add(ex.Error);
                                    }
                                }
                            }
                            break;
                        case GS1ApplicationIdentifier.ActivePotency:
                            {
                                // Up to 4 characters, kept as a string without numeric conversion.
                                const int maxLength = 4;
                                startIndex = 4;

                                // Any 1 to 4 characters up to the separator are accepted. An empty
                                // value passes here, because the string reader does not reject an
                                // empty value and no numeric test follows.
                                FensanixError error = GetVariableStringValueFromGS1BarCode((GS1ApplicationIdentifier) lastAI,
                                    restElementString, index + startIndex, maxLength, out valueLength, out newStringValue);
                                if (error != null)
                                {
                                    errorList.Add(error);
                                    noError = false;
                                }
                                else if (noError)
                                {
                                    try
                                    {
                                        dataToFill.ActivePotency = newStringValue;
                                    }
                                    catch (FensanixException ex)
                                    {
                                        errorList.Add(ex.Error);
                                    }
                                }
                            }
                            break;
                        case GS1ApplicationIdentifier.PricePerUom:
                            {
                                startIndex = 4;
                                // A fixed 6 characters stored as text. Unlike the weight AIs, no
                                // implied decimals are applied.
                                valueLength = 6;

                                // The fixed reader applies no numeric test, so any 6 characters
                                // are accepted and passed to the PricePerUom setter. Example: a
                                // code at index 0 gives an advance of 0 + 4 + 6 = 10.
                                FensanixError error = GetStringValueFromGS1BarCode((GS1ApplicationIdentifier) lastAI,
                                    restElementString, index + startIndex, valueLength, out newStringValue);
                                if (error != null)
                                {
                                    errorList.Add(error);
                                    noError = false;
                                }
                                else if (noError)
                                {
                                    try
                                    {
                                        dataToFill.PricePerUom = newStringValue;
                                    }
                                    catch (FensanixException ex)
                                    {
                                        errorList.Add(ex.Error);
                                    }
                                }
                            }
                            break;
                        case GS1ApplicationIdentifier.MeatCut:
                            {
                                const int maxLength = 15;
                                startIndex = 3;

                                // MeatCut has a 3-character code and a value of up to 15
                                // characters, ended by a separator or by the end of the input, and
                                // stored as text.
                                FensanixError error = GetVariableStringValueFromGS1BarCode((GS1ApplicationIdentifier) lastAI,
                                    restElementString, index + startIndex, maxLength, out valueLength, out newStringValue);
                                if (error != null)
                                {
                                    errorList.Add(error);
                                    noError = false;
                                }
                                else if (noError)
                                {
                                    try
                                    {
                                        dataToFill.MeatCut = newStringValue;
                                    }
                                    catch (FensanixException ex)
                                    {
                                        errorList.Add(ex.Error);
                                    }
                                }
                            }
                            break;
                        case GS1ApplicationIdentifier.MutuallyAgreedItem:
                        case GS1ApplicationIdentifier.CompanyInternalInformation1:
                        case GS1ApplicationIdentifier.CompanyInternalInformation2:
                        case GS1ApplicationIdentifier.CompanyInternalInformation3:
                        case GS1ApplicationIdentifier.CompanyInternalInformation4:
                        case GS1ApplicationIdentifier.CompanyInternalInformation5:
                        case GS1ApplicationIdentifier.CompanyInternalInformation6:
                        case GS1ApplicationIdentifier.CompanyInternalInformation7:
                        case GS1ApplicationIdentifier.CompanyInternalInformation8:
                        case GS1ApplicationIdentifier.CompanyInternalInformation9:
                            {
                                const int maxLength = 30;
                                // startIndex is 2 here, which assumes these AI codes are 2
                                // characters long. The value runs to the next separator, with at
                                // most 30 characters.
                                startIndex = 2;

                                // All ten members share one inner switch. Adding an AI to the case
                                // labels above without adding a branch in that switch would read
                                // and consume its value without storing it.
                                FensanixError error = GetVariableStringValueFromGS1BarCode((GS1ApplicationIdentifier) lastAI,
                                    restElementString, index + startIndex, maxLength, out valueLength, out newStringValue);
                                if (error != null)
                                {
                                    errorList.Add(error);
                                    noError = false;
                                }
                                else if (noError)
                                {
                                    try
                                    {
                                        switch ((GS1ApplicationIdentifier) lastAI)
                                        {
                                            case GS1ApplicationIdentifier.CompanyInternalInformation1:
                                                dataToFill.CompanyInternalInformation1 = newStringValue;
                                                break;
                                            case GS1ApplicationIdentifier.CompanyInternalInformation2:
                                                dataToFill.CompanyInternalInformation2 = newStringValue;
                                                break;
                                            case GS1ApplicationIdentifier.CompanyInternalInformation3:
                                                dataToFill.CompanyInternalInformation3 = newStringValue;
                                                break;
                                            case GS1ApplicationIdentifier.CompanyInternalInformation4:
                                                dataToFill.CompanyInternalInformation4 = newStringValue;
                                                break;
                                            case GS1ApplicationIdentifier.CompanyInternalInformation5:
                                                dataToFill.CompanyInternalInformation5 = newStringValue;
                                                break;
                                            case GS1ApplicationIdentifier.CompanyInternalInformation6:
                                                dataToFill.CompanyInternalInformation6 = newStringValue;
                                                break;
                                            case GS1ApplicationIdentifier.CompanyInternalInformation7:
                                                dataToFill.CompanyInternalInformation7 = newStringValue;
                                                break;
                                            case GS1ApplicationIdentifier.CompanyInternalInformation8:
                                                dataToFill.CompanyInternalInformation8 = newStringValue;
                                                break;
                                            case GS1ApplicationIdentifier.CompanyInternalInformation9:
                                                dataToFill.CompanyInternalInformation9 = newStringValue;
                                                break;
                                            case GS1ApplicationIdentifier.MutuallyAgreedItem:
                                                dataToFill.MutuallyAgreedItem = newStringValue;
                                                break;
                                        }
                                    }
                                    catch (FensanixException ex)
                                    {
                                        errorList.Add(ex.Error);
                                    }
                                }
                            }
                            break;
                    }

                    // This is the advance for the next pass, relative to the current remainder.
                    // Example: an AI found at index 0 with a 2-character code and a fixed
                    // 14-character value gives 16.
                    actualLength = index + startIndex + valueLength;
                }
                else if (firstIteration)
                {
                    // Input in which no known AI occurs at all is rejected by exception rather
                    // than by a returned error.
                    throw new FensanixException(FensanixErrors.InvalidBarcode(s_log));
                }
            } while (lastAI != null && noError);

            // No error was recorded anywhere, whether in readers, conversions or setters. The
            // caller receives null as the sign of success, and dataToFill holds every field that
            // was found.
            if (errorList.Count == 0)
                return null;
            // A single error is returned as it is, not wrapped. Callers get the same error object
            // that the reader, conversion or setter produced, with its own message intact.
            if (errorList.Count == 1)
                return errorList[0];
            {
                // Reached only with two or more errors. They are wrapped in one InvalidBarcode
                // error, with the originals as inner errors in the order they were found. Example:
                // a setter that threw for one field, followed by a reader error that stopped the
                // loop later, gives a wrapper with two inner errors.
                FensanixError errors = FensanixErrors.InvalidBarcode(s_log);
                foreach (FensanixError error in errorList)
                {
                    errors.InnerErrors.Add(error);
                }

                return errors;
            }
        }

        /// <summary>
        /// These two AIs are the ones whose DateTime values are written with a time part in
        /// ConvertToString.
        /// </summary>
        private static bool IsDateTime(GS1ApplicationIdentifier ai)
        {
            // Only these two members are written with a time part. Every other DateTime value is
            // written as a date alone. A ProductionDateTime parsed with seconds is written back as
            // yyMMddHHmm, so the seconds are not written.
            return ai == GS1ApplicationIdentifier.ExpirationDateTime ||
                   ai == GS1ApplicationIdentifier.ProductionDateTime;
        }

        /// <summary>
        /// Returns the separator that must follow a variable-length value, so that the parser can
        /// find where the value ends. Fixed-length AIs return null, which StringBuilder.Append
        /// ignores.
        /// </summary>
        private static string AddFnc1(GS1ApplicationIdentifier ai, string printerGS)
        {
            // The separator is chosen by the AI alone and the value text is not examined. A
            // variable field is followed by printerGS even when its value already has its maximum
            // length.
            switch (ai)
            {
                case GS1ApplicationIdentifier.QuantityEach:
                case GS1ApplicationIdentifier.Count:
                case GS1ApplicationIdentifier.LotNumber:
                case GS1ApplicationIdentifier.SerialNumber:
                case GS1ApplicationIdentifier.HIBCCNumber:
                case GS1ApplicationIdentifier.CustomerPurchaseOrderNumber:
                case GS1ApplicationIdentifier.AdditionalProductID:
                case GS1ApplicationIdentifier.SecondSerialNumber:
                case GS1ApplicationIdentifier.ReferenceToSourceEntity:
                case GS1ApplicationIdentifier.MutuallyAgreedItem:
                case GS1ApplicationIdentifier.LotNumber0:
                case GS1ApplicationIdentifier.LotNumber1:
                case GS1ApplicationIdentifier.LotNumber2:
                case GS1ApplicationIdentifier.LotNumber3:
                case GS1ApplicationIdentifier.LotNumber4:
                case GS1ApplicationIdentifier.LotNumber5:
                case GS1ApplicationIdentifier.LotNumber6:
                case GS1ApplicationIdentifier.LotNumber7:
                case GS1ApplicationIdentifier.LotNumber8:
                case GS1ApplicationIdentifier.LotNumber9:
                case GS1ApplicationIdentifier.CompanyInternalInformation1:
                case GS1ApplicationIdentifier.CompanyInternalInformation2:
                case GS1ApplicationIdentifier.CompanyInternalInformation3:
                case GS1ApplicationIdentifier.CompanyInternalInformation4:
                case GS1ApplicationIdentifier.CompanyInternalInformation5:
                case GS1ApplicationIdentifier.CompanyInternalInformation6:
                case GS1ApplicationIdentifier.CompanyInternalInformation7:
                case GS1ApplicationIdentifier.CompanyInternalInformation8:
                case GS1ApplicationIdentifier.CompanyInternalInformation9:
                case GS1ApplicationIdentifier.CountriesOfInitialProcessing:
                case GS1ApplicationIdentifier.MeatCut:
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureSingleMonetaryUnit0:
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureSingleMonetaryUnit1:
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureSingleMonetaryUnit2:
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureSingleMonetaryUnit3:
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureSingleMonetaryUnit4:
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureSingleMonetaryUnit5:
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureISOCurrency0:
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureISOCurrency1:
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureISOCurrency2:
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureISOCurrency3:
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureISOCurrency4:
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureISOCurrency5:
                case GS1ApplicationIdentifier.ApprovalNumberOfSlaughterhouseISOCountry:
                case GS1ApplicationIdentifier.ApprovalNumberOfProcessor1ISOCountry:
                case GS1ApplicationIdentifier.ApprovalNumberOfProcessor2ISOCountry:
                case GS1ApplicationIdentifier.ApprovalNumberOfProcessor3ISOCountry:
                case GS1ApplicationIdentifier.ApprovalNumberOfProcessor4ISOCountry:
                case GS1ApplicationIdentifier.ApprovalNumberOfProcessor5ISOCountry:
                case GS1ApplicationIdentifier.ApprovalNumberOfProcessor6ISOCountry:
                case GS1ApplicationIdentifier.ApprovalNumberOfProcessor7ISOCountry:
                case GS1ApplicationIdentifier.ApprovalNumberOfSlaughterhouse2ISOCountry:
                case GS1ApplicationIdentifier.ApprovalNumberOfSlaughterhouse3ISOCountry:
                    return printerGS;

                // Fixed-length AIs are read back by count, so no terminator is written after them,
                // and the next AI code follows their value directly.
                default: return null;
            }
        }

        /// <summary>
        /// Returns an error for null, empty or all-whitespace input, or for any character that
        /// Char.IsNumber rejects. Char.IsNumber also accepts non-ASCII numeric characters.
        /// </summary>
        private static FensanixError IsNumeric(GS1ApplicationIdentifier ai, string aiValue)
        {
            // Whitespace-only input is reported as empty, not as a non-digit. Example: "  " gives
            // the empty message, while " 12" passes this test and then fails on the space in the
            // loop below.
            if (aiValue == null || aiValue.Trim().Length == 0)
            {
                return FensanixErrors.InvalidApplicationIdentifierValue(s_log, ai, "Value is empty: " + aiValue);
            }

            foreach (char v in aiValue)
            {
                // Stops at the first failing character. The message carries the whole value, not
                // only the character that failed.
                if (!Char.IsNumber(v))
                {
                    return FensanixErrors.InvalidApplicationIdentifierValue(s_log, ai,
                        "Contains a non-digit character: " + aiValue);
                }
            }

            return null;
        }

        /// <summary>
        /// Rejects a start position at or beyond the end of the string. This also guarantees that
        /// the index used below is in range.
        /// </summary>
        private static FensanixError CheckForBrackets(GS1ApplicationIdentifier ai, string elementString, int startPos)
        {
            // A start position equal to the length means the AI code was the last text of the
            // remainder, with no value after it. Example: a 2-character code found at index 8 of a
            // 10-character remainder gives startPos 10, and this error is returned.
            if (elementString.Length <= startPos)
            {
                return FensanixErrors.InvalidApplicationIdentifierValue(s_log, ai,
                    "String is shorter than the start position of the AI value: " + elementString);
            }

            // A ')' at the value position shows that bracketed, human-readable text has reached
            // the parser. Example: if a 2-character code is found at index 1 of text shaped like
            // "(nn)ABC", the value position is 3, which holds the closing bracket.
            if (elementString[startPos] != ')')
            {
                return null;
            }

            return FensanixErrors.BracketInBarcode(s_log, ai);
        }

        /// <summary>
        /// Turns a digit string with implied decimals into a double by inserting the invariant
        /// decimal separator. Example: "001250" with 2 decimals becomes "0012.50", which is 12.5.
        /// With 0 decimals, the string is converted as it is.
        /// </summary>
        private static FensanixError ConvertStringToDouble(GS1ApplicationIdentifier ai, string aiValue, int decimalPlace,
            out double newValue)
        {
            newValue = -1;
            // A decimal count of 0 or less takes the plain conversion. The string must then
            // already be a valid number, because no separator is inserted. Example: "001250" with
            // 0 decimals gives 1250.
            if (decimalPlace < 1)
            {
                newValue = Convert.ToDouble(aiValue, CultureInfo.InvariantCulture);
            }
            else
            {
                int valueLength = aiValue.Length;
                // A value shorter than the decimal count would need a negative insert position, so
                // it is reported as an error instead.
                if (valueLength < decimalPlace)
                {
                    return FensanixErrors.InvalidApplicationIdentifierValue(s_log, ai,
                        string.Format("String is shorter than the number of decimal places ({0}): {1}", decimalPlace,
                            aiValue));
                }

                // The separator is inserted valueLength - decimalPlace characters from the left.
                // Example: "050" with 2 decimals becomes "0.50", which is 0.5. "50" with 2
                // decimals becomes ".50", which also converts to 0.5, because equal lengths are
                // allowed.
                newValue = Convert.ToDouble(
                    aiValue.Insert(valueLength - decimalPlace,
                        CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator), CultureInfo.InvariantCulture);
            }

            return null;
        }

        /// <summary>
        /// Formats one stored value as the text that follows its AI. Decimals and doubles are
        /// written with the AI's implied decimals. Dates are written as yyMMdd, or as yyMMddHHmm
        /// for the date-time AIs. Currency amounts and approval numbers are prefixed with their
        /// 3-character ISO code. Anything else uses ToString().
        /// </summary>
        private static FensanixError ConvertToString(GS1ApplicationIdentifier ai, object aiValue, out string newAIValue)
        {
            // Both outputs start empty. A branch that fails can leave newAIValue null, and the
            // builders append that null anyway, which writes nothing after the AI code.
            newAIValue = null;
            FensanixError error = null;

            // The type tests run in this order, and the first match decides the format. Decimal
            // and double values use the AI's implied decimals, so a number stored under an AI
            // without a decimal mapping returns an error from ConvertDecimalToString and no value
            // text.
            if (aiValue is decimal)
            {
                error = ConvertDecimalToString(ai, (decimal) aiValue, out newAIValue);
            }
            else if (aiValue is double)
            {
                // A double goes through decimal, so that rounding and formatting are identical for
                // both numeric types. Convert.ToDecimal throws OverflowException for values
                // outside decimal range.
                error = ConvertDecimalToString(ai, Convert.ToDecimal(aiValue), out newAIValue);
            }
            else if (aiValue is DateTime)
            {
                if (IsDateTime(ai))
                {
                    // The two-digit-year culture from DateTimeHelper is used for writing as well
                    // as for the readers' yyMMdd and yyMMddHHmm parses, so the year written as yy
                    // here is read back under the same culture settings.
                    newAIValue = ((DateTime) aiValue).ToString("yyMMddHHmm",
                        DateTimeHelper.GetCultureInfoForTwoDigitYear(CultureInfo.InvariantCulture));
                }
                else
                {
                    newAIValue = ((DateTime) aiValue).ToString("yyMMdd",
                        DateTimeHelper.GetCultureInfoForTwoDigitYear(CultureInfo.InvariantCulture));
                }
            }
            else if (aiValue is IsoCurrencyAmount)
            {
                string isoCode = (aiValue as IsoCurrencyAmount).IsoCode;
                // If the amount fails to format, newAIValue is null and the result is the ISO code
                // alone. The error is still returned.
                error = ConvertDecimalToString(ai, Convert.ToDecimal((aiValue as IsoCurrencyAmount).Amount),
                    out newAIValue);
                newAIValue = isoCode + newAIValue;
            }
            else if (aiValue is IsoCountryApprovalNumber)
            {
                string isoCode = (aiValue as IsoCountryApprovalNumber).IsoCode;
                string approvalNumber = (aiValue as IsoCountryApprovalNumber).ApprovalNumber;
                // The approval number is written right after the 3-character code with no
                // separator in between. This matches how the parser splits the first 3 characters
                // of the value off as the code.
                newAIValue = isoCode + approvalNumber;
            }
            else
            {
                // Strings and any other values are written with their own ToString(). No length or
                // content check is made here, so the written text is whatever the stored object
                // produces.
                newAIValue = aiValue.ToString();
            }

            // Only the numeric branches, including the currency amount, can produce an error. The
            // date, approval-number and fallback branches always return null.
            return error;
        }

        /// <summary>
        /// Writes a number as a digit string with the AI's implied decimals, without a separator.
        /// Example: 12.5 with 2 decimals is "12.50", which becomes "1250".
        /// </summary>
        private static FensanixError ConvertDecimalToString(GS1ApplicationIdentifier ai, decimal aiValue,
            out string stringValue)
        {
            stringValue = null;
            int decimals;
            // The decimal count is the same per-AI mapping used when parsing, so a value written
            // here reads back unchanged.
            switch (ai)
            {
                case GS1ApplicationIdentifier.NetWeightKilo0:
                case GS1ApplicationIdentifier.ProductLength1DimensionInMeters0:
                case GS1ApplicationIdentifier.NetWeightPound0:
                case GS1ApplicationIdentifier.GrossWeightKilo0:
                case GS1ApplicationIdentifier.GrossWeightPound0:
                case GS1ApplicationIdentifier.NetWeightTroyOunce0:
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureSingleMonetaryUnit0:
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureISOCurrency0:
                    decimals = 0;
                    break;
                case GS1ApplicationIdentifier.NetWeightKilo1:
                case GS1ApplicationIdentifier.ProductLength1DimensionInMeters1:
                case GS1ApplicationIdentifier.NetWeightPound1:
                case GS1ApplicationIdentifier.GrossWeightKilo1:
                case GS1ApplicationIdentifier.GrossWeightPound1:
                case GS1ApplicationIdentifier.NetWeightTroyOunce1:
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureSingleMonetaryUnit1:
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureISOCurrency1:
                    decimals = 1;
                    break;
                case GS1ApplicationIdentifier.NetWeightKilo2:
                case GS1ApplicationIdentifier.ProductLength1DimensionInMeters2:
                case GS1ApplicationIdentifier.NetWeightPound2:
                case GS1ApplicationIdentifier.GrossWeightKilo2:
                case GS1ApplicationIdentifier.GrossWeightPound2:
                case GS1ApplicationIdentifier.NetWeightTroyOunce2:
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureSingleMonetaryUnit2:
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureISOCurrency2:
                    decimals = 2;
                    break;
                case GS1ApplicationIdentifier.NetWeightKilo3:
                case GS1ApplicationIdentifier.ProductLength1DimensionInMeters3:
                case GS1ApplicationIdentifier.NetWeightPound3:
                case GS1ApplicationIdentifier.GrossWeightKilo3:
                case GS1ApplicationIdentifier.GrossWeightPound3:
                case GS1ApplicationIdentifier.NetWeightTroyOunce3:
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureSingleMonetaryUnit3:
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureISOCurrency3:
                    decimals = 3;
                    break;
                case GS1ApplicationIdentifier.NetWeightKilo4:
                case GS1ApplicationIdentifier.ProductLength1DimensionInMeters4:
                case GS1ApplicationIdentifier.NetWeightPound4:
                case GS1ApplicationIdentifier.GrossWeightKilo4:
                case GS1ApplicationIdentifier.GrossWeightPound4:
                case GS1ApplicationIdentifier.NetWeightTroyOunce4:
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureSingleMonetaryUnit4:
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureISOCurrency4:
                    decimals = 4;
                    break;
                case GS1ApplicationIdentifier.NetWeightKilo5:
                case GS1ApplicationIdentifier.ProductLength1DimensionInMeters5:
                case GS1ApplicationIdentifier.NetWeightPound5:
                case GS1ApplicationIdentifier.GrossWeightKilo5:
                case GS1ApplicationIdentifier.GrossWeightPound5:
                case GS1ApplicationIdentifier.NetWeightTroyOunce5:
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureSingleMonetaryUnit5:
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureISOCurrency5:
                    decimals = 5;
                    break;
                case GS1ApplicationIdentifier.NetWeightKilo6:
                case GS1ApplicationIdentifier.ProductLength1DimensionInMeters6:
                case GS1ApplicationIdentifier.NetWeightPound6:
                case GS1ApplicationIdentifier.GrossWeightKilo6:
                case GS1ApplicationIdentifier.GrossWeightPound6:
                case GS1ApplicationIdentifier.NetWeightTroyOunce6:
                    decimals = 6;
                    break;
                default:
                    // AIs with no decimal mapping cannot be formatted as numbers. stringValue
                    // stays null, and the caller writes the AI code with no value text after it.
                    return FensanixErrors.InvalidApplicationIdentifierValue(s_log, ai);
            }

            // The amount AIs get a maximum length of 15 digits. The other AIs hold a fixed 6-digit
            // value, padded with leading zeros below.
            int length;
            bool fixedLength = false;
            // The range checks compare enum values, so the six SingleMonetaryUnit members and the
            // six ISOCurrency members must stay contiguous in enum order. Any member placed
            // between them would be formatted as a variable amount.
            if ((ai >= GS1ApplicationIdentifier.AmountPayableVariableMeasureSingleMonetaryUnit0 &&
                 ai <= GS1ApplicationIdentifier.AmountPayableVariableMeasureSingleMonetaryUnit5) ||
                (ai >= GS1ApplicationIdentifier.AmountPayableVariableMeasureISOCurrency0 &&
                 ai <= GS1ApplicationIdentifier.AmountPayableVariableMeasureISOCurrency5))
            {
                // Variable amounts get no padding. 12.5 with 2 decimals becomes "1250". The parser
                // would read leading zeros back without harm, but none are added.
                length = 15;
            }
            else
            {
                // The 6 matches the fixed value length that ParseElementString reads for the
                // weight and length AIs, so a field written here parses back at the same width.
                length = 6;
                fixedLength = true;
            }

            // The pattern always has exactly "decimals" zeros after the point. With 2 decimals,
            // "#0." padded to 5 characters is "#0.00". With 0 decimals the pattern stays "#0.",
            // and the point is removed below.
            stringValue = decimal.Round(aiValue, decimals).ToString(
                "#0.".PadRight(3 + decimals, '0'), CultureInfo.InvariantCulture);
            // The point is removed so that only the digits are left. The decimal count is carried
            // by the AI, not by the text.
            stringValue = stringValue.Replace(GS1Helper.DecimalSeparator, "")
                .Replace(CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator, "");
            // The earlier decimal.Round(value, decimals) rounds halves to the even neighbour, so
            // 0.125 with 2 decimals becomes 0.12, written "0.12" and then "012". Padding then
            // fills fixed fields to 6 digits. Example: "012" becomes "000012", and 1.5 with 3
            // decimals ends as "001500".
            if (fixedLength)
                stringValue = stringValue.PadLeft(length, '0');

            // This is the length without the separator. Example: 15 digits pass, and 16 digits are
            // an error.
            if (stringValue.Length <= length)
            {
                // Rounding has already fixed the number of decimal digits, so only the integer
                // part can make the text too long. Example: 12345.6 with 2 decimals becomes
                // "1234560", 7 digits, and is rejected. 1234.56 gives "123456" and passes.
                return null;
            }

            // The message reports the numeric value that was passed in, not the digit string that
            // turned out too long.
            return FensanixErrors.InvalidApplicationIdentifierValue(s_log, ai,
                string.Format("Value is longer than the max length ({0}): {1}", length, aiValue));
        }

        /// <summary>
        /// Reads a fixed-length numeric field and applies the implied decimals selected by the AI's
        /// suffix digit. Only numeric strings reach the conversion, because IsNumeric runs first.
        /// </summary>
        private static FensanixError GetDecimalValueFromGS1BarCode(GS1ApplicationIdentifier ai, string elementString,
            int startPos, int length, out double newValue)
        {
            // newValue is 0 whenever an error is returned before conversion, and -1 when
            // ConvertStringToDouble itself reports an error.
            newValue = 0;

            FensanixError error = GetStringValueFromGS1BarCode(ai, elementString, startPos, length, out var aiValue);
            if (error != null)
            {
                return error;
            }

            error = IsNumeric(ai, aiValue);
            if (error != null)
            {
                return error;
            }

            // The decimal count comes from the AI's trailing digit. Members ending in 6 are listed
            // only for the weight and length families. The monetary families stop at 5, both here
            // and in ConvertDecimalToString.
            switch (ai)
            {
                case GS1ApplicationIdentifier.NetWeightKilo0:
                case GS1ApplicationIdentifier.ProductLength1DimensionInMeters0:
                case GS1ApplicationIdentifier.NetWeightPound0:
                case GS1ApplicationIdentifier.GrossWeightKilo0:
                case GS1ApplicationIdentifier.GrossWeightPound0:
                case GS1ApplicationIdentifier.NetWeightTroyOunce0:
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureSingleMonetaryUnit0:
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureISOCurrency0:
                    error = ConvertStringToDouble(ai, aiValue, 0, out newValue);
                    break;
                case GS1ApplicationIdentifier.NetWeightKilo1:
                case GS1ApplicationIdentifier.ProductLength1DimensionInMeters1:
                case GS1ApplicationIdentifier.NetWeightPound1:
                case GS1ApplicationIdentifier.GrossWeightKilo1:
                case GS1ApplicationIdentifier.GrossWeightPound1:
                case GS1ApplicationIdentifier.NetWeightTroyOunce1:
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureSingleMonetaryUnit1:
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureISOCurrency1:
                    error = ConvertStringToDouble(ai, aiValue, 1, out newValue);
                    break;
                case GS1ApplicationIdentifier.NetWeightKilo2:
                case GS1ApplicationIdentifier.ProductLength1DimensionInMeters2:
                case GS1ApplicationIdentifier.NetWeightPound2:
                case GS1ApplicationIdentifier.GrossWeightKilo2:
                case GS1ApplicationIdentifier.GrossWeightPound2:
                case GS1ApplicationIdentifier.NetWeightTroyOunce2:
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureSingleMonetaryUnit2:
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureISOCurrency2:
                    error = ConvertStringToDouble(ai, aiValue, 2, out newValue);
                    break;
                case GS1ApplicationIdentifier.NetWeightKilo3:
                case GS1ApplicationIdentifier.ProductLength1DimensionInMeters3:
                case GS1ApplicationIdentifier.NetWeightPound3:
                case GS1ApplicationIdentifier.GrossWeightKilo3:
                case GS1ApplicationIdentifier.GrossWeightPound3:
                case GS1ApplicationIdentifier.NetWeightTroyOunce3:
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureSingleMonetaryUnit3:
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureISOCurrency3:
                    error = ConvertStringToDouble(ai, aiValue, 3, out newValue);
                    break;
                case GS1ApplicationIdentifier.NetWeightKilo4:
                case GS1ApplicationIdentifier.ProductLength1DimensionInMeters4:
                case GS1ApplicationIdentifier.NetWeightPound4:
                case GS1ApplicationIdentifier.GrossWeightKilo4:
                case GS1ApplicationIdentifier.GrossWeightPound4:
                case GS1ApplicationIdentifier.NetWeightTroyOunce4:
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureSingleMonetaryUnit4:
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureISOCurrency4:
                    error = ConvertStringToDouble(ai, aiValue, 4, out newValue);
                    break;
                case GS1ApplicationIdentifier.NetWeightKilo5:
                case GS1ApplicationIdentifier.ProductLength1DimensionInMeters5:
                case GS1ApplicationIdentifier.NetWeightPound5:
                case GS1ApplicationIdentifier.GrossWeightKilo5:
                case GS1ApplicationIdentifier.GrossWeightPound5:
                case GS1ApplicationIdentifier.NetWeightTroyOunce5:
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureSingleMonetaryUnit5:
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureISOCurrency5:
                    error = ConvertStringToDouble(ai, aiValue, 5, out newValue);
                    break;
                case GS1ApplicationIdentifier.NetWeightKilo6:
                case GS1ApplicationIdentifier.ProductLength1DimensionInMeters6:
                case GS1ApplicationIdentifier.NetWeightPound6:
                case GS1ApplicationIdentifier.GrossWeightKilo6:
                case GS1ApplicationIdentifier.GrossWeightPound6:
                case GS1ApplicationIdentifier.NetWeightTroyOunce6:
                    error = ConvertStringToDouble(ai, aiValue, 6, out newValue);
                    break;
                // An AI with no decimal mapping returns an error before any conversion. A newly
                // added fixed decimal AI must be listed here as well as in ConvertDecimalToString
                // and in ParseElementString.
                default: return FensanixErrors.InvalidApplicationIdentifierValue(s_log, ai);
            }

            if (error == null)
                return null;
            return error;
        }

        /// <summary>
        /// The same as the fixed-length decimal reader, but the value runs to the next separator,
        /// and actualLength reports the number of characters consumed, separator included.
        /// </summary>
        private static FensanixError GetVariableDecimalValueFromGS1BarCode(GS1ApplicationIdentifier ai,
            string elementString, int startPos, int maxLength, out int actualLength, out double newValue)
        {
            newValue = 0;

            // actualLength is set by the string reader before any check here, so the caller
            // receives a consumed length even when IsNumeric or the conversion fails afterwards.
            FensanixError
                error = GetVariableStringValueFromGS1BarCode(ai, elementString, startPos, maxLength, out actualLength,
                    out string aiValue);
            if (error != null)
            {
                return error;
            }

            // An empty value, such as a separator directly after the AI code, fails IsNumeric and
            // stops parsing with an error.
            error = IsNumeric(ai, aiValue);
            if (error != null)
            {
                return error;
            }

            // Only the monetary members have a mapping here. Any other AI passed to this reader
            // returns an error after its value has been extracted and checked.
            switch (ai)
            {
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureSingleMonetaryUnit0:
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureISOCurrency0:
                    error = ConvertStringToDouble(ai, aiValue, 0, out newValue);
                    break;
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureSingleMonetaryUnit1:
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureISOCurrency1:
                    error = ConvertStringToDouble(ai, aiValue, 1, out newValue);
                    break;
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureSingleMonetaryUnit2:
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureISOCurrency2:
                    error = ConvertStringToDouble(ai, aiValue, 2, out newValue);
                    break;
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureSingleMonetaryUnit3:
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureISOCurrency3:
                    error = ConvertStringToDouble(ai, aiValue, 3, out newValue);
                    break;
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureSingleMonetaryUnit4:
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureISOCurrency4:
                    error = ConvertStringToDouble(ai, aiValue, 4, out newValue);
                    break;
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureSingleMonetaryUnit5:
                case GS1ApplicationIdentifier.AmountPayableVariableMeasureISOCurrency5:
                    error = ConvertStringToDouble(ai, aiValue, 5, out newValue);
                    break;
                default: return FensanixErrors.InvalidApplicationIdentifierValue(s_log, ai);
            }

            if (error == null)
                return null;
            return error;
        }

        /// <summary>
        /// Length 6 means yyMMdd. Any other length is parsed as yyMMddHHmm. All parse failures,
        /// including impossible dates, are reported as InvalidApplicationIdentifierValue.
        /// </summary>
        private static FensanixError GetDateValueFromGS1BarCode(GS1ApplicationIdentifier ai, string elementString,
            int startPos, int length, out DateTime? newDate)
        {
            // newDate stays null on every error path, including a read that fails before any
            // parsing, for example a remainder too short for the requested length.
            newDate = null;

            FensanixError error = GetStringValueFromGS1BarCode(ai, elementString, startPos, length, out var aiValue);
            if (error != null)
            {
                return error;
            }

            try
            {
                // The length argument, not the content, picks the format. In this class only the
                // ExpirationDateTime case passes 10, and the five date AIs pass 6.
                if (length == 6)
                {
                    // A day of "00" stands for the last day of the month. The first day of that
                    // month is parsed, one month is added and one day is subtracted. Example:
                    // month 02 gives the 28th or the 29th, depending on the year.
                    if (aiValue.EndsWith("00"))
                    {
                        // This parse uses the current culture (provider null), unlike the other
                        // parses, which use the two-digit-year culture from DateTimeHelper.
                        DateTime date = DateTime.ParseExact(aiValue.Substring(0, 4), "yyMM", null);
                        // Adding one month to the first day and stepping back one day gives the
                        // last day of the original month. Example: for month 12, the first of
                        // January of the next year is reached, and one day back is the 31st of
                        // month 12.
                        date = date.AddMonths(1);
                        newDate = date.AddDays(-1);
                    }
                    else
                        newDate = DateTime.ParseExact(aiValue, "yyMMdd",
                            DateTimeHelper.GetCultureInfoForTwoDigitYear(CultureInfo.InvariantCulture));
                }
                else
                {
                    // Only the six-character branch treats a trailing "00" specially. In
                    // ten-character values a trailing "00" is simply minute zero.
                    newDate = DateTime.ParseExact(aiValue, "yyMMddHHmm",
                        DateTimeHelper.GetCultureInfoForTwoDigitYear(CultureInfo.InvariantCulture));
                }
            }
            catch
            {
                // The bare catch turns any exception in the try, parse failures included, into
                // this error. The message contains the whole remainder passed in as elementString,
                // not only the date characters.
                return FensanixErrors.InvalidApplicationIdentifierValue(s_log, ai,
                    "The string is not a valid date: " + elementString);
            }

            return null;
        }

        /// <summary>
        /// The number of digits selects the precision. 6 gives the date only, and 8, 10 and 12 add
        /// hours, minutes and seconds in turn. Any other length returns an error rather than
        /// throwing.
        /// </summary>
        private static FensanixError GetVariableDateValueFromGS1BarCode(GS1ApplicationIdentifier ai,
            string elementString, int startPos, int maxLength, out int actualLength, out DateTime? newDate)
        {
            newDate = null;

            FensanixError
                error = GetVariableStringValueFromGS1BarCode(ai, elementString, startPos, maxLength, out actualLength,
                    out string aiValue);
            if (error != null)
            {
                return error;
            }

            try
            {
                // There is no IsNumeric call here, so non-digit characters are left for ParseExact
                // to reject, and the catch turns that into an error. Lengths outside 6, 8, 10 and
                // 12, including odd lengths, go to the default branch.
                switch (aiValue.Length)
                {
                    case 6:
                        newDate = DateTime.ParseExact(aiValue, "yyMMdd",
                            DateTimeHelper.GetCultureInfoForTwoDigitYear(CultureInfo.InvariantCulture));
                        break;
                    case 8:
                        newDate = DateTime.ParseExact(aiValue, "yyMMddHH",
                            DateTimeHelper.GetCultureInfoForTwoDigitYear(CultureInfo.InvariantCulture));
                        break;
                    case 10:
                        newDate = DateTime.ParseExact(aiValue, "yyMMddHHmm",
                            DateTimeHelper.GetCultureInfoForTwoDigitYear(CultureInfo.InvariantCulture));
                        break;
                    case 12:
                        newDate = DateTime.ParseExact(aiValue, "yyMMddHHmmss",
                            DateTimeHelper.GetCultureInfoForTwoDigitYear(CultureInfo.InvariantCulture));
                        break;
                    default:
                        // This error carries no detail text, unlike the parse-failure error below.
                        return FensanixErrors.InvalidApplicationIdentifierValue(s_log, ai);
                }
            }
            catch
            {
                return FensanixErrors.InvalidApplicationIdentifierValue(s_log, ai,
                    "The string is not a valid date: " + elementString);
            }

            return null;
        }

        /// <summary>
        /// A separator-ended integer reader. It extracts the text, checks it with IsNumeric and
        /// converts it with Convert.ToInt32. newValue is -1 on every error path, and actualLength
        /// comes from the string reader whether or not the value is valid.
        /// </summary>
        private static FensanixError GetVariableIntValueFromGS1BarCode(GS1ApplicationIdentifier ai,
            string elementString, int startPos, int maxLength, out int actualLength, out int newValue)
        {
            newValue = -1;
            FensanixError
                error = GetVariableStringValueFromGS1BarCode(ai, elementString, startPos, maxLength, out actualLength,
                    out string aiValue);
            if (error != null)
            {
                return error;
            }

            error = IsNumeric(ai, aiValue);
            if (error != null)
            {
                return error;
            }

            // Convert.ToInt32 throws OverflowException for values above Int32.MaxValue.
            // ParseElementString keeps such values out by passing a maximum length of 8, which the
            // string reader enforces before this line is reached.
            newValue = Convert.ToInt32(aiValue, CultureInfo.InvariantCulture);

            return null;
        }

        /// <summary>
        /// Reads a value from startPos up to the first FNC1 marker, or else the group separator, or
        /// else the end of the string. actualLength is the value length plus the separator length,
        /// so the caller skips the separator as well.
        /// </summary>
        private static FensanixError GetVariableStringValueFromGS1BarCode(GS1ApplicationIdentifier ai,
            string elementString, int startPos, int maxLength, out int actualLength, out string newValue)
        {
            const int length = -1;
            // The length of the marker that ended the value. It is added to actualLength so that
            // the caller's next pass starts after the marker, not on it.
            int singlePartLength = -1;
            int indexOfFirstUnknownSeparator = -1;

            // Only the first entry of Fnc1Types that occurs anywhere after startPos is used, even
            // if a later entry occurs earlier. The order of the list therefore decides which
            // marker ends the value.
            foreach (string fnc1Type in GS1Helper.Fnc1Types)
            {
                // The condition stops the search once an entry has been found. singlePartLength is
                // overwritten for each entry tried, so after the loop it holds the length of the
                // entry that matched.
                if (indexOfFirstUnknownSeparator < 0)
                {
                    singlePartLength = fnc1Type.Length;
                    // The search is case-insensitive and starts at startPos, so a marker inside
                    // the AI code or inside earlier fields is not seen.
                    indexOfFirstUnknownSeparator =
                        elementString.IndexOf(fnc1Type, startPos, StringComparison.OrdinalIgnoreCase);
                }
            }

            if (indexOfFirstUnknownSeparator < 0)
            {
                singlePartLength = GS1Helper.GS.Length;
                // The GS search is made case-insensitive by lowering both strings. Because
                // lowering keeps the string length, the index still applies to the original
                // string.
                indexOfFirstUnknownSeparator = elementString.ToLower(CultureInfo.InvariantCulture)
                    .IndexOf(GS1Helper.GS.ToLower(), startPos, StringComparison.Ordinal);
            }

            // With no separator at all, the value runs to the end of the input and no separator
            // length is added.
            if (indexOfFirstUnknownSeparator < 0)
            {
                singlePartLength = 0;
                indexOfFirstUnknownSeparator = elementString.Length;
            }

            // Example: a value starting at 2, with a separator at 10 that is 1 character long, has
            // valueLength 8 and actualLength 9.
            int valueLength = indexOfFirstUnknownSeparator - startPos;
            actualLength = valueLength + singlePartLength;

            // indexOfFirstUnknownSeparator is never negative at this point, so the first branch
            // always runs.
            if (indexOfFirstUnknownSeparator > -1)
            {
                // Passing the exact valueLength makes GetStringValueFromGS1BarCode run its bounds
                // checks, including the ')' test at startPos and the start-beyond-end test.
                // Example: an AI code at the very end of the input gives startPos equal to the
                // length and returns an error here.
                FensanixError error =
                    GetStringValueFromGS1BarCode(ai, elementString, startPos, valueLength, out newValue);
                if (error != null)
                {
                    return error;
                }
            }
            else
            {
                FensanixError error = GetStringValueFromGS1BarCode(ai, elementString, startPos, length, out newValue);
                if (error != null)
                {
                    return error;
                }
            }

            // The maximum length is checked after extraction. The value itself is still returned
            // in newValue together with the error.
            if (newValue.Length > maxLength)
            {
                // Example: a lot number of 21 characters with maxLength 20 returns this error.
                // ParseElementString records it and stops the loop, and actualLength is still set.
                return FensanixErrors.InvalidApplicationIdentifierValue(s_log, ai,
                    string.Format("GS1 barcode - Max length({0}) exceeded {1}",
                        maxLength, newValue.Length));
            }

            return null;
        }


        /// <summary>
        /// A fixed-length integer reader, used for ProductVariant. It takes exactly length
        /// characters, checks them with IsNumeric and converts them. newValue is -1 on every error
        /// path.
        /// </summary>
        private static FensanixError GetIntValueFromGS1BarCode(GS1ApplicationIdentifier ai, string elementString, int startPos, int length, out int newValue)
        {
            newValue = -1;

            FensanixError error = GetStringValueFromGS1BarCode(ai, elementString, startPos, length, out string aiValue);
            if (error != null)
            {
                return error;
            }

            error = IsNumeric(ai, aiValue);
            if (error != null)
            {
                return error;
            }
            
            // With the length of 2 passed for ProductVariant, the largest possible value is 99, so
            // Convert.ToInt32 cannot overflow for that call.
            newValue = Convert.ToInt32(aiValue, CultureInfo.InvariantCulture);

            return null;
        }

        /// <summary>
        /// A length of -1 means the rest of the string. Any other length is taken exactly, after
        /// the remaining text has been checked to be long enough.
        /// </summary>
        private static FensanixError GetStringValueFromGS1BarCode(GS1ApplicationIdentifier ai,
            string elementString, int startPos, int length, out string newValue)
        {
            newValue = null;
            // The bracket check runs first and also guards startPos. Once it passes, startPos lies
            // inside the string, so neither Substring call below can start past the end.
            FensanixError error = CheckForBrackets(ai, elementString, startPos);
            if (error != null)
            {
                return error;
            }

            if (length == -1)
            {
                newValue = elementString.Substring(startPos);
            }
            else
            {
                // Group separators and surrounding whitespace are removed before the length is
                // compared. This stops a separator from being counted as a value character when a
                // fixed-length field is checked.
                if (elementString.Replace(GS1Helper.GS, "").Trim().Length < startPos + length)
                {
                    // The stripped text is never longer than the original, so passing this check
                    // guarantees that Substring(startPos, length) stays in range. Example: a
                    // 16-character remainder with startPos 2 and length 14 passes exactly, while a
                    // 15-character remainder fails.
                    return FensanixErrors.InvalidApplicationIdentifierValue(s_log, ai);
                }

                newValue = elementString.Substring(startPos, length);
            }

            return null;
        }

        /// <summary>
        /// Writes every non-null AI in enum order, each followed by its value. Variable-length
        /// values also get printerGS after them. Returns an empty string when the data holds no AI.
        /// </summary>
        public static string BuildElementString(GS1Data data, string printerGS)
        {
            // An empty printerGS writes no separators at all, so variable fields run straight into
            // the next AI code, and the parser can then no longer tell where they end.
            Validate.IsNotNull(data, "data");

            // Records whether any field was written, so data with no values gives an empty string
            // instead of a lone printerGS.
            bool containsAi = false;
            StringBuilder aiBuilder = new StringBuilder();
            // printerGS is written both as the leading marker and as the separator between fields.
            aiBuilder.Append(printerGS);
            // Fields are written in enum value order, not in the order they were parsed or set. A
            // string built here can therefore list its fields in a different order from the string
            // that was parsed.
            foreach (GS1ApplicationIdentifier ai in Enum.GetValues(typeof(GS1ApplicationIdentifier)))
            {
                // GetItem is called twice per AI, once to test for null and once inside the
                // formatting call. Only AIs with a non-null value produce any output.
                if (data.GetItem(ai) != null)
                {
                    aiBuilder.Append(GS1Helper.GetStringFromAI(ai));
                    FensanixError error = ConvertToString(ai, data.GetItem(ai), out var aiValue);
                    // Conversion errors are only logged. The AI code is still written, followed by
                    // whatever value text was produced, which may be none.
                    s_log.Debug(error);
                    aiBuilder.Append(aiValue);
                    // A separator goes after every variable field, including the last one.
                    // Example: if the last field written is variable, the text ends with
                    // printerGS, and the check below removes that final copy.
                    aiBuilder.Append(AddFnc1(ai, printerGS));
                    containsAi = true;
                }
            }

            if (containsAi)
            {
                string aiString = aiBuilder.ToString();
                // A separator after the last field is not needed, so it is removed from the end.
                if (aiString.EndsWith(printerGS))
                {
                    // Remove takes exactly printerGS.Length characters from the end. The leading
                    // printerGS and every separator between fields stay in place.
                    aiString = aiString.Remove(aiString.Length - printerGS.Length, printerGS.Length);
                }

                return aiString;
            }

            return "";
        }

        /// <summary>
        /// Writes a human-readable form in which each AI is shown in parentheses followed by its
        /// value, with no separators. Example: "(10)ABC(21)123".
        /// </summary>
        public static string BuildDigitString(GS1Data data)
        {
            Validate.IsNotNull(data, "data");

            StringBuilder aiBuilder = new StringBuilder();
            foreach (GS1ApplicationIdentifier ai in Enum.GetValues(typeof(GS1ApplicationIdentifier)))
            {
                if (data.GetItem(ai) != null)
                {
                    // The parentheses are added only here. ConvertToString produces the same value
                    // text as in BuildElementString, so the two outputs differ only in brackets
                    // and separators.
                    aiBuilder.Append("(");
                    aiBuilder.Append(GS1Helper.GetStringFromAI(ai));
                    aiBuilder.Append(")");
                    FensanixError error = ConvertToString(ai, data.GetItem(ai), out var aiValue);
                    // Conversion errors are only logged, as in BuildElementString. A failed value
                    // leaves the bracketed code with nothing after it.
                    s_log.Debug(error);
                    aiBuilder.Append(aiValue);
                }
            }

            return aiBuilder.ToString();
        }

        /// <summary>
        /// Validates the GTIN and stores it, either unchanged or, if its prefix matches a
        /// configured variable-measure range, as a variable GTIN plus the measured value taken from
        /// it. Throws FensanixException when validation fails.
        /// </summary>
        public static void SetGTIN(string gtin, GS1Data gs1Data)
        {
            // Validation comes first, so no field of gs1Data is changed for a GTIN that fails. The
            // thrown FensanixException is what ParseElementString catches and records.
            FensanixError error = GS1DataElementValidator.CheckGTIN(gtin);
            if (error != null)
            {
                throw new FensanixException(error);
            }

            bool variableGTIN = false;
            VariableGTINConfiguration variableGTINConfig = null;

            // The last 5 characters are never part of the lookup key. Example: a 14-character GTIN
            // starts from a 9-character prefix.
            string variableGTINSection = gtin.Substring(0, gtin.Length - 5);

            // With no configurations loaded, the search is skipped, and the GTIN is stored
            // unchanged below.
            if (GS1Helper.ListOfVariableGTINConfigurations != null &&
                GS1Helper.ListOfVariableGTINConfigurations.Count > 0)
            {
                // The longest configured prefix wins. The key is shortened one character at a
                // time, and the search stops at length 1, so a single-character key is never
                // looked up.
                while (true)
                {
                    // This test comes before the lookup, so each shorter key is tried only after
                    // the longer one has failed. Example: a 9-character key is tried first, then 8
                    // characters, and so on down to 2.
                    if (variableGTINSection.Length == 1)
                        break;
                    if (GS1Helper.ListOfVariableGTINConfigurations.ContainsKey(variableGTINSection))
                    {
                        variableGTINConfig = GS1Helper.ListOfVariableGTINConfigurations[variableGTINSection];
                        variableGTIN = true;
                        break;
                    }

                    variableGTINSection = variableGTINSection.Substring(0, variableGTINSection.Length - 1);
                }
            }

            // A new object is assigned only to the local parameter, so a caller that passed null
            // does not receive the result.
            if (gs1Data == null)
                gs1Data = new GS1Data();

            // The second test also covers a configuration entry that holds null. In both cases the
            // full GTIN goes into GTIN, and VariableGTIN is not touched.
            if (!variableGTIN || variableGTINConfig == null)
            {
                gs1Data.GTIN = gtin;
                return;
            }

            // In the variable branch GTIN itself is not set. Only VariableGTIN is written, plus
            // the measured value when a purpose is configured.
            try
            {
                // The variable part is removed to give a stable product key. The check digit is
                // dropped next, because it depends on the variable part.
                gs1Data.VariableGTIN = gtin.Remove(variableGTINConfig.StartIndexVariablePart,
                    variableGTINConfig.LengthVariablePart);
                // Example: a 14-character GTIN with a variable part of length 5 starting at index
                // 8 keeps 9 characters after Remove. Dropping the last character leaves 8.
                gs1Data.VariableGTIN =
                    gs1Data.VariableGTIN.Substring(0, gs1Data.VariableGTIN.Length - 1); // minusz checkdigit

                // Without a ValuePurpose, the variable part is only cut out of the key, and no
                // measured value is stored.
                if (!string.IsNullOrEmpty(variableGTINConfig.ValuePurpose))
                {
                    string valueString = gtin.Substring(variableGTINConfig.StartIndexVariablePart,
                        variableGTINConfig.LengthVariablePart);
                    // Example: a variable part "01234" with 2 decimals becomes "012.34", which is
                    // 12.34. If NumberOfDecimals is greater than the length of the part, Insert
                    // throws, and the exception is logged and rethrown.
                    double finalValue =
                        Convert.ToDouble(valueString.Insert(valueString.Length - variableGTINConfig.NumberOfDecimals,
                            CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator), CultureInfo.InvariantCulture);
                    // A purpose of any length other than 3 is used unchanged as the AI code.
                    string ai = variableGTINConfig.ValuePurpose;
                    // A 3-digit purpose is completed with the decimal count to form the 4-digit
                    // AI. Example: purpose "310" with 3 decimals gives "3103".
                    if (variableGTINConfig.ValuePurpose.Length == 3)
                        ai += variableGTINConfig.NumberOfDecimals.ToString();
                    // SetValue only logs a warning when the resulting code is not a defined AI. A
                    // purpose that does not form a defined AI therefore stores nothing and raises
                    // no error.
                    SetValue(ai, gs1Data, finalValue);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and then rethrown with its original stack trace.
                // ParseElementString catches only FensanixException, so any other exception from
                // here reaches the parser's caller.
                s_log.Error("Error setting variable GTIN: ", ex);
                throw;
            }
        }

        /// <summary>
        /// Sets a value by its AI code as text. A code that is not numeric, or not a defined AI, is
        /// only logged as a warning and nothing is set.
        /// </summary>
        public static void SetValue(string ai, GS1Data gs1Data, object value)
        {
            // int.TryParse drops leading zeros, so a code written with a leading zero and the same
            // code without it name the same enum member. Enum.IsDefined is needed because casting
            // an undefined number to the enum would not fail on its own.
            if (int.TryParse(ai, out var numericAi))
            {
                if (Enum.IsDefined(typeof(GS1ApplicationIdentifier), numericAi))
                {
                    // The value is passed on as object, so any type check is up to
                    // GS1Data.SetItem.
                    gs1Data.SetItem((GS1ApplicationIdentifier) numericAi, value);
                }
                else
                {
                    s_log.WarnFormat("Setting value for AI '{0}', but it does not exist", ai);
                }
            }
            else
            {
                s_log.WarnFormat("Setting value for AI '{0}', but the AI is not numeric!", ai);
            }
        }

        /// <summary>
        /// Reads a value by its AI code as text, and returns defaultValue when nothing is found. A
        /// 3-digit code that is not itself an AI is treated as a family, and its suffixes 0 to 6
        /// are tried.
        /// </summary>
        public static object GetValue(string ai, GS1Data gs1Data, object defaultValue)
        {
            object value = null;

            if (int.TryParse(ai, out var numericAi))
            {
                // An exact AI match is read directly, and the family search below is skipped even
                // when that AI holds no value. In that case the result is defaultValue.
                if (Enum.IsDefined(typeof(GS1ApplicationIdentifier), numericAi))
                {
                    value = gs1Data.GetItem((GS1ApplicationIdentifier) numericAi);
                }
                else
                {
                    bool validAi = false;
                    // Only 3-character codes get the family search. Any other undefined code logs
                    // a warning and returns defaultValue.
                    if (ai.Length == 3)
                    {
                        // The first suffix that has a value wins. Example: "310" checks 3100, 3101
                        // and so on up to 3106. A warning is logged only when none of these AIs
                        // exists.
                        for (int i = 0; i < 7; i++)
                        {
                            // ai has already parsed as an integer, so appending one digit keeps
                            // int.Parse from failing.
                            int numericAI = int.Parse(ai + i.ToString());
                            object testValue = null;
                            if (Enum.IsDefined(typeof(GS1ApplicationIdentifier), numericAI))
                            {
                                // validAi becomes true as soon as one suffix is a defined AI, even
                                // if no suffix holds a value. In that case no warning is logged,
                                // and defaultValue is returned.
                                validAi = true;
                                testValue = gs1Data.GetItem((GS1ApplicationIdentifier) numericAI);
                            }
                            if (testValue != null)
                            {
                                value = testValue;
                                break;
                            }
                        }
                    }

                    if (!validAi)
                    {
                        s_log.WarnFormat("Getting value for AI '{0}x', but it does not exist", ai);
                    }
                }
            }
            else
            {
                s_log.WarnFormat("Getting value for AI '{0}', but the AI is not numeric!", ai);
            }

            // A missing AI and an AI whose value is null both give defaultValue, so callers cannot
            // tell the two apart from the result.
            return value ?? defaultValue;
        }
    }
}
