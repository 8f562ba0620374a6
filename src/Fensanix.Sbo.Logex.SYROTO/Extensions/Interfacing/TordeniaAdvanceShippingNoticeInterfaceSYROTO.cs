/*
 * Imports advance shipping notice files into TORDENIA ASN records, each linked to a purchase order
 * line. ImportAdvanceShippingNotice checks that the file exists and picks a parser by extension:
 * delimited .csv files with a named header row, or tab-separated .txt files whose lines are typed
 * by a leading record code. Both parsers turn each detail line into an info object and hand the
 * whole list to MakeASNBookingFromInfoList. That method resolves document numbers to entries,
 * loads the order lines and supplier names, and validates each record. It then resolves batch and
 * pallet keys and adds one ASN business object per record, all inside one transaction scope and
 * under one shared group id. Only the CSV path requires the batch, second batch and best-before
 * data to match exactly what the item tracks.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Extensions.Interfacing;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.SYROTO.DataObjects;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Transactions;
using FensanixErrors = Fensanix.Sbo.Logex.Data.FensanixErrors;

namespace Fensanix.Sbo.Logex.SYROTO.Extensions.Interfacing
{
    /// <summary>Recieves ASN messages from SYROTO.
    /// </summary>
    public class TordeniaAdvanceShippingNoticeInterfaceSYROTO : ITordeniaAdvanceShippingNoticeInterface
    {
        /// <summary>
        /// Defines the <see cref="IDs" />
        /// </summary>
        public static class IDs
        {
            /// <summary>
            /// Defines the ExtCode
            /// </summary>
            public const String ExtCode = "SYROTO_ASI";
        }

        /// <summary>
        /// Defines the <see cref="Defs" />
        /// </summary>
        public static class Defs
        {
            /// <summary>
            /// The LineIdHeader
            /// </summary>
            public const String LineIdHeader = "H";

            /// <summary>
            /// The LineId3
            /// </summary>
            public const String LineId3 = "D2";

            /// <summary>
            /// The LineId7
            /// </summary>
            public const String LineId7 = "D6";

            /// <summary>
            /// The DateTimeFormat
            /// </summary>
            public const String DateTimeFormat = "yyyyMMdd";
            /// <summary>
            /// The InvoiceNumberCSVField
            /// </summary>
            public const String InvoiceNumberCSVField = "InvoiceNumber";
            /// <summary>
            /// Field separator for .txt files; every line is split on tabs only, so fields may
            /// contain commas or semicolons.
            /// </summary>
            public const Char TAB_SEPERATOR = '\t';
            /// <summary>
            /// Encoding for reading .txt files; the CSV path reads with the File.ReadAllLines
            /// default instead. Being a static, non-readonly field, a change here affects every
            /// later .txt import in the process.
            /// </summary>
            public static Encoding SYROTOFileEncoding = Encoding.UTF8;

            /// <summary>
            /// Defines the Positions
            /// </summary>
            public static class Positions
            {
                /// <summary>
                /// The LINE_ID
                /// </summary>
                public const int LINE_ID = 0;

                /// <summary>
                /// The SUPPLIER_PALLET_ID
                /// </summary>
                public const int SUPPLIER_PALLET_ID = 6;

                /// <summary>
                /// The DOC_NUM
                /// </summary>
                public const int DOC_NUM = 3;

                /// <summary>
                /// The LINE_NUM
                /// </summary>
                public const int LINE_NUM = 4;

                /// <summary>
                /// The ITEM_CODE
                /// </summary>
                public const int ITEM_CODE = 6;

                /// <summary>
                /// The QUANTITY
                /// </summary>
                public const int QUANTITY = 1;

                /// <summary>
                /// The BATCH
                /// </summary>
                public const int BATCH = 11;

                /// <summary>
                /// The BBD
                /// </summary>
                public const int BBD = 13;

                /// <summary>
                /// The INVOICE_NUMBER
                /// </summary>
                public const int INVOICE_NUMBER = 6;
            }
        }

        /// <summary>
        /// Defines the s_log
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The GetFiles
        /// </summary>
        /// <param name="inputPath">The inputPath<see cref="String"/></param>
        /// <returns>The <see cref="String[]"/></returns>
        public string[] GetFiles(string inputPath)
        {
            // Collects .csv matches first, then .txt matches; the order within one extension is
            // whatever Directory.GetFiles returns.
            List<string> result = new List<string>();
            // With a three-letter extension pattern, Directory.GetFiles also matches longer
            // extensions that start with it, such as a.csvx; ImportAdvanceShippingNotice then
            // takes the last three characters, "svx", and returns null for that file.
            result.AddRange(Directory.GetFiles(inputPath, "*.csv"));
            result.AddRange(Directory.GetFiles(inputPath, "*.txt"));

            return result.ToArray();
        }

        /// <summary>
        /// Defines the filePath
        /// </summary>
        /// <param name="filePath">The filePath<see cref="String"/></param>
        /// <param name="conn">The conn<see cref="TordeniaDbConnection"/></param>
        /// <returns>The <see cref="List{DocumentRef}"/></returns>
        public List<DocumentRef> ImportAdvanceShippingNotice(String filePath, TordeniaDbConnection conn)
        {
            // Stays null when the extension is neither txt nor csv, so callers get null rather
            // than an empty list for such a file.
            List<DocumentRef> docRefs = null;
            if (!File.Exists(filePath))
            {
                throw new FensanixException(FensanixErrors.FileNotFound(s_log, filePath));
            }

            // The last three characters, lower-cased with the invariant culture, choose the
            // parser: "ASN.TXT" gives "txt".
            String type = (filePath.Substring(filePath.Length - 3)).ToLower(CultureInfo.InvariantCulture);
            try
            {
                switch (type)
                {
                    case "txt":
                        docRefs = this.ImportAdvanceShippingNoticeTXT(filePath, conn);
                        break;
                    case "csv":
                        docRefs = this.ImportAdvanceShippingNoticeCSV(filePath, conn);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                // Any parser or booking exception is logged with the full exception object and
                // rethrown to the caller.
                s_log.Error(e);
                throw e;
            }

            return docRefs;
        }

        /// <summary>
        /// The ImportAdvanceShippingNoticeCSV
        /// </summary>
        /// <param name="filePath">The filePath<see cref="string"/></param>
        /// <param name="conn">The conn<see cref="TordeniaDbConnection"/></param>
        /// <returns>The <see cref="List{DocumentRef}"/></returns>
        private List<DocumentRef> ImportAdvanceShippingNoticeCSV(string filePath, TordeniaDbConnection conn)
        {
            try
            {
                // Maps each trimmed header name to its column index; records are read by name, so
                // the column order in the file may vary.
                Dictionary<String, int> dictHeaderPositions = new Dictionary<String, int>();
                string[] headerTokens = null;

                String[] lines = File.ReadAllLines(filePath);

                // Set from the header line and then applied unchanged to every data line, so
                // header and data must use the same quoting style.
                bool lineQouted = true;
                int iLine = -1;
                // Skips leading blank lines; iLine is left on the header line so that the data
                // loop below resumes right after it.
                while (++iLine < lines.Length)
                {
                    if (!String.IsNullOrEmpty(lines[iLine].Trim()))
                    {
                        // Tries quote-separator-quote first: "DocNum","BaseLine" splits into
                        // '"DocNum' and 'BaseLine"', whose outer quotes are trimmed later. More
                        // than one token means the file is treated as quoted.
                        headerTokens = lines[iLine].Split(new String[] { "\",\"", "','", "\";\"", "';'" }, StringSplitOptions.None);
                        if (headerTokens.Length > 1)
                        {
                            break;
                        }

                        // A single token means no quoted separator was found, as in
                        // DocNum;BaseLine, so the header is split again on bare commas and
                        // semicolons, both accepted in the same line.
                        lineQouted = false;
                        headerTokens = lines[iLine].Split(new char[] { ',', ';' });
                        break;
                    }
                }

                // Still null only when the file has no lines or every line is blank.
                if (headerTokens == null)
                {
                    throw new Exception("File is empty !");
                }

                // Trims spaces, tabs and both quote kinds from each name; Dictionary.Add throws if
                // two header names are equal after trimming.
                for (int i = 0; i < headerTokens.Length; ++i)
                {
                    headerTokens[i] = headerTokens[i].Trim(new Char[] { ' ', '\t', '"', '\'' });
                    dictHeaderPositions.Add(headerTokens[i], i);
                }

                List<TordeniaAdvanceShippingNoticeInfoSYROTO> asnInfos = new List<TordeniaAdvanceShippingNoticeInfoSYROTO>();

                // Continues from the line after the header; the pre-increment keeps iLine on the
                // current line for the error message.
                while (++iLine < lines.Length)
                {
                    TordeniaAdvanceShippingNoticeInfoSYROTO info = new TordeniaAdvanceShippingNoticeInfoSYROTO();

                    if (String.IsNullOrEmpty(lines[iLine].Trim()))
                    {
                        continue;
                    }

                    // Uses the splitting mode detected from the header; in a quoted file, a data
                    // line without quoted separators yields one token and fails the column-count
                    // check.
                    string[] tokens = (lineQouted ? (lines[iLine].Split(new String[] { "\",\"", "','", "\";\"", "';'" }, StringSplitOptions.None)) : (lines[iLine].Split(new char[] { ',', ';' })));
                    // Every non-blank data line must have exactly as many fields as the header;
                    // the reported line number is 1-based (iLine + 1).
                    if (tokens.Length != headerTokens.Length)
                    {
                        throw new Exception(String.Format("Line {0}: number of columns ({1}) doesn't match header ({2})", iLine + 1, tokens.Length, headerTokens.Length));
                    }

                    for (int i = 0; i < headerTokens.Length; ++i)
                    {
                        tokens[i] = tokens[i].Trim(new Char[] { ' ', '\t', '"', '\'' });
                    }

                    // DocNum, BaseLine, ItemCode, Quantity and the InvoiceNumber column are
                    // required: a missing header name makes the dictionary indexer throw
                    // KeyNotFoundException and aborts the whole file.
                    info.DocNum = tokens[dictHeaderPositions["DocNum"]];
                    // Every record gets the fixed base type "22", the same value passed when an
                    // order line is reported missing.
                    info.BaseType = "22";
                    info.BaseLine = Convertor.ConvertToInt32(tokens[dictHeaderPositions["BaseLine"]]);
                    info.ItemCode = tokens[dictHeaderPositions["ItemCode"]];
                    info.Quantity = Convertor.ConvertToDouble(tokens[dictHeaderPositions["Quantity"]]);
                    info.InvoiceNumber = tokens[dictHeaderPositions[Defs.InvoiceNumberCSVField]];

                    // Optional columns: an absent column leaves the property null, and an empty
                    // value is stored as null too, so the later IsNullOrEmpty checks treat both
                    // alike.
                    if (dictHeaderPositions.ContainsKey("BatchNumber"))
                    {
                        info.BatchNumber = string.IsNullOrEmpty(tokens[dictHeaderPositions["BatchNumber"]].ToString()) ? null : tokens[dictHeaderPositions["BatchNumber"]].ToString();
                    }

                    if (dictHeaderPositions.ContainsKey("InternalBatchNumber"))
                    {
                        info.BatchNumber2 = string.IsNullOrEmpty(tokens[dictHeaderPositions["InternalBatchNumber"]].ToString()) ? null : tokens[dictHeaderPositions["InternalBatchNumber"]].ToString();
                    }

                    // The best-before date must be exactly eight digits in yyyyMMdd form; any
                    // other text, including an empty field or an absent column, silently leaves
                    // BestBeforeDate null.
                    DateTime bbd;
                    if (dictHeaderPositions.ContainsKey("BestBeforeDate") &&
                        DateTime.TryParseExact(tokens[dictHeaderPositions["BestBeforeDate"]], Defs.DateTimeFormat, null, DateTimeStyles.None, out bbd))
                    {
                        info.BestBeforeDate = bbd;
                    }

                    if (dictHeaderPositions.ContainsKey("SupplierLogisticUnitID"))
                    {
                        info.SupplierPalletNumber = string.IsNullOrEmpty(tokens[dictHeaderPositions["SupplierLogisticUnitID"]].ToString()) ? null : tokens[dictHeaderPositions["SupplierLogisticUnitID"]].ToString();
                    }

                    asnInfos.Add(info);
                }

                // Passing true makes each record's batch, second batch and best-before data match
                // exactly what the item tracks.
                return this.MakeASNBookingFromInfoList(asnInfos, filePath, conn, true);
            }
            catch (Exception e)
            {
                s_log.Error(e.Message);
                throw e;
            }
        }

        /// <summary>
        /// The ImportAdvanceShippingNoticeTXT
        /// </summary>
        /// <param name="filePath">The filePath<see cref="string"/></param>
        /// <param name="conn">The conn<see cref="TordeniaDbConnection"/></param>
        /// <returns>The <see cref="List{DocumentRef}"/></returns>
        private List<DocumentRef> ImportAdvanceShippingNoticeTXT(string filePath, TordeniaDbConnection conn)
        {
            try
            {
                List<TordeniaAdvanceShippingNoticeInfoSYROTO> asnInfos = new List<TordeniaAdvanceShippingNoticeInfoSYROTO>();
                // Reads with the configured encoding; a blank line splits into one empty token and
                // falls to the default case.
                string[] lines = File.ReadAllLines(filePath, Defs.SYROTOFileEncoding);

                // Carried state: the most recent H line sets the invoice number and the most
                // recent D2 line sets the supplier pallet number for every D6 line that follows,
                // until another H or D2 line replaces them.
                string supplierPalletNumber = null;
                string invoiceNumber = null;

                for (int i = 0; i < lines.Length; i++)
                {
                    // Field indexes come from Defs.Positions, and index 6 means a different field
                    // per record type: invoice number on H, pallet id on D2, item code on D6.
                    // Lines with any other leading code are ignored.
                    string[] tokens = lines[i].Split(Defs.TAB_SEPERATOR);
                    string lineID = tokens[Defs.Positions.LINE_ID].Trim();
                    switch (lineID)
                    {
                        case Defs.LineIdHeader:
                            invoiceNumber = tokens[Defs.Positions.INVOICE_NUMBER].Trim();
                            break;
                        case Defs.LineId3:
                            supplierPalletNumber = tokens[Defs.Positions.SUPPLIER_PALLET_ID].Trim();
                            break;
                        case Defs.LineId7:
                            TordeniaAdvanceShippingNoticeInfoSYROTO info = new TordeniaAdvanceShippingNoticeInfoSYROTO();

                            // A D6 line needs at least 14 tab-separated fields because the
                            // best-before date is read from index 13.
                            info.DocNum = tokens[Defs.Positions.DOC_NUM].Trim();
                            int lineId;
                            int.TryParse(tokens[Defs.Positions.LINE_NUM].Trim(), out lineId);
                            info.BaseLine = Convertor.ConvertToInt32(tokens[Defs.Positions.LINE_NUM].Trim());
                            info.BaseType = "22";
                            info.ItemCode = tokens[Defs.Positions.ITEM_CODE].Trim();
                            info.Quantity = Convertor.ConvertToDouble(tokens[Defs.Positions.QUANTITY].Trim());
                            // The batch number is always taken, possibly as an empty string; this
                            // format never supplies a second batch number.
                            info.BatchNumber = tokens[Defs.Positions.BATCH].Trim();
                            info.BatchNumber2 = null;
                            DateTime bbd;
                            if (DateTime.TryParseExact(tokens[Defs.Positions.BBD].Trim(), Defs.DateTimeFormat, null, DateTimeStyles.None, out bbd))
                            {
                                info.BestBeforeDate = bbd;
                            }

                            // Empty carried values become null, so D6 lines before any H or D2
                            // line, or after one with a blank field, carry no invoice or pallet
                            // number.
                            info.SupplierPalletNumber = string.IsNullOrEmpty(supplierPalletNumber) ? null : supplierPalletNumber;
                            info.InvoiceNumber = string.IsNullOrEmpty(invoiceNumber) ? null : invoiceNumber;
                            asnInfos.Add(info);
                            break;
                        default:
                            break;
                    }
                }

                // Passing false skips the exact batch and best-before match against the item;
                // transactional info is still resolved only for values the item tracks.
                return this.MakeASNBookingFromInfoList(asnInfos, filePath, conn, false);
            }
            catch (Exception e)
            {
                s_log.Error("", e);
                throw e;
            }
        }

        /// <summary>
        /// The GetPODocEntryFromDocNum
        /// </summary>
        /// <param name="docNum">The docNum<see cref="string[]"/></param>
        /// <param name="conn">The conn<see cref="TordeniaDbConnection"/></param>
        /// <returns>The <see cref="Dictionary{string, int}"/></returns>
        private Dictionary<string, int> GetPODocEntryFromDocNum(string[] docNum, TordeniaDbConnection conn)
        {
            // Builds one query for all document numbers of the file; each result row gives a
            // DocNum and its DocEntry.
            string poQuery = SboCommands.GetPurchaseOrderDocNumFromDocEntry(docNum, conn.DbCultureInfo);
            Dictionary<string, int> poDocEntries = new Dictionary<string, int>();
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, poQuery, conn))
            {
                while (!rs.EoF)
                {
                    // DocNum is read as an int and turned into a string key to match the text
                    // DocNum from the file, so a file value such as 0123 would not match key 123;
                    // Add throws if the same DocNum comes back twice.
                    poDocEntries.Add(rs.GetTypedValue<int>("DocNum").ToString(), rs.GetTypedValue<int>("DocEntry"));
                    rs.MoveNext();
                }
            }

            return poDocEntries;
        }

        /// <summary>
        /// The MakeASNBookingFromInfoList
        /// </summary>
        /// <param name="asnInfos">The asnInfos<see cref="List{TordeniaAdvanceShippingNoticeInfoSYROTO}"/></param>
        /// <param name="filePath">The filePath<see cref="string"/></param>
        /// <param name="conn">The conn<see cref="TordeniaDbConnection"/></param>
        /// <param name="checkOnItriCorrectness">The checkOnItriCorrectness<see cref="bool"/></param>
        /// <returns>The <see cref="List{DocumentRef}"/></returns>
        private List<DocumentRef> MakeASNBookingFromInfoList(List<TordeniaAdvanceShippingNoticeInfoSYROTO> asnInfos, string filePath, TordeniaDbConnection conn, bool checkOnItriCorrectness)
        {
            List<DocumentRef> createdDocumentRefs = new List<DocumentRef>();

            // Keyed by order DocEntry: it first gathers the distinct entries of the file, then is
            // filled with each order's supplier code and name.
            Dictionary<int, CardCodeInfoSYROTO> cardCodeNames = new Dictionary<int, CardCodeInfoSYROTO>();
            Collection<int> docEntries = new Collection<int>();
            string PLQuery = null;

            Dictionary<string, int> poDocEntries = new Dictionary<string, int>();
            // Every record's DocNum must be found; the indexer below throws KeyNotFoundException
            // for an unknown number before any record is added.
            poDocEntries = this.GetPODocEntryFromDocNum(asnInfos.Select(a => a.DocNum).ToArray(), conn);
            foreach (TordeniaAdvanceShippingNoticeInfoSYROTO asnInfo in asnInfos)
            {
                asnInfo.BaseEntry = poDocEntries[asnInfo.DocNum];
            }

            foreach (var l in asnInfos)
            {
                if (!cardCodeNames.ContainsKey(l.BaseEntry))
                {
                    cardCodeNames.Add(l.BaseEntry, new CardCodeInfoSYROTO());
                }
            }

            // docEntries holds each DocEntry once; its first element is the one named in the 'not
            // existing' errors.
            foreach (var l in cardCodeNames.Keys)
            {
                docEntries.Add(l);
            }

            // All business objects of the file are added inside this scope; tran.Complete is
            // reached only after the last record, so an exception from any record leaves the scope
            // uncompleted.
            using (TransactionScope tran = TordeniaDbConnection.GetNewTransactionScope())
            {
                TordeniaAdvanceShippingNoticeProvider asnProvider = new TordeniaAdvanceShippingNoticeProvider(conn);
                TordeniaItemAllConnectionsProvider itemProvider = new TordeniaItemAllConnectionsProvider(conn);
                TordeniaItemTransactionalInfoProvider transactionalInfoProvider = new TordeniaItemTransactionalInfoProvider(conn);
                TordeniaLogisticUnitIDProvider logisticUnitIDProvider = new TordeniaLogisticUnitIDProvider(conn);
                // Loads the order lines of all referenced entries in one query and keeps them in a
                // DataSet for filtering per record.
                PLQuery = SboCommands.GetPurchaseOrderLinesOnDocumentLineRefs(docEntries, conn.DbCultureInfo);

                DataSet poLinesDs;
                using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, PLQuery, conn))
                {
                    // Zero rows across all entries aborts the file; a single missing entry among
                    // several is only caught later, per record.
                    if (rs.RecordCount == 0)
                    {
                        throw new FensanixException(FensanixErrors.CannotProcessASNMessageForNotExistingDocEntries(s_log, filePath, docEntries[0]));
                    }

                    poLinesDs = SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, rs);
                }

                // Supplier code and name come from the OPOR header of each referenced entry.
                PLQuery = Fensanix.Sbo.Logex.Data.SboCommands.GetCardCodeAndNameDocEntries(docEntries, "OPOR", conn.DbCultureInfo);
                using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, PLQuery, conn))
                {
                    if (rs.RecordCount == 0)
                    {
                        throw new FensanixException(FensanixErrors.CannotProcessASNMessageForNotExistingDocEntries(s_log, filePath, docEntries[0]));
                    }

                    while (!rs.EoF)
                    {
                        CardCodeInfoSYROTO cardName = new CardCodeInfoSYROTO()
                        {
                            CardCode = rs.GetTypedValue<String>("CardCode"),
                            CardName = rs.GetTypedValue<String>("CardName")
                        };

                        // Replaces the empty placeholder for that DocEntry; an entry absent from
                        // this result keeps a null CardCode and CardName.
                        cardCodeNames[rs.GetTypedValue<int>("DocEntry")] = cardName;

                        rs.MoveNext();
                    }
                }

                // One group id is taken for the whole file and stamped on every ASN record it
                // creates.
                int groupId = asnProvider.GetNextGroupById();
                Dictionary<string, TordeniaItemInfo> processingItemInfos = new Dictionary<string, TordeniaItemInfo>();
                // Item data is loaded once per distinct item code; the lookup below throws if an
                // item code is missing from the result.
                processingItemInfos = itemProvider.GetCachedItemInfoInDictionary(asnInfos.Select(a => a.ItemCode).Distinct().ToList());

                foreach (TordeniaAdvanceShippingNoticeInfoSYROTO asnInfo in asnInfos)
                {
                    int? itemTransInfoKey = null;
                    int? logisticUnitIDkey = null;
                    string SSCC = null;
                    TordeniaItemInfo itemInfo = processingItemInfos[asnInfo.ItemCode];
                    DocumentRef createdDocumentRef = null;

                    double? numberOfItemsPerPurchaseUnit = null;

                    // Filters the loaded order lines by DocEntry and LineNum, with both values
                    // written as quoted literals in the DataTable filter expression.
                    DataRow[] poLines = poLinesDs.Tables[0].Select(String.Format("{0} = '{1}' AND {2} = '{3}'", "DocEntry", asnInfo.BaseEntry, "LineNum", asnInfo.BaseLine));
                    DataRow poLine = null;

                    if (poLines.Length < 1)
                    {
                        throw new FensanixException(FensanixErrors.CannotProcessASNMessageForNotExistingDocEntriesOrLineNums(s_log, filePath, asnInfo.BaseEntry, asnInfo.BaseLine, "22"));
                    }

                    // Every matching row is checked: a row whose UF1 equals this record's invoice
                    // number means that order line was already announced with that invoice, and
                    // the whole file is rejected.
                    for (int i = 0; i < poLines.Length; ++i)
                    {
                        poLine = poLines[i];

                        if (asnInfo.InvoiceNumber == poLine["UF1"].ToString())
                        {
                            throw new FensanixException(
                                $"Duplicate ASN-record found. File: '{filePath}'. " +
                                $"DocEntry: '{asnInfo.BaseEntry}'. LineNum: '{asnInfo.BaseLine}', " +
                                $"InvoiceNumber: '{asnInfo.InvoiceNumber}'. " +
                                $"File will not be processed.");
                        }
                    }

                    // After the duplicate check, only the first matching row supplies the item
                    // code and unit conversion.
                    poLine = poLines[0];
                    double openQuantity = Convertor.ConvertToDouble(poLine["Quantity"]);
                    // NumPerMsr from the order line is preferred; a null value falls back to the
                    // item's value below.
                    numberOfItemsPerPurchaseUnit = Convertor.ConvertToDoubleNullable(poLine["NumPerMsr"]);
                    
                    // The item code in the file must equal the order line's item code exactly, as
                    // a case-sensitive string comparison.
                    if (asnInfo.ItemCode != poLine["ItemCode"].ToString())
                    {
                        throw new FensanixException(FensanixErrors.ItemNotFoundInDocument(s_log, asnInfo.ItemCode, asnInfo.BaseType, asnInfo.BaseEntry, asnInfo.BaseLine));
                    }

                    if (checkOnItriCorrectness)
                    {
                        CheckIfItriDataIsCorrect(asnInfo, itemInfo);
                    }

                    // A transactional info key is sought only when at least one provided value
                    // (batch, second batch or best-before date) is tracked for the item; all three
                    // values are then passed to the key lookup.
                    if (((!string.IsNullOrEmpty(asnInfo.BatchNumber) && itemInfo.HasBatchnumber)
                        || (!string.IsNullOrEmpty(asnInfo.BatchNumber2) && itemInfo.HasSecondBatchNumber)
                        || (asnInfo.BestBeforeDate != null && itemInfo.HasBestBeforeDate)))
                    {
                        itemTransInfoKey = transactionalInfoProvider.GetItemTransactionalInfoKey(asnInfo.ItemCode, asnInfo.BatchNumber, asnInfo.BatchNumber2, asnInfo.BestBeforeDate);

                        // Reuses an existing key for the same item and values; otherwise
                        // GetCreateItemTransactionalInfoKey supplies one.
                        if (null == itemTransInfoKey)
                        {
                            itemTransInfoKey = transactionalInfoProvider.GetCreateItemTransactionalInfoKey(asnInfo.ItemCode, asnInfo.BatchNumber, asnInfo.BatchNumber2, asnInfo.BestBeforeDate);
                        }
                    }

                    // With a supplier pallet number the record is tied to a logistic unit: one
                    // already found for that number is reused with its SSCC, otherwise a new unit
                    // with a generated SSCC is created.
                    if (!string.IsNullOrEmpty(asnInfo.SupplierPalletNumber))
                    {
                        PLQuery = SboCommands.GetLUIDonSupplierLogisticUnitID(asnInfo.SupplierPalletNumber, conn.DbCultureInfo);
                        using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, PLQuery, conn))
                        {
                            // If several logistic units carry the same supplier number, only the
                            // first row's InternalKey is used.
                            if (rs.RecordCount > 0)
                            {
                                logisticUnitIDkey = Convertor.ConvertToInt32Nullable(rs.GetTypedValue<int?>("InternalKey"));
                            }
                        }

                        if (null == logisticUnitIDkey)
                        {
                            logisticUnitIDkey = logisticUnitIDProvider.GenerateNewLogisticUnitSSCC(asnInfo.SupplierPalletNumber, out SSCC);
                        }
                        else
                        {
                            // Any row returned by the stock query for the existing unit rejects
                            // the whole file.
                            PLQuery = SboCommands.GetCountStockOnLuid(logisticUnitIDkey.Value, conn.DbCultureInfo);
                            if (SboRecordsetHelper.RunQuery(s_log, PLQuery, conn).RecordCount > 0)
                            {
                                throw new FensanixException(FensanixErrors.CannotProcessASNMessagSupplierPalletNumberAlreadyHasStock(s_log, filePath, asnInfo.SupplierPalletNumber).ToString());
                            }

                            SSCC = logisticUnitIDProvider.GetSSCCByLUID(logisticUnitIDkey.Value);
                        }
                    }

                    // Falls back to the item's per-purchase-unit count when the order line has
                    // none, ignoring a zero value.
                    if (!numberOfItemsPerPurchaseUnit.HasValue)
                    {
                        if (itemInfo.NumberOfItemsPerPurchaseUnit != 0)
                        {
                            numberOfItemsPerPurchaseUnit = itemInfo.NumberOfItemsPerPurchaseUnit;
                        }
                    }

                    using (Fensanix.Sbo.Logex.Data.BusinessObjects.TordeniaAdvanceShippingNotice qi = asnProvider.GetNewBO())
                    {
                        qi.BaseEntry = asnInfo.BaseEntry;
                        qi.BaseType = asnInfo.BaseType;
                        qi.BaseLine = asnInfo.BaseLine;

                        qi.CardCode = cardCodeNames[asnInfo.BaseEntry].CardCode;
                        qi.CardName = cardCodeNames[asnInfo.BaseEntry].CardName;
                        if (!string.IsNullOrEmpty(asnInfo.SupplierPalletNumber))
                        {
                            qi.LUID = logisticUnitIDkey;
                            qi.SSCC = SSCC;
                        }

                        if (null != itemTransInfoKey)
                        {
                            qi.ItemTransactionalInfoKey = itemTransInfoKey;
                        }

                        // Inventory quantity is the file quantity times units per purchase unit: 5
                        // with NumPerMsr 12 gives 60. When neither the order line nor the item
                        // gives a nonzero factor, the factor is 1 and 5 stays 5.
                        qi.InventoryQuantity = asnInfo.Quantity *
                            (null != numberOfItemsPerPurchaseUnit ?
                                numberOfItemsPerPurchaseUnit.Value :
                                itemInfo.NumberOfItemsPerPurchaseUnit != 0 ?
                                    itemInfo.NumberOfItemsPerPurchaseUnit :
                                    1);

                        qi.GroupBy = groupId;
                        qi.ItemCode = asnInfo.ItemCode;
                        // The invoice number stored in UF1 is what the duplicate check compares
                        // against on later imports.
                        qi.UF1 = asnInfo.InvoiceNumber;

                        // The key returned by AddBO is converted to int and referenced under the
                        // TORDENIA_ASND type.
                        createdDocumentRef = new DocumentRef("TORDENIA_ASND", Convert.ToInt32(asnProvider.AddBO(qi)));
                    }

                    createdDocumentRefs.Add(createdDocumentRef);
                }

                // Reached only after every record of the file was added.
                tran.Complete();
            }

            return createdDocumentRefs;
        }

        /// <summary>
        /// The CheckIfItriDataIsCorrect
        /// </summary>
        /// <param name="asnInfo">The asnInfo<see cref="TordeniaAdvanceShippingNoticeInfoSYROTO"/></param>
        /// <param name="itemInfo">The itemInfo<see cref="TordeniaItemInfo"/></param>
        private static void CheckIfItriDataIsCorrect(TordeniaAdvanceShippingNoticeInfoSYROTO asnInfo, TordeniaItemInfo itemInfo)
        {
            // The item's tracking flags and the record must agree both ways: a tracked attribute
            // must be present and an untracked one absent. For example, a batch number given for
            // an item without batch tracking fails the second condition.
            if ((string.IsNullOrEmpty(asnInfo.BatchNumber) && itemInfo.HasBatchnumber)
                        || (!string.IsNullOrEmpty(asnInfo.BatchNumber) && !itemInfo.HasBatchnumber)
                        || (string.IsNullOrEmpty(asnInfo.BatchNumber2) && itemInfo.HasSecondBatchNumber)
                        || (!string.IsNullOrEmpty(asnInfo.BatchNumber2) && !itemInfo.HasSecondBatchNumber)
                        || (asnInfo.BestBeforeDate == null && itemInfo.HasBestBeforeDate)
                        || (asnInfo.BestBeforeDate != null && !itemInfo.HasBestBeforeDate))
            {
                // Conditions are tested in the order batch, second batch, best-before, so the
                // first mismatch found decides the error message.
                if (string.IsNullOrEmpty(asnInfo.BatchNumber) && itemInfo.HasBatchnumber)
                {
                    throw new FensanixException(FensanixErrors.ItemHasBatchnumberNoBatchnumberProvided(s_log, asnInfo.ItemCode, "TORDENIA_ASND").ToString());
                }

                if (!string.IsNullOrEmpty(asnInfo.BatchNumber) && !itemInfo.HasBatchnumber)
                {
                    throw new FensanixException(FensanixErrors.ItemHasNoBatchnumberBatchnumberProvided(s_log, asnInfo.ItemCode, "TORDENIA_ASND").ToString());
                }

                if (string.IsNullOrEmpty(asnInfo.BatchNumber2) && itemInfo.HasSecondBatchNumber)
                {
                    throw new FensanixException(FensanixErrors.ItemHasInternalBatchnumberNoInternalBatchnumberProvided(s_log, asnInfo.ItemCode, "TORDENIA_ASND").ToString());
                }

                if (!string.IsNullOrEmpty(asnInfo.BatchNumber2) && !itemInfo.HasSecondBatchNumber)
                {
                    throw new FensanixException(FensanixErrors.ItemHasNoInternalBatchnumberInternalBatchnumberProvided(s_log, asnInfo.ItemCode, "TORDENIA_ASND").ToString());
                }

                if (asnInfo.BestBeforeDate == null && itemInfo.HasBestBeforeDate)
                {
                    throw new FensanixException(FensanixErrors.ItemHasBBDNoBBDProvided(s_log, asnInfo.ItemCode, "TORDENIA_ASND").ToString());
                }

                if (asnInfo.BestBeforeDate != null && !itemInfo.HasBestBeforeDate)
                {
                    throw new FensanixException(FensanixErrors.ItemHasNoBBDBBDProvided(s_log, asnInfo.ItemCode, "TORDENIA_ASND").ToString());
                }

                throw new FensanixException(FensanixErrors.ItriShouldBeSetForItem(s_log, asnInfo.ItemCode, "TORDENIA_ASND").ToString());
            }
        }
    }

    /// <summary>
    /// Supplier code and name for one order DocEntry; created empty as a placeholder and replaced
    /// once the card query returns that entry.
    /// </summary>
    internal class CardCodeInfoSYROTO
    {
        public string CardCode { get; set; }
        public string CardName { get; set; }
    }
}
