/*
 * Turns one scanned barcode string into a quantity decision for a line being counted. The scan is
 * parsed into a BarcodeContainer, through the given IBarcodeController when there is one and
 * through BarcodeHelper otherwise. A branch is then chosen by measure type and barcode form:
 * weight/volume GS1, "]A0" scans, plain 13–14 digit GTINs, FNC1-prefixed GS1 strings, or direct
 * keys of the barcode map. The product is checked against itemBarcode or barcodesAndUomQuantities,
 * then lot and best-before are checked against the expected batch and date. The returned
 * ScannedQuantityResult carries a quantity to set, a quantity to add, an error message key, or
 * none of these when a re-parsed FNC1 scan names another product or its parse throws.
 */
using System;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Fensanix.Foundation;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.GS1;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo.Generators;
using Fensanix.Foundation.Data.Sbo.Generators.BarcodeController;
using Fensanix.Foundation.Collections;

namespace Fensanix.Foundation.SlimScreen.WinGui
{
    public class ScreenHelper
    {
        /// <summary>
        /// Logger named after the declaring type, resolved once through reflection when the class
        /// is first used.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Outcome of one scan; the caller reads which of the quantity fields or the error is
        /// filled.
        /// </summary>
        public class ScannedQuantityResult
        {
            

            public ScannedQuantityResult() { }
            /// <summary>
            /// Set true only together with QuantityToSet, in the weight/volume path without a
            /// variable GTIN.
            /// </summary>
            public bool GoForward { get; set; }
            public double? QuantityToIncrement { get; set; }
            /// <summary>
            /// Replaces the line quantity instead of adding to it; filled only from the scale
            /// quantity in the weight/volume path.
            /// </summary>
            public double? QuantityToSet { get; set; }
            public string ItemBarcode { get; set; }
            /// <summary>
            /// Holds a message key such as "MSG_PRODUCT_NOT_NEEDED", or the full exception text
            /// when the outer catch fires.
            /// </summary>
            public string ErrorMessage { get; set; }
        }

        /// <summary>
        /// itemBarcode is the expected product ID, and barcodesAndUomQuantities maps accepted
        /// barcodes to their unit quantity. An empty batchnumber skips the lot check; how a null
        /// bestBeforeDate is treated differs per branch.
        /// </summary>
        public static ScannedQuantityResult ScannedQuantityToIncrement(string gs1DataValue, bool forceGS1_128, GS1.TordeniaItemGS1MeasureType gs1WeightAI, IBarcodeController barCodeController, string itemBarcode, TordeniaDictionary<string, double> barcodesAndUomQuantities, string batchnumber, DateTime? bestBeforeDate)
        {
            // Logs every input; the map is rendered as "[ ( key | value ) ; ( key | value ) ]", or
            // "NULL".
            s_log.DebugFormat("Before ScannedQuantityToIncrement: gs1DataValue: {0} || forceGS1_128: {1} || gs1WeightAI: {2} || itemBarcode: {3} || batchnumber: {4} || bestBeforeDate: {5} || barcodesAndUomQuantities: {6}",
                    gs1DataValue, forceGS1_128, gs1WeightAI, itemBarcode, batchnumber,
                    bestBeforeDate, barcodesAndUomQuantities==null?"NULL": "[ ( " + string.Join(" ) ; ( ", barcodesAndUomQuantities.Select(x => { return x.Key + " | " + x.Value; })) + " ) ]");
            ScannedQuantityResult sqResult = new ScannedQuantityResult();

            // An empty or whitespace scan returns before any parsing, so ItemBarcode stays null.
            if (string.IsNullOrWhiteSpace(gs1DataValue))
            {
                s_log.DebugFormat("ScannedQuantityToIncrement: MSG_PRODUCT_NOT_NEEDED 0");
                sqResult.ErrorMessage = "MSG_PRODUCT_NOT_NEEDED";
                return sqResult;
            }

            try
            {
                BarcodeContainer barcodeContainer = new BarcodeContainer();
                // The container starts with an empty GS1Data so parsers have an object to fill.
                barcodeContainer.GS1DataObject = new GS1Data();

                // gs1Data keeps this reference; it is read again from the container only in the
                // FNC1 re-parse branch below.
                GS1Data gs1Data = barcodeContainer.GS1DataObject;
                if (barCodeController != null)
                {
                    // The controller's returned container replaces the local one for all later
                    // steps.
                    barcodeContainer = barCodeController.GetScannedData(gs1DataValue, forceGS1_128, barcodeContainer);
                    s_log.DebugFormat("ScannedQuantityToIncrement - Barcode Controller: {0}", barCodeController.GetType().FullName);
                }
                else
                {
                    BarcodeHelper.ParseElementString(gs1DataValue, forceGS1_128, barcodeContainer);
                    s_log.DebugFormat("ScannedQuantityToIncrement - Missing Barcode Controller");
                }

                // May be empty when the scan holds no recognisable product identification.
                string barcodeProductID = BarcodeHelper.GetProductIdentification(barcodeContainer);
                s_log.DebugFormat("ScannedQuantityToIncrement - Barcode value - item ID: {0}", barcodeProductID);
                sqResult.GoForward = false;

                // The scale path is used only for weight/volume items, and only when GS1-128 is
                // forced or the raw scan starts with an FNC1 prefix; every other scan falls
                // through to the later branches.
                if ((gs1WeightAI == GS1.TordeniaItemGS1MeasureType.Weight
                    || gs1WeightAI == GS1.TordeniaItemGS1MeasureType.Volume)
                     && (forceGS1_128 || GS1.GS1Helper.StartsWithPrefixedFnc1Type(gs1DataValue, null)))
                {
                    double? scaleQty = null;
                    switch (gs1WeightAI)
                    {
                        case GS1.TordeniaItemGS1MeasureType.Weight:
                            scaleQty = BarcodeHelper.GetQuantityForMeasureType(TordeniaItemGS1MeasureType.Weight, gs1Data);
                            break;
                        case GS1.TordeniaItemGS1MeasureType.Volume:
                            scaleQty = BarcodeHelper.GetQuantityForMeasureType(TordeniaItemGS1MeasureType.Volume, gs1Data);
                            break;
                    }

                    // The product is accepted when nothing is expected (no itemBarcode and an
                    // empty or null map), when the scan carries no product ID, when the ID is a
                    // map key, or when it equals itemBarcode.
                    if (!scaleQty.HasValue)
                    {
                        sqResult.ErrorMessage = "MSG_NO_WEIGHT_SCANNED";
                    }
                    else if (((string.IsNullOrEmpty(itemBarcode) && ((barcodesAndUomQuantities == null) || (barcodesAndUomQuantities.Count == 0)))
                           || string.IsNullOrEmpty(barcodeProductID)
                           || (barcodesAndUomQuantities != null && barcodesAndUomQuantities.ContainsKey(barcodeProductID))
                           || (itemBarcode == barcodeProductID)))
                    {

                        // The batch passes when no batch is expected, when the scan has no lot, or
                        // when the two are equal.
                        if (string.IsNullOrEmpty(batchnumber)
                          || (gs1Data.LotNumber == null)
                          || (gs1Data.LotNumber == batchnumber))
                        {
                            // Dates are compared by day through "yyyyMMdd". A scan without a
                            // best-before date passes, but a scanned date with a null expected
                            // date fails here.
                            if ((gs1Data.BestBeforeDate == null)
                                || (gs1Data.BestBeforeDate != null && bestBeforeDate != null && (gs1Data.BestBeforeDate.Value.ToString("yyyyMMdd") == bestBeforeDate.Value.ToString("yyyyMMdd"))))
                            {
                                // Without a variable GTIN the scale reading becomes the absolute
                                // quantity and GoForward is raised. With one, the quantity is
                                // added instead; a null from the helper makes .Value throw into
                                // the outer catch.
                                if (string.IsNullOrEmpty(gs1Data.VariableGTIN))
                                {
                                    sqResult.QuantityToSet = scaleQty.Value;
                                    sqResult.GoForward = true;
                                }
                                else
                                {
                                    sqResult.QuantityToIncrement = BarcodeHelper.GetQuantityForMeasureType(gs1WeightAI, barcodeContainer, 1).Value;
                                }
                            }
                            else
                                sqResult.ErrorMessage = "MSG_ERROR_INCORRECT_BBD_SCANNED";
                        }
                        else
                            sqResult.ErrorMessage = "MSG_ERROR_INCORRECT_BATCH_NUMBER_SCANNED";
                    }
                    else
                    {
                        s_log.DebugFormat("ScannedQuantityToIncrement: MSG_PRODUCT_NOT_NEEDED 1");
                        sqResult.ErrorMessage = "MSG_PRODUCT_NOT_NEEDED";
                    }
                }
                else if (gs1DataValue.ToUpper().StartsWith("]A0")
                    && (!string.IsNullOrEmpty(barcodeContainer.ItemCode) || gs1Data.Count != null))
                {
                    // Taken for "]A0"-prefixed scans that yielded an item code or a count. It adds
                    // the scanned count, or 1 when no count was parsed.
                    sqResult.QuantityToIncrement = gs1Data.Count ?? 1;
                }
                else
                {
                    // AIM identifiers are removed so the plain-digit test and the map lookups see
                    // only the data.
                    gs1DataValue = BarcodeHelper.StripAimIds(gs1DataValue, false);

                    string scannedProduct = string.Empty;
                    // The value must be exactly 13 or 14 digits and pass the GTIN check unless
                    // GS1-128 is forced. A 13-digit value is padded to 14 with a leading "0" for
                    // the check, and CheckGTIN returning null counts as valid.
                    if ((new System.Text.RegularExpressions.Regex("^[0-9]{13,14}$", System.Text.RegularExpressions.RegexOptions.IgnoreCase
                                | System.Text.RegularExpressions.RegexOptions.Multiline
                                | System.Text.RegularExpressions.RegexOptions.IgnorePatternWhitespace)).Match(gs1DataValue).Success
                        && (forceGS1_128 || GS1DataElementValidator.CheckGTIN(GS1Helper.ConvertToEAN14("0", gs1DataValue)) == null))
                    {
                        if (gs1DataValue.Length == 13)
                        {
                            // Example: "4006381333931" becomes "04006381333931" before it is
                            // stored as the GTIN.
                            gs1DataValue = "0" + gs1DataValue;
                        }
                        BarcodeHelper.SetGTIN(gs1DataValue, barcodeContainer);

                        // Re-read because SetGTIN has just changed what the container identifies.
                        barcodeProductID = BarcodeHelper.GetProductIdentification(barcodeContainer); // get eanUpc set in GTIN
                        if ((barcodesAndUomQuantities != null && barcodesAndUomQuantities.ContainsKey(barcodeProductID)) || itemBarcode == barcodeProductID)
                        {
                            // A variable GTIN uses the measured quantity only when it is exactly
                            // the expected item. Otherwise a map hit adds that barcode's unit
                            // quantity, for example {"04006381333931": 12} adds 12, and an
                            // itemBarcode match alone adds 1.
                            if (barcodeContainer.GS1DataObject != null && !string.IsNullOrEmpty(barcodeContainer.GS1DataObject.VariableGTIN) && itemBarcode == barcodeProductID)
                            {
                                sqResult.QuantityToIncrement = BarcodeHelper.GetQuantityForMeasureType(gs1WeightAI, barcodeContainer, 1).Value;

                            }
                            else if (barcodesAndUomQuantities != null && barcodesAndUomQuantities.ContainsKey(barcodeProductID))
                            {
                                sqResult.QuantityToIncrement = barcodesAndUomQuantities[barcodeProductID];
                            }
                            else
                            {
                                sqResult.QuantityToIncrement = 1;
                            }
                        }
                        else
                        {
                            // Neither the map nor itemBarcode knows this GTIN.
                            s_log.DebugFormat("ScannedQuantityToIncrement: MSG_PRODUCT_NOT_NEEDED 2");
                            sqResult.ErrorMessage = "MSG_PRODUCT_NOT_NEEDED";
                        }
                    }

                    else if (GS1.GS1Helper.StartsWithPrefixedFnc1Type(gs1DataValue, null))
                    {
                        // The stripped string is parsed a second time, so gs1Data now refers to
                        // the freshly filled GS1Data. If the product matches neither itemBarcode
                        // nor a map key, the result gets no quantity and no error.
                        try
                        {
                            if (barCodeController != null)
                            {
                                barcodeContainer = barCodeController.GetScannedData(gs1DataValue.Trim(), forceGS1_128, barcodeContainer);
                            }
                            else
                            {
                                BarcodeHelper.ParseElementString(gs1DataValue.Trim(), forceGS1_128, barcodeContainer);
                            }
                            gs1Data = barcodeContainer.GS1DataObject;

                            if (BarcodeHelper.GetProductIdentification(barcodeContainer) == itemBarcode
                                || (barcodesAndUomQuantities != null && barcodesAndUomQuantities.ContainsKey(BarcodeHelper.GetProductIdentification(barcodeContainer))))
                            {
                                if (string.IsNullOrEmpty(batchnumber)
                                   || (gs1Data.LotNumber == null)
                                   || (gs1Data.LotNumber == batchnumber))
                                {
                                    // Unlike the scale path, this check is reached only after the
                                    // product test. A scanned date still fails when no expected
                                    // date is given.
                                    if ((gs1Data.BestBeforeDate == null)
                                    || (bestBeforeDate != null
                                       && (gs1Data.BestBeforeDate != null && (gs1Data.BestBeforeDate.Value.ToString("yyyyMMdd") == bestBeforeDate.Value.ToString("yyyyMMdd")))))
                                    {
                                        // A variable GTIN adds the measured quantity; otherwise
                                        // quantities come from the map and the scanned count.
                                        if (!string.IsNullOrEmpty(gs1Data.VariableGTIN))
                                        {
                                            sqResult.QuantityToIncrement = BarcodeHelper.GetQuantityForMeasureType(gs1WeightAI, barcodeContainer, 1).Value;
                                        }
                                        else
                                        {
                                            if ((barcodesAndUomQuantities != null
                                                    && barcodesAndUomQuantities.ContainsKey(BarcodeHelper.GetProductIdentification(barcodeContainer))))
                                            {
                                                double gtinQtyExists;
                                                // When itemBarcode is itself in the map, the scanned
                                                // quantity is converted into itemBarcode's units.
                                                // Example: the scanned barcode maps to 12, the count
                                                // is 2 and itemBarcode maps to 6, so the quantity is
                                                // 12 * 2 / 6 = 4.
                                                if (barcodesAndUomQuantities.TryGetValue(itemBarcode, out gtinQtyExists))
                                                {
                                                    sqResult.QuantityToIncrement = (barcodesAndUomQuantities[BarcodeHelper.GetProductIdentification(barcodeContainer)] * (gs1Data.Count ?? 1)) / gtinQtyExists;
                                                }
                                                else
                                                {
                                                    sqResult.QuantityToIncrement = barcodesAndUomQuantities[BarcodeHelper.GetProductIdentification(barcodeContainer)] * (gs1Data.Count ?? 1);
                                                }
                                            }
                                            else
                                            {
                                                // Reached when the product equals itemBarcode but is
                                                // not a map key, so only the count (or 1) is added.
                                                sqResult.QuantityToIncrement = gs1Data.Count ?? 1;
                                            }
                                        }
                                    }
                                    else
                                        sqResult.ErrorMessage = "MSG_ERROR_INCORRECT_BBD_SCANNED";
                                }
                                else
                                    sqResult.ErrorMessage = "MSG_ERROR_INCORRECT_BATCH_NUMBER_SCANNED";
                            }
                        }
                        catch (Exception e) //exception is still possible, at the same time we have gs1 - product is not wanted, GS1 barcode controller has an error
                        {
                            // Any parse or lookup failure is logged and swallowed; the result
                            // keeps whatever was set before, and ItemBarcode is still filled
                            // below.
                            s_log.Warn("ValueScanned -- GS1 Barcode component threw an error:", e);
                        }
                    }
                    else if (barcodesAndUomQuantities != null 
                             && (barcodesAndUomQuantities.ContainsKey(gs1DataValue) || (!string.IsNullOrEmpty(barcodeProductID) && barcodesAndUomQuantities.ContainsKey(barcodeProductID)))
                             )
                    {
                        try
                        {
                            // Without a parsed product ID, the raw stripped scan itself is used as
                            // the map key.
                            if (string.IsNullOrEmpty(barcodeProductID))
                                barcodeProductID = gs1DataValue;
                            if (barcodesAndUomQuantities.ContainsKey(barcodeProductID))
                            {
                                if (string.IsNullOrEmpty(batchnumber)
                                   || (gs1Data.LotNumber == null)
                                   || (gs1Data.LotNumber == batchnumber))
                                {
                                    // Here a missing expected date also passes, so the date is
                                    // checked only when both sides have one.
                                    if (gs1Data.BestBeforeDate == null || bestBeforeDate == null
                                       || (gs1Data.BestBeforeDate.Value.ToString("yyyyMMdd") == bestBeforeDate.Value.ToString("yyyyMMdd")))
                                    {
                                        double gtinQtyExists;
                                        // itemBarcode is tested for emptiness before the lookup;
                                        // the division converts units exactly as in the FNC1
                                        // branch.
                                        if (!string.IsNullOrEmpty(itemBarcode) && barcodesAndUomQuantities.TryGetValue(itemBarcode, out gtinQtyExists))
                                        {
                                            sqResult.QuantityToIncrement = (barcodesAndUomQuantities[barcodeProductID] * (gs1Data.Count ?? 1)) / gtinQtyExists;
                                        }
                                        else
                                        { 
                                            sqResult.QuantityToIncrement = barcodesAndUomQuantities[barcodeProductID] * (gs1Data.Count ?? 1);
                                        }
                                    }
                                    else
                                        sqResult.ErrorMessage = "MSG_ERROR_INCORRECT_BBD_SCANNED";
                                }
                                else
                                    sqResult.ErrorMessage = "MSG_ERROR_INCORRECT_BATCH_NUMBER_SCANNED";
                            }
                            else
                            {
                                s_log.DebugFormat("ScannedQuantityToIncrement: MSG_PRODUCT_NOT_NEEDED 3");
                                sqResult.ErrorMessage = "MSG_PRODUCT_NOT_NEEDED";
                            }
                        }
                        catch (Exception e) //exception is still possible, at the same time we have gs1 - product is not wanted, GS1 barcode controller has an error
                        {
                            s_log.Warn("ValueScanned -- GS1 Barcode component threw an error:", e);
                        }
                    }
                    else //product is not wanted
                    {
                        // No other branch claimed the scan. A weight/volume item reports a missing
                        // weight, because its scan did not take the scale path.
                        if ((gs1WeightAI == GS1.TordeniaItemGS1MeasureType.Weight
                            || gs1WeightAI == GS1.TordeniaItemGS1MeasureType.Volume))
                        {
                            sqResult.ErrorMessage = "MSG_NO_WEIGHT_SCANNED";
                        }
                        else
                        {
                            s_log.DebugFormat("ScannedQuantityToIncrement: MSG_PRODUCT_NOT_NEEDED 4");
                            sqResult.ErrorMessage = "MSG_PRODUCT_NOT_NEEDED";
                        }
                    }
                }
                // Filled on every path that does not throw to the outer catch, including the
                // rejection paths, so the caller can show what was scanned.
                sqResult.ItemBarcode = BarcodeHelper.GetProductIdentification(barcodeContainer);
                s_log.DebugFormat("After ScannedQuantityToIncrement: gs1DataValue: {0} || forceGS1_128: {1} || gs1WeightAI: {2} || itemBarcode: {3} || batchnumber: {4} || bestBeforeDate: {5} || barcodesAndUomQuantities: {6}",
                    gs1DataValue, forceGS1_128, gs1WeightAI, itemBarcode, batchnumber,
                    bestBeforeDate, barcodesAndUomQuantities == null ? "NULL" : "[ ( " + string.Join(" ) ; ( ", barcodesAndUomQuantities.Select(x => { return x.Key + " | " + x.Value; })) + " ) ]");
            }
            catch (Exception ex)
            {
                // Unexpected failures become the exception text in ErrorMessage, and ItemBarcode
                // stays null.
                sqResult.ErrorMessage = ex.ToString();
                s_log.Error("", ex);
            }
            return sqResult;
        }
    }
}
