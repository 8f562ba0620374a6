/*
 * Holds two customer-specific extensions. LanroNixBarcodeController reads scans of the form
 * item%quantity itself and hands other non-empty scans, and non-empty serial-number requests, to
 * the standard GS1 controller. TordeniaAdvanceShippingNoticeInterfaceLanroNix imports
 * shipping-notice CSV files. GetFiles lists ASN*.csv files. ImportAdvanceShippingNotice parses one
 * file into notice lines and collects the distinct PO numbers and item codes into instance fields.
 * MakeASNBookingFromInfoList then reads those fields to fetch matching purchase-order lines and
 * adds one notice record per line inside a single transaction, so parsing must run before booking
 * on the same instance.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Generators.BarcodeController;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.GS1;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;
using Fensanix.Sbo.Logex.Data.Extensions.Interfacing;
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Text;
using System.Transactions;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Validate = Fensanix.Foundation.Validate;

namespace Fensanix.Sbo.Logex.LanroNix
{
    namespace Generators.BarcodeController
    {
        /// <summary>
        /// Barcode controller that adds a simple item%quantity format in front of the GS1 handling.
        /// ValidateSSCC is fixed to false and copied onto the GS1 data before parsing.
        /// </summary>
        public class LanroNixBarcodeController : SboProvider, IBarcodeController
        {
            private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

            public static class IDs
            {
                public const string ExtCode = "TRTBCC";
            }

            public LanroNixBarcodeController()
                : base()
            {
            }

            public TordeniaDictionary<string, TordeniaParameterValue> Parameters { get; set; }

            public bool ValidateSSCC { get { return false; } }

            /// <summary>
            /// Makes sure a container and a GS1 data object exist. Only for a non-empty scan does
            /// it let a standard GS1 controller, sharing this provider's connection, fill the
            /// container. A null or empty scan returns the prepared container unchanged.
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
                    {
                        s_log.DebugFormat("Parsing bar code with standard GS1 controller.");
                    }
                    barcodeContainer = new GS1BarcodeController() { Connection = this.Connection }.GetSerialNumber(scannedValue, barcodeContainer);
                }
                return barcodeContainer;
            }

            /// <summary>
            /// Prepares the container the same way as GetSerialNumber, then tries the item%quantity
            /// format first. A returned parse error is thrown as a FensanixException. When the scan
            /// was not recognised as an item-quantity code, the untrimmed original goes to the GS1
            /// controller. So 'A100%12.5' is handled here, while a plain GS1 string is parsed
            /// there.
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
                {
                    s_log.DebugFormat("Bar code scanned: {0}", scannedValue);
                }

                if (!string.IsNullOrEmpty(scannedValue))
                {
                    bool isItemQuantityBarcode = false;
                    // Set before any parsing so the GS1 data object carries this controller's
                    // fixed false value.
                    barcodeContainer.GS1DataObject.ValidateSSCC = this.ValidateSSCC;
                    // The scan is trimmed here so surrounding whitespace does not end up in the
                    // item code or the quantity.
                    FensanixError error = this.ParseElementString(scannedValue.Trim(), barcodeContainer, out isItemQuantityBarcode);
                    if (error != null)
                        throw new FensanixException(error);

                    if (!isItemQuantityBarcode)
                    {
                        if (s_log.IsDebugEnabled)
                        {
                            s_log.DebugFormat("Parsing bar code with standard GS1 controller.");
                        }
                        barcodeContainer = new GS1BarcodeController() { Connection = this.Connection }.GetScannedData(scannedValue, forceGS1_128, barcodeContainer);
                    }
                }
                return barcodeContainer;
            }

            #region private methods

            /// <summary>
            /// Recognises one '%' between item code and quantity. The text is run through
            /// BarcodeHelper.StripSpecialCharacters and split on '%'. With two parts, the first
            /// becomes ItemCode. If the second parses as digits with an optional '.', it becomes
            /// NetWeightPound2 and sets the flag. Example: 'A100%12.5' gives ItemCode 'A100' and
            /// 12.5. 'A100%1,5' still sets ItemCode but not the quantity, so the flag stays false
            /// and the scan later goes to GS1 parsing.
            /// </summary>
            private FensanixError ParseElementString(String elementString, BarcodeContainer barcodeContainer, out bool isItemQuantityBarcode)
            {
                isItemQuantityBarcode = false;
                Validate.IsNotNullOrEmpty(elementString, "elementString");
                Validate.IsNotNull(barcodeContainer, "barcodeContainer");
                Validate.IsNotNull(barcodeContainer.GS1DataObject, "barcodeContainer.GS1DataObject");

                List<FensanixError> errors = new List<FensanixError>();

                // Only strings containing '%' can be in this format, so every other string returns
                // no error and a false flag at once.
                if (!elementString.Contains("%")) return null;
                bool strippedSpecialCharacters = false;
                elementString = BarcodeHelper.StripSpecialCharacters(elementString, false, out strippedSpecialCharacters);

                if (elementString.Length > 0)
                {
                    string[] parts = elementString.Split(new char[] { '%' });
                    // Exactly one '%' is required. Any other count, such as 'A%B%1', is treated as
                    // not this format, without an error.
                    if (parts.Length != 2) return null;
                    string itemCodeValue = parts[0];
                    string itemQuantityValue = parts[1];

                    barcodeContainer.ItemCode = itemCodeValue;
                    var provider = new NumberFormatInfo();
                    // A fixed '.' separator makes the quantity parse the same under any thread
                    // culture. '12.5' is 12.5 even where the culture uses a decimal comma.
                    provider.NumberDecimalSeparator = ".";
                    decimal test;
                    // TryParse is only a check; the stored value is converted again, to double,
                    // with the same format.
                    if (decimal.TryParse(itemQuantityValue, System.Globalization.NumberStyles.AllowDecimalPoint, provider, out test))
                    {
                        barcodeContainer.GS1DataObject.NetWeightPound2 = Convert.ToDouble(itemQuantityValue, provider);
                        isItemQuantityBarcode = true;
                    }
                    else
                    {
                        s_log.DebugFormat("Can not parse barcode: {0}", itemQuantityValue);
                    }

                }

                if (errors.Count == 0)
                {
                    return null;
                }
                // A single error is returned as it is. Several errors are wrapped as inner errors
                // under one InvalidBarcode error.
                if (errors.Count == 1)
                {
                    return errors[0];
                }
                else
                {
                    FensanixError error = Fensanix.Foundation.GS1.FensanixErrors.InvalidBarcode(s_log);
                    for (int i = 0; i < errors.Count; i++)
                    {
                        error.InnerErrors.Add(errors[i]);
                    }
                    return error;
                }
            }

            #endregion
        }
    }

    namespace Extensions.Interfacing
    {
        #region TordeniaAdvanceShippingNoticeInterfaceEVBERA

        /// <summary>
        /// Imports shipping-notice CSV files. Each file has a header line, and every line must have
        /// exactly 11 fields. Values are read by fixed position rather than by header name.
        /// </summary>
        public class TordeniaAdvanceShippingNoticeInterfaceLanroNix : ITordeniaAdvanceShippingNoticeInterface
        {
            private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

            public static class IDs
            {
                public const string ExtCode = "TT_ASN";
            }

            public static class Defs
            {
                public const char FIELDSEPERATOR = ',';
                public const string DateTimeFormat = "yyyyMMdd";
                public static Encoding LanroNixFileEncoding = Encoding.UTF8;
                /// <summary>
                /// Applies to the header; data lines must then match the header's field count.
                /// </summary>
                public const int NumberofColumns = 11;

                public static class Positions
                {
                    /// <summary>
                    /// Field indexes within each split line. Values are read only by these
                    /// positions, so header names matter only in that they must be distinct after
                    /// trimming.
                    /// </summary>
                    public const int PO_NUMBER = 0;  //UF2
                    public const int ITEMCODE_COL_NAME = 1;
                    public const int Vendor_COL_NAME = 2;
                    public const int NAME_NUM_COL_NAME = 3;
                    public const int INVOICE_NUMBER_COL_NAME = 4;
                    public const int DATE_COL_NAME = 5;
                    public const int NUMBER_PCS_COL_NAME = 6; //QTY PER UOM
                    public const int LENGTH_COL_NAME = 7;   //UF1
                    public const int QUANTITY_COL_NAME = 8;
                    public const int PRICE_COL_NAME = 9;
                    public const int INVOICE_TOTAL_COL_NAME = 10;
                }
            }
            /// <summary>
            /// Distinct PO numbers and item codes from the last parsed file, in first-seen order.
            /// They are reset at the start of each parse and read by MakeASNBookingFromInfoList to
            /// build the PO-line query.
            /// </summary>
            List<string> poNumbers;
            List<string> itemCodes;

            /// <summary>
            /// Returns the files in inputPath whose names match ASN*.csv, without searching
            /// subdirectories.
            /// </summary>
            public string[] GetFiles(string inputPath)
            {
                List<string> files = new List<string>();
                files.AddRange(
                    System.IO.Directory.GetFiles(inputPath, "ASN*.csv"
                    ));

                return files.ToArray();
            }

            /// <summary>
            /// Checks that the file exists, then parses and books it. Any failure is logged and
            /// rethrown, so the caller gets either the created document references or an exception.
            /// </summary>
            public List<DocumentRef> ImportAdvanceShippingNotice(string filePath, TordeniaDbConnection conn)
            {
                List<DocumentRef> docRefs = null;
                if (!System.IO.File.Exists(filePath))
                {
                    throw new FensanixException(Fensanix.Sbo.Logex.Data.FensanixErrors.FileNotFound(s_log, filePath));
                }
                try
                {
                    docRefs = InterfaceImport_ASN_EXCEL(filePath, conn);
                }
                catch (Exception ex)
                {
                    s_log.Error(ex);
                    throw ex;
                }
                return docRefs;
            }

            /// <summary>
            /// Reads the whole file and takes the first non-blank line as the header. Each later
            /// non-blank line becomes a TordeniaAdvanceShippingNotice. A malformed line throws
            /// before booking begins, so nothing from that file is booked.
            /// </summary>
            private List<DocumentRef> InterfaceImport_ASN_EXCEL(string filePath, TordeniaDbConnection conn)
            {
                try
                {
                    Dictionary<string, int> columnIndexes = new Dictionary<string, int>();

                    string[] headerColumns = null;

                    string[] fileLines = System.IO.File.ReadAllLines(filePath);

                    // Starts at -1 because both loops pre-increment. After the header loop it
                    // points at the header line, so the data loop continues from the next line.
                    int lineNumber = -1;

                    //ignore possible empty lines, pick first non-empty line as header line
                    while (++lineNumber < fileLines.Length)
                    {
                        // Lines containing only whitespace count as blank and are skipped before
                        // the header.
                        if (!string.IsNullOrEmpty(fileLines[lineNumber].Trim()))
                        {
                            headerColumns = SplitCsvLine(fileLines[lineNumber]);
                            break;
                        }
                    }

                    if (headerColumns == null)
                    {
                        // Reached when the file has no lines or every line is blank.
                        throw new Exception("File is empty !");
                    }

                    if (headerColumns.Length != Defs.NumberofColumns)
                    {
                        throw new Exception("File doesn't have right amount of columns");
                    }

                    for (int i = 0; i < headerColumns.Length; i++)
                    {
                        // Spaces, tabs and both quote styles are trimmed. Add throws if two header
                        // names are equal after trimming.
                        headerColumns[i] = headerColumns[i].Trim(new char[] { ' ', '\t', '"', '\'' });
                        columnIndexes.Add(headerColumns[i], i);
                    }

                    List<TordeniaAdvanceShippingNotice> asnInfos = new List<TordeniaAdvanceShippingNotice>();
                    poNumbers = new List<string>();
                    itemCodes = new List<string>();

                    int lineCounter = 0;

                    while (++lineNumber < fileLines.Length)
                    {
                        try
                        {
                            lineCounter++;
                            TordeniaAdvanceShippingNotice asnLine = new TordeniaAdvanceShippingNotice();
                            // Blank data lines are skipped without error anywhere in the file.
                            if (string.IsNullOrEmpty(fileLines[lineNumber].Trim()))
                            {
                                continue;
                            }
                            
                            string[] lineSplit = SplitCsvLine(fileLines[lineNumber]);

                            // Example: a data line with 10 fields under an 11-field header fails,
                            // and the message gives its 1-based line number in the file.
                            if (lineSplit.Length != headerColumns.Length)
                            {
                                throw new Exception(string.Format("Line {0}: number of columns ({1}) doesn't match header ({2})", lineNumber + 1, lineSplit.Length, headerColumns.Length));
                            }

                            for (int i = 0; i < headerColumns.Length; i++)
                            {
                                lineSplit[i] = lineSplit[i].Trim(new char[] { ' ', '\t', '"', '\'' });
                            }

                            // UF2 holds the PO number, which is later matched against the PO
                            // line's DocNum.
                            asnLine.UF2 = lineSplit[Defs.Positions.PO_NUMBER];
                            if (!poNumbers.Contains(lineSplit[Defs.Positions.PO_NUMBER]))
                            {
                                poNumbers.Add(lineSplit[Defs.Positions.PO_NUMBER]);
                            }

                            asnLine.ItemCode = lineSplit[Defs.Positions.ITEMCODE_COL_NAME];
                            if (!itemCodes.Contains(lineSplit[Defs.Positions.ITEMCODE_COL_NAME]))
                            {
                                itemCodes.Add(lineSplit[Defs.Positions.ITEMCODE_COL_NAME]);
                            }

                            // The pieces count becomes QuantityPerUom. The price that follows is
                            // optional: empty gives 0, otherwise it is parsed with currency style
                            // in the current culture, so '1,234.50' under en-US gives 1234.5.
                            asnLine.QuantityPerUom = Convertor.ConvertToDouble(lineSplit[Defs.Positions.NUMBER_PCS_COL_NAME]);
                            
                            //unitPrice is optional
                            if (string.IsNullOrEmpty(lineSplit[Defs.Positions.PRICE_COL_NAME]))
                                asnLine.UnitPrice = 0;
                            else
                                asnLine.UnitPrice = Convertor.ConvertToDouble(decimal.Parse(lineSplit[Defs.Positions.PRICE_COL_NAME], System.Globalization.NumberStyles.Currency));
                            
                            // UF1 keeps the length column as raw text, without converting it to a
                            // number.
                            asnLine.UF1 = lineSplit[Defs.Positions.LENGTH_COL_NAME];
                            asnLine.InventoryQuantity = Convertor.ConvertToDouble(lineSplit[Defs.Positions.QUANTITY_COL_NAME]);

                            asnInfos.Add(asnLine);
                        }
                        catch (Exception ex)
                        {
                            throw ex;
                        }
                    }
                    // Booking starts only after every line has parsed. The date, vendor, name,
                    // invoice and invoice-total columns are not read.
                    return MakeASNBookingFromInfoList(asnInfos, filePath, conn, true);
                }
                catch (Exception ex)
                {
                    s_log.Error(ex.Message);
                    throw ex;
                }
            }

            /// <summary>
            /// Splits one line on commas outside double quotes. A quoted field keeps its quotes and
            /// any doubled inner quotes, which the caller trims afterwards. Example: 'A,"B,C",D'
            /// gives A, "B,C" and D.
            /// </summary>
            private static string[] SplitCsvLine(string input)
            {
                var pattern = @"(?:^|,)(""(?:[^""]+|"""")*""|[^,]*)";
                var regexOptions = RegexOptions.Compiled;
                var regex = new Regex(pattern, regexOptions);
                var fieldList = new List<string>();
                string field = null;
                foreach (Match match in regex.Matches(input))
                {
                    field = match.Value;
                    if (field.Length == 0)
                    {
                        fieldList.Add(String.Empty);
                    }
                    fieldList.Add(field.TrimStart(','));
                }
                return fieldList.ToArray();
            }

            /// <summary>
            /// Books the parsed lines inside one TransactionScope. Item infos are fetched once for
            /// the distinct item codes, and one group id is drawn for the file. PO lines are loaded
            /// once for the collected PO numbers and item codes. Each line with an item code must
            /// match exactly one loaded PO line; otherwise an exception disposes the scope without
            /// Complete, rolling back whatever enlisted in it. Lines with an empty item code
            /// produce no record and no reference.
            /// </summary>
            List<DocumentRef> MakeASNBookingFromInfoList(List<TordeniaAdvanceShippingNotice> asnInfos, string filePath, TordeniaDbConnection conn, bool checkOnItriCorrectness)
            {
                List<DocumentRef> docRefs = new List<DocumentRef>();
                string queryPOLine = null;

                using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    TordeniaAdvanceShippingNoticeProvider tordeniaASNProvider = new TordeniaAdvanceShippingNoticeProvider(conn);
                    TordeniaItemAllConnectionsProvider iacProv = new TordeniaItemAllConnectionsProvider(conn);
                    TordeniaItemTransactionalInfoProvider itiProv = new TordeniaItemTransactionalInfoProvider(conn);

                    Dictionary<string, TordeniaItemInfo> iaccache = new Dictionary<string, TordeniaItemInfo>();

                    // Keyed by item code; a code missing from this result is rejected as incorrect
                    // below.
                    iaccache = iacProv.GetCachedItemInfoInDictionary(asnInfos.Select(a => a.ItemCode).Distinct().ToList());

                    // One group id is shared by every notice record from this file and stored in
                    // GroupBy.
                    int groupId = tordeniaASNProvider.GetNextGroupById();

                    // Depends on poNumbers and itemCodes having been filled by parsing this same
                    // file.
                    queryPOLine = SboCommands.GetPurchaseOrderLinesOnDocumentLineRefs(poNumbers, itemCodes, conn.DbCultureInfo);
                    DataSet dsPOLine = null;
                    using (ISboRecordset rsPOLine = SboRecordsetHelper.RunQuery(s_log, queryPOLine, conn))
                    {

                        // An empty result rejects the whole file.
                        if (rsPOLine.RecordCount == 0)
                        {
                            throw new FensanixException(string.Format("No PO lines found. File will not be processed."));
                        }
                        // Copied into a DataSet so the recordset can be disposed before the
                        // per-line lookups.
                        dsPOLine = SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, rsPOLine);
                    }


                    foreach (TordeniaAdvanceShippingNotice asnInfo in asnInfos)
                    {
                        DocumentRef docRef = null;

                        if (!string.IsNullOrEmpty(asnInfo.ItemCode))
                        {
                            if (!iaccache.ContainsKey(asnInfo.ItemCode))
                            {
                                throw new FensanixException(string.Format("Itemcode {0} is not correct", asnInfo.ItemCode));
                            }
                            TordeniaItemInfo itemInfo = iaccache[asnInfo.ItemCode];

                            // Single quotes are doubled because the values go into a DataTable
                            // filter expression, so a PO number 12'3 becomes '12''3'.
                            DataRow[] dr = dsPOLine.Tables[0].Select(string.Format("{0} = '{1}' AND {2} = '{3}'",
                            "DocNum",
                            asnInfo.UF2.Replace("'", "''"),
                            "ItemCode",
                            asnInfo.ItemCode.Replace("'", "''")));

                            DataRow drASN = null;

                            // Zero matches and several matches both reject the file, so each PO
                            // number and item code pair must identify exactly one loaded PO line.
                            if (dr.Length < 1)
                            {
                                throw new FensanixException(string.Format("No PO lines found for DocNum: '{0}' and ItemCode: '{1}'. File will not be processed.", asnInfo.UF2, asnInfo.ItemCode));
                            }
                            else if (dr.Length > 1)
                            {
                                throw new FensanixException(string.Format("Duplicate record found.  DocNum: '{0}'. ItemCode: '{1}'. File will not be processed.", asnInfo.UF2, asnInfo.ItemCode));
                            }

                            drASN = dr[0];
                            using (TordeniaAdvanceShippingNotice asn = tordeniaASNProvider.GetNewBO())
                            {
                                // Base entry, line and type link the record to the matched PO
                                // line. The card code below also comes from that line, not from
                                // the file.
                                asn.BaseEntry = Convertor.ConvertToInt32Nullable(drASN["DocEntry"]);
                                asn.BaseLine = Convertor.ConvertToInt32Nullable(drASN["LineNum"]);
                                asn.BaseType = drASN["ObjType"].ToString();
                                asn.UF1 = asnInfo.UF1;
                                asn.QuantityPerUom = asnInfo.QuantityPerUom;
                                asn.InventoryQuantity = asnInfo.InventoryQuantity;
                                asn.GroupBy = groupId;

                                asn.ItemCode = asnInfo.ItemCode;
                                asn.CardCode = drASN["CardCode"].ToString();
                                asn.UnitPrice = asnInfo.UnitPrice;

                                // AddBO's return value is converted to an int and wrapped with the
                                // fixed type TORDENIA_ASND.
                                docRef = new DocumentRef("TORDENIA_ASND", Convert.ToInt32(tordeniaASNProvider.AddBO(asn)));
                            }

                                docRefs.Add(docRef);
                        }
                    }

                    // Called only after every line has been added, so the file is committed as a
                    // whole.
                    scope.Complete();
                }

                return docRefs;
            }

        }
        #endregion
    }
}
