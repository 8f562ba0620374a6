/*
 * Turns CSV files into move orders. GetFiles lists the candidate files in a folder.
 * ImportMoveOrder finds the first non-blank line and uses it as the header, detecting quoted or
 * plain fields separated by commas or semicolons, and maps each column name to its index. Inside
 * one transaction scope, every data row is validated and merged into an in-memory move order for
 * its source|destination warehouse pair, and serial numbers are collected under the same pair and
 * an item|itri key. Only after all rows pass are the move orders added, their serial counts
 * checked against line quantities, and the serials linked. Any exception leaves the scope
 * uncompleted, so nothing is kept.
 */
using System;
using System.IO;
using System.Linq;
using System.Transactions;
using System.Collections.ObjectModel;

using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;

using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Extensions.Interfacing {
    public class TordeniaMoveOrderInterface : ITordeniaMoveOrderInterface {


        private static ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);




        /// <summary>
        /// Only files matching TORDENIA_MO_*.csv in the given folder are picked up, and subfolders are
        /// not searched.
        /// </summary>
        public string[] GetFiles(string inputPath) {
            // Directory.GetFiles gives no guaranteed order, so callers must not rely on the files
            // being processed in name order.
            return Directory.GetFiles(inputPath, "TORDENIA_MO_*.csv");
        }

        /// <summary>
        /// Returns the document entries of the created move orders, one per distinct
        /// source|destination pair in the file. It throws before reading anything if the file does
        /// not exist.
        /// </summary>
        public Collection<int> ImportMoveOrder(string filePath, TordeniaDbConnection conn) {

            var retVal = new Collection<int>();

            var fileInfo = new FileInfo(filePath);
            if (!fileInfo.Exists) {
                throw new FensanixException(FensanixErrors.FileNotFound(s_log, filePath));
            }


            TordeniaDictionary<string, int> indexOfColumns = new TordeniaDictionary<string, int>();

            string[] colNames = null;
            
            var importLines = File.ReadAllLines(filePath);
            
            //Check header
            bool hasQuotes = true;
            // Shared by the header scan and the data loop. After the header break it points at the
            // header line, so the data loop's pre-increment starts on the line after it.
            int fileLineIdx = -1;
            while (++fileLineIdx < importLines.Length) {
                if (!string.IsNullOrEmpty(importLines[fileLineIdx].Trim())) {
                    // A quoted header is recognised by splitting on quote-delimiter-quote
                    // sequences. For example, "ItemCode","Quantity" yields two pieces whose outer
                    // quotes are trimmed below. A line that does not split this way is treated as
                    // unquoted and split on plain commas and semicolons.
                    colNames = importLines[fileLineIdx].Split(new string[] { "\",\"", "','", "\";\"", "';'" }, StringSplitOptions.None);
                    if (colNames.Length > 1) {
                        break;
                    }
                    hasQuotes = false;
                    colNames = importLines[fileLineIdx].Split(new char[] { ',', ';' });
                    break;
                }
            }

            // Set only once a non-blank line is found, so a file of blank lines or no lines ends
            // here.
            if (colNames == null) {
                throw new Exception("File is empty !");
            }

            for (int colIdx = 0; colIdx < colNames.Length; colIdx++) {
                // Removes the spaces, tabs and leftover quote characters that the delimiter split
                // leaves at the ends of each name.
                colNames[colIdx] = colNames[colIdx].Trim(new char[] { ' ', '\t', '"', '\'' });
                indexOfColumns.Add(colNames[colIdx], colIdx);
            }

            using (TransactionScope oTransactionScope = TordeniaDbConnection.GetNewTransactionScope()) {


                // Keyed as "SRC|DEST". The first row for a pair creates the order, and later rows
                // for that pair add lines to it.
                TordeniaDictionary<string, TordeniaMoveOrder> moveOrdersBySrcAndDestTordeniaWHCode = new TordeniaDictionary<string, TordeniaMoveOrder>();
                //At this moment only one MO supported per warehouse combination
                TordeniaDictionary<string, TordeniaDictionary<string, Collection<string>>> listOfSerialNumbersBySrcAndDestTordeniaWHCode = new TordeniaDictionary<string, TordeniaDictionary<string, Collection<string>>>();

                TordeniaMoveOrderProvider provider = new TordeniaMoveOrderProvider(conn);
                TordeniaItemAllConnectionsProvider tordeniaItemAllConnectionProvider = new TordeniaItemAllConnectionsProvider(conn);
                TordeniaSerialNumberProvider tordeniaSerialNumberProvider = new TordeniaSerialNumberProvider(conn);
                TordeniaSerialNumberLinkToDocumentProvider tordeniaSerialNumberLinkToDocumentProvider = new TordeniaSerialNumberLinkToDocumentProvider(conn);
                TordeniaItemTransactionalInfoProviderBase tordeniaItemTransactionalInfoProviderBase = new TordeniaItemTransactionalInfoProviderBase(conn);
                TordeniaPriorityProvider priorityProvider = new TordeniaPriorityProvider(conn);
                
                while (++fileLineIdx < importLines.Length) {
                    if (!string.IsNullOrEmpty(importLines[fileLineIdx].Trim())) {


                        // Uses the quoted or plain format decided from the header, and throws if
                        // the row's column count differs from the header's.
                        var lineValues = GetLineValues(hasQuotes, importLines, fileLineIdx, colNames);

                        string srcTordeniaWhsCode, destTordeniaWhsCode, remarks, itemCode, qualityStatusCode, srcStorageLocationCode, dstStorageLocationCode, serialNumber, batchNumber, batchNumber2;
                        double quantity;
                        DateTime dueDate;
                        DateTime? bbd;

                        GetDataFromLine(lineValues, indexOfColumns, out srcTordeniaWhsCode, out destTordeniaWhsCode, out remarks, out dueDate, out itemCode,  out qualityStatusCode, out srcStorageLocationCode, out dstStorageLocationCode,  out quantity, out serialNumber, out batchNumber, out batchNumber2, out bbd);

                        string combinationOfMoveOrderWhsCodes = srcTordeniaWhsCode + "|" + destTordeniaWhsCode;
                        if (!moveOrdersBySrcAndDestTordeniaWHCode.ContainsKey(combinationOfMoveOrderWhsCodes)) {
                            // The priority, remarks and due date come from the first row of the
                            // pair only; later rows' values for these are not used.
                            int defaultPriority = priorityProvider.GetDefaultPriority().Sequence;

                            var moveOrder = provider.CreateMoveOrder(srcTordeniaWhsCode, destTordeniaWhsCode, defaultPriority, remarks, dueDate);
                            moveOrdersBySrcAndDestTordeniaWHCode.Add(combinationOfMoveOrderWhsCodes, moveOrder);
                        }

                        var currentMoveOrder = moveOrdersBySrcAndDestTordeniaWHCode[combinationOfMoveOrderWhsCodes];

                        //find in memory item first
                        var itemInfo = tordeniaItemAllConnectionProvider.GetCachedItemInfo(itemCode);
                        if (itemInfo == null) {
                            throw new FensanixException(FensanixErrors.ItemNotFoundWithCode(s_log, itemCode));
                        }

                        // A row carrying a serial number must move exactly one unit.
                        if (!string.IsNullOrEmpty(serialNumber) && quantity != 1) {
                            throw new FensanixException(FensanixErrors.SerialNumberQuantityDoesNotMatch(s_log, itemCode, quantity, 1, null));
                        }
                        // Serial numbers are refused for moves within one warehouse and for any
                        // pair where the provider reports that no serials are needed.
                        if (!string.IsNullOrEmpty(serialNumber) && (srcTordeniaWhsCode == destTordeniaWhsCode || !tordeniaSerialNumberProvider.MoveNeedsSerialNumbers(srcTordeniaWhsCode, destTordeniaWhsCode))) {
                            throw new FensanixException(FensanixErrors.SerialNumbersCannotBeLinkedToMoveOrderWhenNoSerialNumbersNeedToBeAsked(s_log, srcTordeniaWhsCode, destTordeniaWhsCode));
                        }



                        int? itri = null;
                        
                        // When any batch, internal batch or best-before value is given, it must
                        // resolve to an existing transactional-info key. Empty strings count as
                        // absent here.
                        if (!string.IsNullOrEmpty(batchNumber) || !string.IsNullOrEmpty(batchNumber2) || bbd != null) {
                            
                            itri = tordeniaItemTransactionalInfoProviderBase.GetItemTransactionalInfoKey(itemCode, batchNumber,batchNumber2,bbd);

                            if (itri == null) {
                                throw new FensanixException(FensanixErrors.ItriNotFound(s_log, batchNumber, batchNumber2, bbd, itemCode));
                            }
                        }


                        // A serial row without an itri is refused when the item tracks batches or
                        // best-before dates, since its serials could not be tied to a specific
                        // lot.
                        if (itri == null) {
                            if (!string.IsNullOrEmpty(serialNumber)) {
                                if (itemInfo.HasBatchnumber || itemInfo.HasSecondBatchNumber || itemInfo.HasBestBeforeDate) {
                                    throw new FensanixException(FensanixErrors.ItriShouldBeSetForItem(s_log,itemCode, "TORDENIA_SENU"));
                                }
                            }
                        }

                        // Adds the quantity to the in-memory order only; nothing reaches the
                        // database until AddBO in the second phase.
                        provider.AddOrUpdateMoveOrderLineInMemory(currentMoveOrder, itemCode, itemInfo, qualityStatusCode, srcStorageLocationCode, dstStorageLocationCode, quantity, itri, null, null);


                        //Support for serial numbers from import file
                        if (!string.IsNullOrEmpty(serialNumber)) {
                            ImportMoveOrder_ListOfSerialNumbersByMoveOrder_Add(listOfSerialNumbersBySrcAndDestTordeniaWHCode, combinationOfMoveOrderWhsCodes, itemInfo, serialNumber,itri);
                        }

                    }

                }

                // The second phase runs after every row has been validated, so a bad row late in
                // the file prevents any order from being added.
                foreach (var combinationOfMoveOrderWhsCodesPiped in moveOrdersBySrcAndDestTordeniaWHCode.Keys) {

                    // AddBO's return value is taken as the new document entry, and it is used both
                    // in the result and for linking serials.
                    int baseDocumentEntry = Convert.ToInt32(provider.AddBO(moveOrdersBySrcAndDestTordeniaWHCode[combinationOfMoveOrderWhsCodesPiped]));
                    retVal.Add(baseDocumentEntry);

                    // Serial numbers are created or looked up against the source warehouse, which
                    // is the part of the key before the bar.
                    string scrTordeniaWhsCode = combinationOfMoveOrderWhsCodesPiped.Split(new char[] { '|' })[0];

                    if (listOfSerialNumbersBySrcAndDestTordeniaWHCode.ContainsKey(combinationOfMoveOrderWhsCodesPiped)) {
                        
                        foreach (var itemCodePipedItri in listOfSerialNumbersBySrcAndDestTordeniaWHCode[combinationOfMoveOrderWhsCodesPiped].Keys) {
                            
                            // Reverses the key built in
                            // ImportMoveOrder_ListOfSerialNumbersByMoveOrder_Add. For example,
                            // "A100|57" gives itri 57, while "A100|" (null itri) fails TryParse
                            // and leaves itri null.
                            string[] itemCodeItri = itemCodePipedItri.Split(new char[] { '|' });

                            string itemCode = itemCodeItri[0];
                            int? itri = null;

                            int parsedItri;
                            if (int.TryParse(itemCodeItri[1], out parsedItri)) {
                                itri = parsedItri;
                            }

                            double quantity = 0;

                            // Sums the item's lines whose itri equals the key's itri, plus lines
                            // with no itri. For key "A100|57", lines of 1 unit at itri 57 and 2
                            // units with no itri give 3. For key "A100|", only the no-itri lines
                            // count.
                            foreach (TordeniaMoveOrderLine moveOrderLine in moveOrdersBySrcAndDestTordeniaWHCode[combinationOfMoveOrderWhsCodesPiped].Lines) {
                                if (moveOrderLine.ItemCode == itemCode && (moveOrderLine.ItemTransactionalInfoKey == itri || moveOrderLine.ItemTransactionalInfoKey == null)) {
                                    quantity += moveOrderLine.Quantity;
                                }
                            }
                            var list = listOfSerialNumbersBySrcAndDestTordeniaWHCode[combinationOfMoveOrderWhsCodesPiped][itemCodePipedItri];

                            // Every unit must have a serial. Serial rows for an item therefore
                            // cannot be mixed with serial-less rows whose quantities fall into the
                            // same sum.
                            if (quantity != Convert.ToDouble(list.Count)) {
                                throw new FensanixException(FensanixErrors.SerialNumberQuantityDoesNotMatch(s_log, itemCode, quantity, list.Count, null));
                            }


                            var serialNumberDetailsMapping = tordeniaSerialNumberProvider.GetCreateSerialNumberKeyList(itemCode, list, itri, true, false, null, scrTordeniaWhsCode);
                            tordeniaSerialNumberLinkToDocumentProvider.LinkSerialNumbers(baseDocumentEntry, serialNumberDetailsMapping);

                        }
                    }
                }

                // Reached only when every order and link succeeded; without it, disposing the
                // scope rolls everything back.
                oTransactionScope.Complete();

            }



            return retVal;
        }



        private static string[] GetLineValues(bool hasQuotes, string[] importLines, int lineIdx, string[] colNames) {
            var values = hasQuotes ? importLines[lineIdx].Split(new string[] { "\",\"", "','", "\";\"", "';'" }, StringSplitOptions.None) : importLines[lineIdx].Split(new char[] { ',', ';' });

            if (values.Length != colNames.Length) {
                throw new Exception(string.Format("Line {0}: number of columns ({1}) doesn't match header ({2})", lineIdx + 1, values.Length, colNames.Length));
            }

            for (int i = 0; i < colNames.Length; i++) {
                values[i] = values[i].Trim(new char[] { ' ', '\t', '"', '\'' });
            }

            return values;

        }


        /// <summary>
        /// FromTordeniaWhsCode, ToTordeniaWhsCode, ItemCode and Quantity are read without checking that the
        /// column exists. All other columns are optional.
        /// </summary>
        private static void GetDataFromLine(string[] values, TordeniaDictionary<string, int> indexOfColumns,out string srcTordeniaWhsCode, out string destTordeniaWhsCode, out string remarks, out DateTime dueDate,  out string itemCode, out string qualityStatusCode, out string srcStorageLocationCode, out string dstStorageLocationCode, out double quantity, out string serialNumber, out string batchNumber, out string batchNumber2, out DateTime? bbd) {

            srcTordeniaWhsCode = values[indexOfColumns["FromTordeniaWhsCode"]];
            destTordeniaWhsCode = values[indexOfColumns["ToTordeniaWhsCode"]];
            remarks = null;
            if (indexOfColumns.ContainsKey("Remarks")) {
                remarks = values[indexOfColumns["Remarks"]];
            }
            // DueDate must be eight digits in year-month-day order, and an empty or malformed
            // value throws. The current time is used only when the column is missing.
            dueDate = indexOfColumns.ContainsKey("DueDate") ? DateTime.ParseExact(values[indexOfColumns["DueDate"]], "yyyyMMdd", null) : DateTime.Now;

            itemCode = values[indexOfColumns["ItemCode"]];

            qualityStatusCode = null;
            if (indexOfColumns.ContainsKey("QualityStatusCode") && !string.IsNullOrEmpty(values[indexOfColumns["QualityStatusCode"]])) {
                qualityStatusCode = values[indexOfColumns["QualityStatusCode"]];
            }

            srcStorageLocationCode = null;
            if (indexOfColumns.ContainsKey("SrcStorLocCode") && !string.IsNullOrEmpty(values[indexOfColumns["SrcStorLocCode"]])) {
                srcStorageLocationCode = values[indexOfColumns["SrcStorLocCode"]];
            }

            dstStorageLocationCode = null;
            if (indexOfColumns.ContainsKey("DestStorLocCode") && !string.IsNullOrEmpty(values[indexOfColumns["DestStorLocCode"]])) {
                dstStorageLocationCode = values[indexOfColumns["DestStorLocCode"]];
            }

            // The invariant culture makes "2.5" read as two and a half whatever the machine's
            // locale.
            quantity = Convert.ToDouble(values[indexOfColumns["Quantity"]], System.Globalization.CultureInfo.InvariantCulture);


            serialNumber = null;
            if (indexOfColumns.ContainsKey("SerialNumber") && !string.IsNullOrEmpty(values[indexOfColumns["SerialNumber"]])) {
                serialNumber = values[indexOfColumns["SerialNumber"]];
            }

            batchNumber = null;
            // The batch columns are copied even when empty, giving "" rather than null; the
            // caller's IsNullOrEmpty checks treat both alike.
            if (indexOfColumns.ContainsKey("BatchNumber")) {
                batchNumber = values[indexOfColumns["BatchNumber"]];
            }


            batchNumber2 = null;
            if (indexOfColumns.ContainsKey("InternalBatchNumber")) {
                batchNumber2 = values[indexOfColumns["InternalBatchNumber"]];
            }


            bbd = null;
            // Unlike DueDate, an empty or malformed best-before value does not throw; it silently
            // leaves bbd null.
            if (indexOfColumns.ContainsKey("BestBeforeDate")) {
                if (DateTime.TryParseExact(values[indexOfColumns["BestBeforeDate"]], "yyyyMMdd", null, System.Globalization.DateTimeStyles.None, out DateTime tempBestBeforeDate)) {
                    bbd = tempBestBeforeDate;
                }
            }


        }


        /// <summary>
        /// Refuses items with neither serial flag, creates the nested entries on first use, and
        /// appends the serial. Rows for the same pair and item|itri key therefore accumulate in one
        /// list.
        /// </summary>
        private static void ImportMoveOrder_ListOfSerialNumbersByMoveOrder_Add(TordeniaDictionary<string, TordeniaDictionary<string, Collection<string>>> listOfSerialNumbersBySrcAndDestTordeniaWHCode, string srcAndDestTordeniaWHCodePiped, TordeniaItemInfo itemInfo, string serialNumber, int? itri) {
            if (!itemInfo.HasSerialNumber && !itemInfo.HasSAPSerialNumber) {
                throw new FensanixException(FensanixErrors.ItemDoesNotSupportSerialNumbers(s_log,itemInfo.ItemCode));
            }

            if (!listOfSerialNumbersBySrcAndDestTordeniaWHCode.ContainsKey(srcAndDestTordeniaWHCodePiped)) {
                listOfSerialNumbersBySrcAndDestTordeniaWHCode.Add(srcAndDestTordeniaWHCodePiped, new TordeniaDictionary<string, Collection<string>>());
            }

            // Writes "A100|57" for itri 57 and "A100|" when itri is null, which is the format the
            // second phase splits apart.
            var itemCodePipedItri = $"{itemInfo.ItemCode}|{itri}";

            if (!listOfSerialNumbersBySrcAndDestTordeniaWHCode[srcAndDestTordeniaWHCodePiped].ContainsKey(itemCodePipedItri)) {
                listOfSerialNumbersBySrcAndDestTordeniaWHCode[srcAndDestTordeniaWHCodePiped].Add(itemCodePipedItri, new Collection<string>());
            }

            listOfSerialNumbersBySrcAndDestTordeniaWHCode[srcAndDestTordeniaWHCodePiped][itemCodePipedItri].Add(serialNumber);

        }

    }
}
