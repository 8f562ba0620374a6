/*
 * Imports CSV message files from a warehouse automation and exports pick lists and moves to it as
 * semicolon-separated CSV. ImportMessages reads three configured folders and collects either every
 * CSV in the input folder or, for reprocessing, the one file named by a monitor entry. It splits
 * files that mix message types into parts and gives each file an interface monitor entry. It sends
 * the file to the move, picking or cycle-count import inside one transaction scope, then moves the
 * file to the archive or error folder and saves the monitor entry. The export methods build CSV
 * text in memory and pass each finished file to the caller's delegate, and LineType maps the
 * quoted type code in column 1 to a message kind.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Extensions.Interfacing;
using Fensanix.Sbo.Logex.Data.Generators.WarehouseAutomationController;
using Fensanix.Sbo.Logex.Data.Providers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Fensanix.Sbo.Logex.Data;
using System.Transactions;
using Fensanix.Sbo.Logex.Data.SearchObjects;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using System.Data;
using System.Data.Common;
using FensanixErrors = Fensanix.Sbo.Logex.Data.FensanixErrors;

namespace Fensanix.Sbo.Logex.SV.Data.Generators.WarehouseAutomationController
{
    /// <summary>
    /// Implements IWarehouseAutomationController with no instance fields, so each call works only
    /// from its arguments, the database and the file system.
    /// </summary>
    public class WarehouseAutomationControllerSV : IWarehouseAutomationController
    {
        public static class IDs
        {
            public const string ExtCode = "SV_WAC";
        }

        /// <summary>
        /// Field separator for every line read with SplitCsvLine and written with string.Join, so
        /// changing it changes the import and export formats together.
        /// </summary>
        private const Char CSV_DELIMITER = ';';
        /// <summary>
        /// One logger, named after the declaring type through reflection, shared by the static and
        /// instance methods.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// A null intfLogDocEntry scans the input folder, and a value reprocesses the single file
        /// recorded in that monitor entry. An exception while importing one file is caught,
        /// recorded on that file's monitor entry, and the loop goes on to the next file. A missing
        /// file or a failed monitor update ends the whole call.
        /// </summary>
        public void ImportMessages(int? intfLogDocEntry, IDictionary<string, TordeniaParameterValue> parameters, TordeniaDbConnection conn)
        {
            // Reads the input, archive and error folder settings in that order. All three values
            // go through the convertor chosen by the first setting's ConvertorCode.
            var cp = new TordeniaConfigProvider(conn);
            var config = cp.GetBO("IW_I_PTH");

            var tordeniaConvertor = new TordeniaConvertorProvider(conn);
            var convertor = tordeniaConvertor.GetConvertor(config.ConvertorCode);

            var path = Convert.ToString(convertor.ConvertStringToObject(config.ConfigValue));
            config = cp.GetBO("IW_I_A_P");
            var archivePath = Convert.ToString(convertor.ConvertStringToObject(config.ConfigValue));
            config = cp.GetBO("IW_I_E_P");
            var errorPath = Convert.ToString(convertor.ConvertStringToObject(config.ConfigValue));

            // CreateDirectory does nothing when the folder already exists, so these calls can run
            // on every call. They make sure the scan and the later File.Move targets have a folder
            // to work with.
            Directory.CreateDirectory(path);
            Directory.CreateDirectory(archivePath);
            Directory.CreateDirectory(errorPath);

            // The providers are built once on the shared connection and used for every file in
            // this call.
            var intfMonProv = new TordeniaInterfaceMonitorProvider(conn);
            var moveProv = new TordeniaMoveProvider(conn);
            var luidProv = new TordeniaLogisticUnitIDProvider(conn);
            var invProv = new TordeniaInventoryProvider(conn);
            var itemProv = new TordeniaItemAllConnectionsProvider(conn);

            // Set only in reprocessing mode, where it becomes the monitor entry of every file
            // handled in this call.
            TordeniaInterfaceMonitor intfMonForReprocessing = null;

            List<string> filePaths = new List<string>();

            if (intfLogDocEntry == null)
            {
                // Only the top level of the input folder is scanned. Originals renamed to ".___"
                // after a split no longer match the "*.csv" pattern, so they are not imported
                // again.
                string[] files = Directory.GetFiles(path, "*.csv").ToArray();
                foreach (var file in files)
                {
                    // A file removed between the listing and this check makes the whole call throw
                    // before any file is processed.
                    if (!File.Exists(file))
                    {
                        throw new FensanixException(FensanixErrors.FileNotFound(s_log, file));
                    }
                    filePaths.Add(file);
                }
            }
            else
            {
                // The entry is loaded through a captured variable inside a retried transaction.
                // The delegate returns true to let it commit.
                conn.InvokeMethodInTransactionWithRetries(delegate (TordeniaDbConnection connInDelegate, object[] parametersInMethod)
                {
                    intfMonForReprocessing = intfMonProv.GetBO(intfLogDocEntry.Value);
                    return true;
                });

                // A processed entry's file is looked for in the archive folder and any other
                // status in the error folder, because those are the folders the import moves files
                // into after success or failure.
                filePaths.Add(Path.Combine(intfMonForReprocessing.InterfaceStatus == TordeniaInterfaceMonitorStatus.Processed ? archivePath : errorPath, intfMonForReprocessing.FileName));
            }

            // The loop is index based because the list is changed while it is walked: a split file
            // is replaced in place by its parts.
            for (int i = 0; i < filePaths.Count; i++)
            {
                string filePath = filePaths[i];
                List<string> newFilesIfSplitted;
                try
                {
                    // If splitting throws, the error is only logged and the file is imported
                    // whole.
                    newFilesIfSplitted = SplitFileByLineTypes(filePath);
                }
                catch (Exception ex)
                {
                    s_log.Error(ex);
                    newFilesIfSplitted = new List<string>();
                }

                // A non-empty result means the file held more than one run of message types and
                // was written out as parts.
                if (newFilesIfSplitted.Count > 0)
                {
                    filePaths.InsertRange(i + 1, newFilesIfSplitted);
                    filePaths.RemoveAt(i);
                    // The original is renamed in its own folder to the same base name with
                    // extension ".___" so the parts carry its data alone. This rename is outside
                    // any try block, so an exception here ends the call.
                    File.Move(filePath, Path.Combine(Path.GetDirectoryName(filePath), Path.GetFileNameWithoutExtension(filePath) + ".___"));
                    // Skips the inserted parts so they are not split again. With [a, b] and a
                    // split into three parts, the list becomes [a0001, a0002, a0003, b], i becomes
                    // 0 + 2 = 2, and the loop increment moves to b at index 3.
                    i = i + (newFilesIfSplitted.Count - 1);
                }
            }

            foreach (string filePath in filePaths)
            {
                // In reprocessing mode the path comes from the monitor entry, so a file missing
                // from the expected folder ends the whole call here.
                if (!File.Exists(filePath))
                {
                    throw new FensanixException(FensanixErrors.FileNotFound(s_log, filePath));
                }

                var fileName = Path.GetFileName(filePath);
                TordeniaInterfaceMonitor intfMon = null;

                // A new entry with status New is committed in its own transaction before the
                // import starts. This way a record exists even when the import later fails and
                // rolls back.
                if (intfLogDocEntry == null)
                {
                    conn.InvokeMethodInTransactionWithRetries(delegate (TordeniaDbConnection connInDelegate, object[] parametersInMethod)
                    {
                        intfMon = intfMonProv.GetNewBO();
                        intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.New;
                        intfMon.Direction = TordeniaInterfaceMonitorDirection.Import;
                        intfMon.InterfaceTypeCode = "WA";
                        intfMon.FileName = fileName;
                        intfMonProv.AddBO(intfMon);
                        return true;
                    });
                }
                else
                {
                    // Reprocessing reuses the loaded entry and raises its retry count. If the file
                    // was split, every part increments the same entry, and the count is saved by
                    // the update at the end of each pass.
                    intfMon = intfMonForReprocessing;
                    intfMon.NumberOfRetries++;
                }

                // Becomes true only after the import transaction has completed. The catch block
                // reads it to decide the status when a later step, such as the archive move,
                // fails.
                bool committed = false;
                try
                {
                    var allLines = File.ReadAllLines(filePath, Encoding.UTF8);
                    // Fields are compared with quotes still on, which is why the LineType
                    // constants contain the double quotes.
                    var firstLineSplitted = StringHelper.SplitCsvLine(allLines[1], CSV_DELIMITER);
                    string warehouseAutomationCode = null;
                    string movePath;

                    // For these two codes, column 10 carries the automation's location code before
                    // the first underscore, and that code is looked up in TORDENIA_OSWA.
                    if (firstLineSplitted[1] == LineType._200_ || firstLineSplitted[1] == LineType._201_)
                    {
                        // For the field "\"A1_05\"", the substring up to the underscore is "\"A1"
                        // and trimming the quotes gives "A1". A field with no underscore makes
                        // IndexOf return -1, Substring throws, and the file is recorded as an
                        // error.
                        warehouseAutomationCode = firstLineSplitted[10].Substring(0, firstLineSplitted[10].IndexOf("_"));
                        warehouseAutomationCode = warehouseAutomationCode.Trim('"');

                        DbQueryBuilder dbQueryBuilder = conn.DbTool.GetQueryBuilder(false);
                        dbQueryBuilder.Select
                            .EscTableColumnName("TORDENIA_OSWA", "Code")
                            .Comma.EscTableColumnName("TORDENIA_OSWA", "InputLocationCode")
                            .Comma.EscTableColumnName("TORDENIA_OSWA", "InputWithBoxLocationCode")
                            .Comma.EscTableColumnName("TORDENIA_OSWA", "OutputLocationCode")
                        .From
                            .EscTableName("TORDENIA_OSWA")
                        .Where
                            .EscTableColumnName("TORDENIA_OSWA", "Code");
                        // The code is passed as a query parameter rather than placed in the SQL
                        // text.
                        dbQueryBuilder.Eq.ParameterWithValue(warehouseAutomationCode);

                        using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, dbQueryBuilder, conn))
                        {
                            if (!rs.EoF)
                            {
                                // When a row matches, the stored Code replaces the value taken
                                // from the file.
                                warehouseAutomationCode = rs.GetTypedValue<string>("Code");
                                rs.GetTypedValue<string>("InputLocationCode");
                                rs.GetTypedValue<string>("InputWithBoxLocationCode");
                                rs.GetTypedValue<string>("OutputLocationCode");
                            }
                        }
                    }

                    // The connection is enlisted in the ambient transaction of this scope, so all
                    // provider writes of one file commit together. If a handler throws, Complete
                    // is skipped and disposing the scope rolls the writes back.
                    using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        conn.EnlistTransaction(System.Transactions.Transaction.Current);

                        // After a successful split, every data line of the file has the same
                        // message type. A type of None matches no case, so nothing is booked and
                        // the file still goes to the archive as processed.
                        switch (LineType.GetImportMessageType(firstLineSplitted[1]))
                        {
                            case ImportMessageType.MoveConfirmation:
                                ImportMoveConfirmation(conn, moveProv, invProv, luidProv, allLines);
                                break;
                            case ImportMessageType.PickingConfirmation:
                                if (allLines.Length == 0)
                                {
                                    s_log.Error($" {fileName} was not processed. It is empty");
                                }
                                else
                                {
                                    ImportPickingConfirmation(conn, moveProv, invProv, allLines);
                                }
                                break;
                            case ImportMessageType.CycleCountConfirmation:
                                // The cycle count import opens its own scope inside this one and
                                // completes it once all its automation groups are booked.
                                ImportCycleCount(allLines, invProv, itemProv, conn);
                                break;
                        }

                        transactionScope.Complete();
                    }
                    // Reached only when the scope was disposed without an exception, which means
                    // the bookings were committed.
                    committed = true;

                    // The status and monitor line are only set in memory here. They are persisted
                    // further down in a separate transaction, after the file has been moved; if
                    // that move fails, the entry stays processed (below), so a retry of failed
                    // files does not book it again.
                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;
                    // The Processed line is added to the entry in memory and saved together with
                    // the status by the UpdateBO call below.
                    var intfMonLine = intfMonProv.GetNewAddedLine(intfMon, true);
                    intfMonLine.CreateDateTime = DateTime.Now;
                    intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;
                    movePath = Path.Combine(archivePath, fileName);
                    // File.Move throws if the archive already holds a file of that name. Because
                    // committed is already true at that point, the entry keeps the Processed
                    // status in the catch block.
                    File.Move(filePath, movePath);
                }
                catch (Exception ex)
                {
                    s_log.Error(ex);
                    // Error is used only when the bookings did not commit, so reprocessing treats
                    // the data as not yet imported.
                    intfMon.InterfaceStatus = committed ? TordeniaInterfaceMonitorStatus.Processed : TordeniaInterfaceMonitorStatus.Error;
                    var intfMonLine = intfMonProv.GetNewAddedLine(intfMon, true);
                    intfMonLine.CreateDateTime = DateTime.Now;
                    intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                    // Stores the message of the inner exception when there is one, otherwise the
                    // message of the exception itself.
                    intfMonLine.Message = ex.InnerException != null ? ex.InnerException.Message : ex.Message;

                    // Moving the file out of the input folder keeps the next scan from picking it
                    // up again. The error folder is also where reprocessing looks for entries that
                    // are not processed.
                    try
                    {
                        var movePath = Path.Combine(errorPath, fileName);
                        File.Move(filePath, movePath);
                    }
                    catch (Exception moveEx)
                    {
                        // If the error move also fails, the file stays where it is and a second
                        // error line records why.
                        s_log.Error("", moveEx);
                        intfMon.InterfaceStatus = committed ? TordeniaInterfaceMonitorStatus.Processed : TordeniaInterfaceMonitorStatus.Error;
                        var moveErrorLine = intfMonProv.GetNewAddedLine(intfMon, true);
                        moveErrorLine.CreateDateTime = DateTime.Now;
                        moveErrorLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                        moveErrorLine.Message = moveEx.Message;
                    }
                }

                // Saves the status, the retry count and the lines added above in a separate
                // retried transaction. This runs for every file, after the file has been moved,
                // whether the import succeeded or not.
                conn.InvokeMethodInTransactionWithRetries(delegate (TordeniaDbConnection connInDelegate, object[] parametersInMethod)
                {
                    intfMonProv.UpdateBO(intfMon, false, false);
                    return true;
                });
            }
        }

        /// <summary>
        /// Groups consecutive data lines of the same message type, each group starting with a copy
        /// of the header, and writes each group to a new file next to the original. For header H
        /// and data types 200, 200, 201, 200, there are three groups: [H,200,200], [H,201] and
        /// [H,200]. Lines of the same type that are not next to each other end up in different
        /// files.
        /// </summary>
        private List<string> SplitFileByLineTypes(string filePath)
        {
            List<string> tempFiles = new List<string>();
            List<List<string>> splittedLinesByLineType = new List<List<string>>();

            // The whole file is read as UTF-8, and index 0 is taken as the header.
            var allLines = File.ReadAllLines(filePath, Encoding.UTF8);

            var lastLineType = ImportMessageType.None;
            for (int i = 1; i < allLines.Length; i++)
            {
                var line = allLines[i];
                var splittedLine = StringHelper.SplitCsvLine(line, CSV_DELIMITER);

                var lineType = LineType.GetImportMessageType(splittedLine[1]);
                if (lastLineType != lineType)
                {
                    // A change of type starts a new group, so each group holds one unbroken run of
                    // a single type.
                    lastLineType = lineType;
                    splittedLinesByLineType.Add(new List<string>());

                    // Include header into new file of same line type
                    splittedLinesByLineType[splittedLinesByLineType.Count - 1].Add(allLines[0]);
                }

                splittedLinesByLineType[splittedLinesByLineType.Count - 1].Add(line);
            }

            // With a single group nothing is written and an empty list is returned, which the
            // caller reads as not split.
            if (splittedLinesByLineType.Count > 1)
            {
                var directoryPath = Path.GetDirectoryName(filePath);
                var filePathWithoutExtension = Path.GetFileNameWithoutExtension(filePath);
                var fileExtension = Path.GetExtension(filePath);

                for (int i = 0; i < splittedLinesByLineType.Count; i++)
                {
                    // Parts are numbered from 1 and padded to four digits, so "in.csv" gives
                    // "in0001.csv", "in0002.csv" and so on in the same folder.
                    var tempFilePath = Path.Combine(directoryPath, filePathWithoutExtension + (i + 1).ToString("0000") + fileExtension);

                    // File.WriteAllLines overwrites an existing file of that name and writes UTF-8
                    // without a byte order mark.
                    File.WriteAllLines(tempFilePath, splittedLinesByLineType[i]);
                    tempFiles.Add(tempFilePath);
                }
            }

            return tempFiles;
        }

        /// <summary>
        /// For each confirmed data line, takes the confirmed quantity from free stock on the
        /// reported location, one LUID at a time, and picks it onto a newly generated logistic unit
        /// at the automation's output location. The pick happens against the pick list line or
        /// lines that carry its original line number. An exception is thrown when stock or open
        /// lines run out, and the caller's transaction then rolls back.
        /// </summary>
        private static void ImportPickingConfirmation(TordeniaDbConnection conn, TordeniaMoveProvider moveProv, TordeniaInventoryProvider invProv, string[] lines)
        {
            // Receives the SSCC of each generated unit; the code after that works with the
            // returned key.
            string newLuidSSCC = default;

            try
            {
                var luidProv = new TordeniaLogisticUnitIDProvider(conn);
                var pickListProv = new TordeniaPickListProvider(conn);
                var warehouseAutomationProvider = new TordeniaOseWarehouseAutomationProvider(conn);

                // Only the first data line's column 3 is checked. If it is not "L" or "F", the
                // whole file returns without booking anything and the caller archives it as
                // processed.
                var lineSplit = StringHelper.SplitCsvLine(lines[1], CSV_DELIMITER);
                for (int j = 0; j < lineSplit.Length; j++)
                {
                    lineSplit[j] = lineSplit[j].Trim('"');
                }

                if (lineSplit[3] != "L" && lineSplit[3] != "F")
                {
                    return;
                }

                for (int i = 1; i < lines.Length; i++)
                {
                    lineSplit = StringHelper.SplitCsvLine(lines[i], CSV_DELIMITER);
                    for (int j = 0; j < lineSplit.Length; j++)
                    {
                        lineSplit[j] = lineSplit[j].Trim('"');
                    }

                    // Reads column 12 as the pick list DocEntry, column 13 as the line number and
                    // column 7 as the quantity. A value that does not parse throws and fails the
                    // whole file.
                    int pickListDocEntry = int.Parse(lineSplit[12]);
                    var pickList = pickListProv.GetBO(pickListDocEntry);
                    // double.Parse uses the current culture, so the decimal separator in the file
                    // has to match the culture of the process.
                    double pickingQuantity = double.Parse(lineSplit[7]);
                    // A zero quantity is skipped before any logistic unit is generated for it.
                    if (pickingQuantity == 0)
                    {
                        continue;
                    }

                    int plLineNum = int.Parse(lineSplit[13]);
                    var itemCode = lineSplit[4];
                    var locationCode = lineSplit[10].Split('_')[0];

                    // The output location comes from the automation that owns the location given
                    // in column 10, before its first underscore.
                    var outputLocationCode = warehouseAutomationProvider.GetWAFromLocation(locationCode).OutputLocationCode;

                    // A new unit is generated for each data line, so all stock picked for that
                    // line ends up on one unit even when it comes from several source LUIDs.
                    var newLuidkey = luidProv.GenerateNewLogisticUnitSSCC(null, out newLuidSSCC);
                    var pickListLine = pickList.Lines.FirstOrDefault(x => x.LineNum == plLineNum);

                    // The pick list line supplies the source LUID, quality status, description and
                    // unit of measure for the stock query and the picks.
                    var pickingLuid = pickListLine.LogisticUnitIdentKey;
                    var sourceQualityStatusCode = pickListLine.QualityStatusCode;
                    var description = pickListLine.ItemDescription;
                    var pickingUom = pickListLine.Uom;

                    // The query is grouped at LUID level and limited to this item, location,
                    // quality status and LUID. This pick list line is passed as the document to
                    // ignore.
                    var getFreeStockParams = new GetFreeStockParams
                    {
                        GroupingLevel = InventoryGroupingLevel.LUID,
                        ItemCode = itemCode,
                        QualityStatusCodes = new List<string> { sourceQualityStatusCode },
                        StorageLocationCode = locationCode,
                        LogisticUnitIdentificationKey = pickingLuid,
                        IgnoreDocEntry = pickListDocEntry,
                        IgnoreDocLine = plLineNum,
                        IgnoreDocType = "TORDENIA_PLHE"
                    };

                    // A snapshot of (LUID, quantity) pairs taken once per data line; the loop
                    // below uses it up from the front.
                    var luidQtyList = new List<KeyValuePair<int?, double>>();
                    using (TordeniaGetFreeStockDetailView view = invProv.GetFreeStock<TordeniaGetFreeStockDetailView>(getFreeStockParams))
                    {
                        while (!view.EoF)
                        {
                            luidQtyList.Add(new KeyValuePair<int?, double>(view.LogUnitIdentKey, view.Quantity));
                            view.MoveNext();
                        }
                    }

                    if (luidQtyList.Count == 0)
                    {
                        throw new Exception($"There is not enough stock for {itemCode} on {locationCode}");
                    }

                    // Each pass takes one chunk from the first LUID and books it against an open
                    // pick list line.
                    while (pickingQuantity > 0 && luidQtyList.Count > 0)
                    {
                        DbQueryBuilder dbQueryBuilder = conn.DbTool.GetQueryBuilder(false);
                        // Finds open lines (status N or R) of this pick list that are the line
                        // itself or carry it as OriginalPickListLineNum. The query is rebuilt on
                        // every pass so lines changed by the previous PickItem are seen.
                        dbQueryBuilder.Append(
                            "SELECT ",
                            dbQueryBuilder.AsIdentifier("TORDENIA_PLLI", "DocEntry"), ", ",
                            dbQueryBuilder.AsIdentifier("TORDENIA_PLLI", "LineNum"), ", ",
                            dbQueryBuilder.AsIdentifier("TORDENIA_PLLI", "ItemCode"), ", ",
                            dbQueryBuilder.AsIdentifier("TORDENIA_PLLI", "Dscription"), ", ",
                            dbQueryBuilder.AsIdentifier("TORDENIA_PLLI", "Quantity"), ", ",
                            dbQueryBuilder.AsIdentifier("TORDENIA_PLLI", "LogUnitIdentKey"), ", ",
                            dbQueryBuilder.AsIdentifier("TORDENIA_PLLI", "QualityStatusCode"), ", ",
                            dbQueryBuilder.AsIdentifier("TORDENIA_PLLI", "Uom"), ", ",
                            dbQueryBuilder.AsIdentifier("TORDENIA_PLLI", "QuantityPerUom"),
                            "\r\n FROM ",
                            dbQueryBuilder.AsIdentifier("TORDENIA_PLLI"),
                            "\r\n WHERE ",
                            dbQueryBuilder.AsIdentifier("TORDENIA_PLLI", "DocEntry"), " = ",
                                pickListDocEntry, " AND (",
                            dbQueryBuilder.AsIdentifier("TORDENIA_PLLI", "LineNum"), " = ",
                                plLineNum, " OR ",
                            dbQueryBuilder.AsIdentifier("TORDENIA_PLLI", "OriginalPickListLineNum"), " = ",
                                plLineNum, ") AND ",
                            dbQueryBuilder.AsIdentifier("TORDENIA_PLLI", "PickListLineStatus"), " IN ( ",
                                'N', ",", 'R', " )");

                        DataTable plLines = new DataTable();

                        using (DbDataReader rdr = conn.CreateCommand((string)dbQueryBuilder).ExecuteReader())
                        {
                            plLines.Load(rdr);
                        }

                        // With no open line left, drawing stops and any remaining quantity raises
                        // the exception after the loop.
                        if (plLines.Rows.Count == 0)
                        {
                            break;
                        }

                        // The query has no ORDER BY, so the database decides which matching line
                        // comes first.
                        plLineNum = Convert.ToInt32(plLines.Rows[0]["LineNum"]);

                        pickingLuid = luidQtyList[0].Key;
                        // With 10 to pick and LUIDs [(A,4),(B,8)], the first pass takes 4 and
                        // removes A, leaving 6. The second pass takes 6 and leaves B at 2, which
                        // ends the loop.
                        var qty = Math.Min(pickingQuantity, luidQtyList[0].Value);

                        // Exact comparison works here because Math.Min returns one of its two
                        // operands unchanged.
                        if (qty == luidQtyList[0].Value)
                        {
                            luidQtyList.RemoveAt(0);
                        }
                        else
                        {
                            luidQtyList[0] = new KeyValuePair<int?, double>(luidQtyList[0].Key, luidQtyList[0].Value - qty);
                        }

                        pickingQuantity -= qty;

                        var moveInfo = new PickingItemInfo();
                        moveInfo.ItemCode = itemCode;
                        moveInfo.ItemDescription = description;
                        moveInfo.Quantity = qty;
                        moveInfo.PickListDocEntry = pickListDocEntry;
                        moveInfo.PickListLineID = plLineNum;
                        moveInfo.ItemTransactionalInfoKey = null;
                        // The per-unit factor is taken from the selected line rather than the
                        // original one.
                        moveInfo.QuantityPerUom = Convert.ToDouble(plLines.Rows[0]["QuantityPerUom"]);
                        moveInfo.QualityStatusCode = sourceQualityStatusCode;
                        moveInfo.Uom = pickingUom;
                        moveInfo.LocationCode = locationCode;
                        moveInfo.LogisticUnitIdentKey = pickingLuid;

                        // Books qty from the source LUID on the automation location onto the new
                        // unit at the output location.
                        pickListProv.PickItem(
                            moveInfo,
                            moveInfo.PickListDocEntry,
                            newLuidkey,
                            outputLocationCode,
                            null,
                            false,
                            false,
                            null,
                            false,
                            null,
                            false);
                    }

                    // Any quantity left after stock or open lines ran out fails the file.
                    if (pickingQuantity > 0)
                    {
                        throw new Exception($"There is not enough stock for {itemCode} on {locationCode}");
                    }
                }
            }
            catch (Exception ex)
            {
                // The throw without an argument keeps the original stack trace for the caller's
                // catch.
                s_log.Error("ImportPickingConfirmation: ", ex);
                throw;
            }
        }

        #region Move Confirmation

        /// <summary>
        /// Builds one move for each line whose column 3 is F or L, from the automation's input
        /// location into the location reported in column 10. All moves are posted in a single call.
        /// Every line, the header included, goes through the test.
        /// </summary>
        private static void ImportMoveConfirmation(TordeniaDbConnection conn, TordeniaMoveProvider moveProv, TordeniaInventoryProvider invProv, TordeniaLogisticUnitIDProvider luidProv, string[] lines)
        {
            var warehouseAutomationProvider = new TordeniaOseWarehouseAutomationProvider(conn);

            List<MoveItemInfo> moveItemInfoList = new List<MoveItemInfo>();
            foreach (var line in lines)
            {
                var lineSplit = StringHelper.SplitCsvLine(line, CSV_DELIMITER);

                for (int j = 0; j < lineSplit.Length; j++)
                {
                    lineSplit[j] = lineSplit[j].Trim('"');
                }

                if (lineSplit[3] == "F" || lineSplit[3] == "L")
                {
                    // The part of column 10 before the first underscore is the destination
                    // location.
                    var pickingLocation = lineSplit[10].Split('_')[0];
                    var sourceLocationCode = warehouseAutomationProvider.GetWAFromLocation(pickingLocation).InputLocationCode;

                    MoveItemInfo moveInfo = new MoveItemInfo();
                    moveInfo.ItemCode = lineSplit[4];
                    // The quantity is parsed with the current culture, and QuantityPerUom is 1, so
                    // the quantity counts base units.
                    moveInfo.Quantity = double.Parse(lineSplit[7]);
                    moveInfo.QuantityPerUom = 1;
                    moveInfo.SourceLocationCode = sourceLocationCode;
                    moveInfo.DestinationLocationCode = pickingLocation;

                    // Only the first free stock row is read. It sets the source quality, LUID and
                    // description, and its quantity is not compared with the moved quantity.
                    var getFreeStockParams = new GetFreeStockParams();
                    getFreeStockParams.ItemCode = lineSplit[4];
                    getFreeStockParams.StorageLocationCode = sourceLocationCode;
                    getFreeStockParams.GroupingLevel = InventoryGroupingLevel.LUID;

                    using (TordeniaGetFreeStockDetailView detailView = invProv.GetFreeStock<TordeniaGetFreeStockDetailView>(getFreeStockParams))
                    {
                        if (!detailView.EoF)
                        {
                            moveInfo.SourceQualityStatusCode = detailView.QualityStatusCode;
                            moveInfo.SourceLogisticUnitIdentKey = detailView.LogUnitIdentKey;
                            moveInfo.ItemDescription = detailView.ItemName;
                        }
                        else
                        {
                            // When there is no free stock, the first row of an inventory report
                            // limited to exactly this item and location is used instead. If that
                            // report is empty too, the source quality, LUID and description stay
                            // unset.
                            InventoryReportParams inventoryReportParams = new InventoryReportParams();
                            inventoryReportParams.ItemCodeFrom = lineSplit[4];
                            inventoryReportParams.ItemCodeTo = lineSplit[4];
                            inventoryReportParams.StorageLocationFrom = sourceLocationCode;
                            inventoryReportParams.StorageLocationTo = sourceLocationCode;

                            using (TordeniaInventoryReportView view = invProv.GetInventoryReport(inventoryReportParams))
                            {
                                if (!view.EoF)
                                {
                                    moveInfo.SourceQualityStatusCode = view.QualityStatusCode;

                                    if (!string.IsNullOrEmpty(view.SSCC))
                                    {
                                        // The source LUID is filled in only when the report row
                                        // carries an SSCC.
                                        moveInfo.SourceLogisticUnitIdentKey = luidProv.GetLUIDBySSCC(view.SSCC, true);
                                    }

                                    moveInfo.ItemDescription = view.ItemName;
                                }
                            }
                        }
                    }

                    // The destination keeps the source quality status.
                    moveInfo.DestinationQualityStatusCode = moveInfo.SourceQualityStatusCode;
                    moveInfo.DestinationLogisticUnitIdentKey = null;
                    moveItemInfoList.Add(moveInfo);
                }
            }

            // The list is posted even when no line qualified.
            moveProv.MakeMoveFromMoveItemInfoList(moveItemInfoList);
        }

        #endregion

        #region Export

        /// <summary>
        /// Writes one CSV that holds only the pick list lines whose storage location equals
        /// warehouseAutomationCode. An unknown code returns false without calling the delegate.
        /// Otherwise the delegate is called, with empty content and no header when no line matched.
        /// </summary>
        public bool ExportPickListsForWarehouseAutomation(List<int> pickListDocEntries, string warehouseAutomationCode, IDictionary<string, TordeniaParameterValue> parameters, TordeniaDbConnection dbConn, FileCompleteDelegate fileCompleteDelegate)
        {
            var warehouseAutomationProvider = new TordeniaOseWarehouseAutomationProvider(dbConn);

            StringWriter csvData = new StringWriter();
            // The name is the code plus a timestamp to the millisecond. It also fills the first
            // column of every line.
            string fileName = string.Format("{0}_{1}", warehouseAutomationCode, DateTime.Now.ToString("yyyyMMddHHmmssfff"));
            // Line numbers start at 1 and run on across all the given pick lists.
            int localLineNum = 1;
            bool header = false;

            // Checks the code against the list returned by GetAllWA, with no partial matching.
            if (!warehouseAutomationProvider.GetAllWA().Contains(warehouseAutomationCode))
            {
                return false;
            }

            TordeniaPickListProvider pickListProvider = new TordeniaPickListProvider(dbConn);

            foreach (int pickListDocEntry in pickListDocEntries)
            {
                TordeniaPickList pl = pickListProvider.GetBO(pickListDocEntry);

                foreach (TordeniaPickListLine line in pl.Lines)
                {
                    var locationCode = line.StorageLocationCode;
                    if (locationCode != warehouseAutomationCode)
                    {
                        continue;
                    }

                    // The header is written only once, just before the first matching line.
                    if (!header)
                    {
                        var newLine = string.Join(
                            CSV_DELIMITER.ToString(),
                            new string[] {
                                        @"OPDRACHNUMMER",
                                        @"MACHINENUMMER",
                                        @"OPDRACHTTYPE",
                                        @"OPDRACHTREGELNUMMER",
                                        @"ARTIKELNUMMER",
                                        @"AANTAL",
                                        @"CONTROL",
                                        @"PICKLISTNR",
                                        @"PICKLISTREGELNR",
                                        @"BAK"
                            });

                        csvData.WriteLine(newLine);
                        header = true;
                    }

                    // Fields in order: file name, last character of the location code, type "0",
                    // running line number, item, quantity times QuantityPerUom, "1", DocEntry,
                    // LineNum, and the first two characters of PickPackRemarks. Remarks "X" stay
                    // "X", "XYZ" becomes "XY", and null or empty gives an empty field. string.Join
                    // formats the numbers with the current culture.
                    var newInsertLine = string.Join(
                        CSV_DELIMITER.ToString(),
                        new object[] {
                                    fileName,
                                    locationCode.Substring(locationCode.Length - 1, 1),
                                    "0",
                                    localLineNum,
                                    line.ItemCode,
                                    line.Quantity * line.QuantityPerUom,
                                    "1",
                                    line.DocEntry,
                                    line.LineNum,
                                    string.IsNullOrEmpty(pl.PickPackRemarks)
                                        ? ""
                                        : pl.PickPackRemarks.Length < 2 ? pl.PickPackRemarks : pl.PickPackRemarks.Substring(0, 2)
                        });

                    csvData.WriteLine(newInsertLine);
                    localLineNum++;
                }
            }

            // The text is encoded as UTF-8 without a byte order mark and handed over in a single
            // call.
            fileCompleteDelegate($"{fileName}.csv", Encoding.UTF8.GetBytes(csvData.ToString()), null);

            return true;
        }

        /// <summary>
        /// Groups the lines of the given moves by the automation whose input location is the line's
        /// destination, one CSV per automation. Each move is first loaded with GetBO, and up to
        /// five attempts restart from scratch on InvalidOperationException. When all five fail, the
        /// files are rebuilt from a query instead, which writes nine columns without the last
        /// header and field.
        /// </summary>
        public bool ExportMoves(IDictionary<DocumentRef, string> moves, IDictionary<string, TordeniaParameterValue> parameters, TordeniaDbConnection conn, FileCompleteDelegate fileCompleteDelegate)
        {

            // Keys are the file names "code_timestamp"; values collect that file's text.
            Dictionary<string, StringWriter> oplData = new Dictionary<string, StringWriter>(); //file name , file content
            // Holds the next line number per automation code, so numbering continues across moves.
            Dictionary<string, int> oplLineNum = new Dictionary<string, int>(); // warehouse code and current line number
            int tries = 0;
            while (tries < 5)
            {
                try
                {
                    var moveProv = new TordeniaMoveProvider(conn);

                    // Reset on every attempt, so text collected by a failed attempt is dropped.
                    // The delegate is only called after a full pass.
                    oplData = new Dictionary<string, StringWriter>();
                    oplLineNum = new Dictionary<string, int>();
                    // Caches only the lookup for the previous destination. Destinations X, X, Y, X
                    // therefore run three queries.
                    string lastFound = "";
                    string lastWA = "";

                    foreach (KeyValuePair<DocumentRef, string> move in moves)
                    {
                        List<TordeniaMoveLine> lines = moveProv.GetBO(move.Key.DocEntry).Lines.ToList();
                        for (int i = 0; i < lines.Count; i++)
                        {
                            s_log.Info($"At the beginning of the for cycle: Line number: {i} Count of lines: {lines.Count}");
                            var row = lines[i];
                            string WA = "";

                            if (row.DestinationStorageLocationCode != lastFound)
                            {
                                // lastWA is cleared before the query, so a destination with no
                                // automation is remembered as none and its lines are skipped.
                                DbQueryBuilder query = SboCommands.GetWACodeForInputLocation(row.DestinationStorageLocationCode, conn.DbTool);
                                lastFound = row.DestinationStorageLocationCode;
                                lastWA = "";
                                using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, conn))
                                {
                                    if (!rs.EoF)
                                    {
                                        WA = rs.GetTypedValue<string>("Code");
                                        lastWA = WA;
                                    }
                                }
                            }
                            else
                            {
                                WA = lastWA;
                            }

                            // Lines whose destination belongs to no automation are left out of
                            // every file.
                            if (!string.IsNullOrEmpty(WA))
                            {
                                // This name is used only when no file exists yet for this
                                // automation.
                                string tempWhsCode = $"{WA}_{DateTime.Now.ToString("yyyyMMddHHmmssfff")}";
                                int OPLineNum = 1;
                                bool fileExists = false;
                                StringWriter strWriter = new StringWriter();
                                // An existing file is found by comparing the part of its name
                                // before the first underscore with the automation code. On a
                                // match, its writer and next line number are taken over.
                                foreach (KeyValuePair<string, StringWriter> fileAlreadyExists in oplData)
                                {
                                    if (fileAlreadyExists.Key.Substring(0, fileAlreadyExists.Key.IndexOf("_")) == WA)
                                    {
                                        tempWhsCode = fileAlreadyExists.Key;
                                        strWriter = fileAlreadyExists.Value;
                                        fileExists = true;
                                        OPLineNum = oplLineNum[WA];
                                    }
                                }
                                if (!fileExists)
                                {
                                    var headerLine = string.Join(CSV_DELIMITER.ToString(),
                                        new string[] {
                                    @"OPDRACHNUMMER",
                                        @"MACHINENUMMER",
                                        @"OPDRACHTTYPE",
                                        @"OPDRACHTREGELNUMMER",
                                        @"ARTIKELNUMMER",
                                        @"AANTAL",
                                        @"CONTROL",
                                        @"PICKLISTNR",
                                        @"PICKLISTREGELNR",
                                        @"BAK"
                                        });
                                    strWriter.WriteLine(headerLine);
                                }
                                // Move lines use type "1", the last character of the automation
                                // code and an empty last field.
                                var line = string.Join(CSV_DELIMITER.ToString(),
                                        new object[] {
                                    tempWhsCode,
                                        WA.Substring(WA.Length - 1, 1),
                                        "1",
                                        OPLineNum,
                                        row.ItemCode,
                                        row.Quantity * row.QuantityPerUom,
                                        "1",
                                        row.DocEntry,
                                        row.LineNum,
                                        ""
                                        });
                                strWriter.WriteLine(line);
                                OPLineNum++;
                                // Stores the number after the increment, so the first line of an
                                // automation is numbered 1 and the next one 2.
                                if (fileExists)
                                {
                                    oplData[tempWhsCode] = strWriter;
                                    oplLineNum[WA] = OPLineNum;
                                }
                                else
                                {
                                    oplData.Add(tempWhsCode, strWriter);
                                    oplLineNum.Add(WA, OPLineNum);
                                }
                            }
                            s_log.Info($"At the end of the for cycle: Line number: {i} Count of lines: {lines.Count}");
                        }
                    }
                    // One delegate call per automation file, in the dictionary's enumeration
                    // order.
                    foreach (KeyValuePair<string, StringWriter> group in oplData)
                    {
                        fileCompleteDelegate($"{group.Key}.csv", Encoding.UTF8.GetBytes(group.Value.ToString()), null);
                    }
                    s_log.Info("Successful export with GetBO.");
                    return true;
                }
                catch (System.InvalidOperationException ex)
                {
                    s_log.Error("", ex);
                    tries++;
                    continue;
                }
            }
            // From here the same grouping is built from a query that returns each move line with
            // its automation Code.
            s_log.Info("Unsuccessful export with GetBO. Try with query.");

            oplData = new Dictionary<string, StringWriter>();
            oplLineNum = new Dictionary<string, int>();

            foreach (KeyValuePair<DocumentRef, string> move in moves)
            {
                // Rows with an empty Code are skipped in the same way as lines without an
                // automation in the GetBO path.
                DbQueryBuilder moveLines = SboCommands.GetMoveLinesForDocentry(move.Key.DocEntry, conn.DbTool);

                using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, moveLines, conn))
                {
                    while (!rs.EoF)
                    {
                        s_log.Info($"At the beginning of the query cycle: Line number: {rs.GetTypedValue<int>("LineNum")} Count of lines: {rs.RecordCount}");
                        string WA = rs.GetTypedValue<string>("Code");
                        if (!string.IsNullOrEmpty(WA))
                        {
                            string tempWhsCode = $"{WA}_{DateTime.Now.ToString("yyyyMMddHHmmssfff")}";
                            int OPLineNum = 1;
                            bool fileExists = false;
                            StringWriter strWriter = new StringWriter();
                            foreach (KeyValuePair<string, StringWriter> fileAlreadyExists in oplData)
                            {
                                if (fileAlreadyExists.Key.Substring(0, fileAlreadyExists.Key.IndexOf("_")) == WA)
                                {
                                    tempWhsCode = fileAlreadyExists.Key;
                                    strWriter = fileAlreadyExists.Value;
                                    fileExists = true;
                                    OPLineNum = oplLineNum[WA];
                                }
                            }
                            if (!fileExists)
                            {
                                // This header has nine columns, matching the nine fields written
                                // below.
                                var headerLine = string.Join(CSV_DELIMITER.ToString(),
                                    new string[] {
                                    @"OPDRACHNUMMER",
                                        @"MACHINENUMMER",
                                        @"OPDRACHTTYPE",
                                        @"OPDRACHTREGELNUMMER",
                                        @"ARTIKELNUMMER",
                                        @"AANTAL",
                                        @"CONTROL",
                                        @"PICKLISTNR",
                                        @"PICKLISTREGELNR"
                                    });
                                strWriter.WriteLine(headerLine);
                            }
                            var line = string.Join(CSV_DELIMITER.ToString(),
                                    new object[] {
                                    tempWhsCode,
                                        WA.Substring(WA.Length - 1, 1),
                                        "1",
                                        OPLineNum,
                                        rs.GetTypedValue<string>("ItemCode"),
                                        rs.GetTypedValue<double>("Quantity")*rs.GetTypedValue<double>("QuantityPerUom"),
                                        "1",
                                        rs.GetTypedValue<int>("DocEntry"),
                                        rs.GetTypedValue<int>("LineNum")
                                    });
                            strWriter.WriteLine(line);
                            OPLineNum++;
                            if (fileExists)
                            {
                                oplData[tempWhsCode] = strWriter;
                                oplLineNum[WA] = OPLineNum;
                            }
                            else
                            {
                                oplData.Add(tempWhsCode, strWriter);
                                oplLineNum.Add(WA, OPLineNum);
                            }
                        }
                        s_log.Info($"At the end of the query cycle: Line number: {rs.GetTypedValue<int>("LineNum")} Count of lines: {rs.RecordCount}");
                        rs.MoveNext();
                    }
                }
            }

            foreach (KeyValuePair<string, StringWriter> group in oplData)
            {
                fileCompleteDelegate($"{group.Key}.csv", Encoding.UTF8.GetBytes(group.Value.ToString()), null);
            }
            s_log.Info("Successful export with query.");

            // Both paths end by returning true, so a false result never comes from this method.
            return true;
        }

        public bool ExportMoveOrders(IDictionary<DocumentRef, string> moveOrders, IDictionary<string, TordeniaParameterValue> parameters, TordeniaDbConnection conn, FileCompleteDelegate fileCompleteDelegate)
        {
            // Not supported here; callers have to use ExportMoves or
            // ExportPickListsForWarehouseAutomation.
            throw new NotSupportedException();
        }

        public bool ExportCycleCountRequest(IDictionary<string, TordeniaParameterValue> parameters, TordeniaDbConnection conn, FileCompleteDelegate fileCompleteDelegate)
        {
            // Cycle count requests cannot be exported here.
            throw new NotSupportedException();
        }

        public bool ExportPickList(int? pickListDocEntry, IDictionary<string, TordeniaParameterValue> parameters, TordeniaDbConnection dbConn, FileCompleteDelegate fileCompleteDelegate)
        {
            // Single pick list export is not supported; pick lists go out through
            // ExportPickListsForWarehouseAutomation.
            throw new NotSupportedException();
        }

        #endregion

        #region Cycle Count

        /// <summary>
        /// Groups the data lines by automation location. For each group, the counted quantity minus
        /// the booked quantity of every counted item becomes moves between that location and its
        /// lost-and-found location. The scope is completed only after every group has been handled.
        /// </summary>
        private void ImportCycleCount(string[] allLines, TordeniaInventoryProvider invProv, TordeniaItemAllConnectionsProvider itemProv, TordeniaDbConnection conn)
        {
            // The header line is skipped during grouping, so each group holds data lines only.
            var splittedLines = GetLinesByWA(allLines, conn);

            using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                foreach (KeyValuePair<string, List<string>> lineKeyValue in splittedLines)
                {
                    var lineKey = lineKeyValue.Key;
                    var lines = lineKeyValue.Value.ToArray();

                    List<string> itemCodes;
                    // When an item appears twice, the later line's quantity replaces the earlier
                    // one.
                    var countedItems = GetCycleCountImportInfo(lines, out itemCodes);
                    var allItemInfoDictionary = itemProv.GetCachedItemInfoInDictionary(itemCodes);

                    conn.EnlistTransaction(System.Transactions.Transaction.Current);

                    TordeniaDictionary<string, InventoryItemInfo> countedItemQty = new TordeniaDictionary<string, InventoryItemInfo>();
                    foreach (string itemCode in countedItems.Keys)
                    {
                        TordeniaItemInfo itemInfo;
                        // An item code that is not known ends the import of the whole file.
                        if (!allItemInfoDictionary.TryGetValue(itemCode, out itemInfo))
                        {
                            ThrowError($"Item code {itemCode} does not exist.");
                        }

                        // Quantity starts as the counted amount and becomes the difference in the
                        // loop below.
                        var inventoryItemInfo = new InventoryItemInfo() { Quantity = countedItems[itemCode], ItemCode = itemCode, ItemInfo = itemInfo };
                        countedItemQty.Add(itemCode, inventoryItemInfo);
                    }

                    // gather all inventory data
                    var inventoryParams = new InventoryReportParams
                    {
                        StorageLocationFrom = lineKey,
                        GroupBy = InventoryReportGroupByParameter.Item
                    };

                    // Only items present in the count are adjusted. Items that are booked but were
                    // not counted are only logged.
                    using (TordeniaInventoryReportView inventoryView = invProv.GetInventoryReport(inventoryParams))
                    {
                        while (!inventoryView.EoF)
                        {
                            InventoryItemInfo counted;

                            if (countedItemQty.TryGetValue(inventoryView.ItemCode, out counted))
                            {
                                s_log.Debug($"CycleCount calc - Location: {lineKey} - Item: {inventoryView.ItemCode} - Qty: {counted.Quantity} - InventoryQty: {inventoryView.Quantity} - Difference: {counted.Quantity - inventoryView.Quantity}");

                                // With 10 counted and 12 booked the result is -2, stock to move
                                // out to lost-and-found. With 10 counted and 7 booked it is +3,
                                // stock to move in. A counted item with no booked stock keeps its
                                // full counted amount.
                                counted.Quantity -= inventoryView.Quantity;
                            }
                            else
                            {
                                s_log.Debug($"CycleCount calc - Location: {lineKey} - Item: {inventoryView.ItemCode} - Qty: Not defined - InventoryQty: {inventoryView.Quantity}");
                            }

                            inventoryView.MoveNext();
                        }
                    }

                    var moveItemInfoList = CreateMoveItemInfoListForProcessingStockDifferences(lineKey, countedItemQty, conn, invProv);

                    // Groups with no difference post nothing.
                    if (moveItemInfoList.Count != 0)
                    {
                        var moveProv = new TordeniaMoveProvider(conn);
                        moveProv.MakeMoveFromMoveItemInfoList(moveItemInfoList);
                    }
                }

                transactionScope.Complete();
            }
        }

        /// <summary>
        /// A negative difference moves free stock from the automation location to lost-and-found. A
        /// positive difference moves stock from lost-and-found into the automation location.
        /// </summary>
        private List<MoveItemInfo> CreateMoveItemInfoListForProcessingStockDifferences(string waLocationCode,
            TordeniaDictionary<string, InventoryItemInfo> inventoryItemInfos, TordeniaDbConnection dbConn, TordeniaInventoryProvider invProv)
        {
            List<MoveItemInfo> moveItemInfoList = null;

            try
            {
                moveItemInfoList = new List<MoveItemInfo>();

                // Supplies the warehouse code and the lost-and-found location used on both sides
                // of every move.
                var warehouseAutomationInfo = new TordeniaOseProvider(dbConn).GetTordeniaWarehouseInfo(waLocationCode);
                var itemTransactionalInfoProvider = new TordeniaItemTransactionalInfoProvider(dbConn);

                // The quality status and batch read here are used only by the fallback move in the
                // second case.
                var qualtityStatusCode = new TordeniaOseCompanyProvider(dbConn).GetCompanyInfo().QualityStatusCodeForCycleCounting;

                var cycleCountProvider = new TordeniaCycleCountProvider(dbConn);
                var cycleCountParams = cycleCountProvider.GetParametersCycleCountController();
                var tempCycleCountBatch = TordeniaParameterValueProvider.GetParameterValue<string>(cycleCountParams, "CC-DBAHB", "CC_BATCH");

                foreach (var itemInfo in inventoryItemInfos.Values)
                {
                    #region 1st case: there is more quantity in inventory than there was counted

                    // With -5 and free stock rows of 3 and 4, the first move takes 3 and leaves
                    // -2. The second takes min(2, 4) = 2 and leaves 0, and the next pass breaks.
                    if (itemInfo.Quantity < 0)
                    {
                        var getFreeStockParams = new GetFreeStockParams();
                        getFreeStockParams.ItemCode = itemInfo.ItemCode;
                        getFreeStockParams.StorageLocationCode = waLocationCode;
                        getFreeStockParams.GroupingLevel = InventoryGroupingLevel.LUID;
                        getFreeStockParams.OrderBy = FreeStockOrderBy.FIFO_Quantity_LUID;

                        using (TordeniaGetFreeStockDetailView detailView = invProv.GetFreeStock<TordeniaGetFreeStockDetailView>(getFreeStockParams))
                        {
                            while (!detailView.EoF)
                            {
                                if (itemInfo.Quantity == 0) { break; }

                                var moveItemInfo = new MoveItemInfo();
                                moveItemInfo.SourceLocationCode = waLocationCode;
                                moveItemInfo.SourceLogisticUnitIdentKey = detailView.LogUnitIdentKey;
                                moveItemInfo.SourceTordeniaWhsCode = warehouseAutomationInfo.TordeniaWarehouseCode;
                                moveItemInfo.SourceQualityStatusCode = detailView.QualityStatusCode;

                                moveItemInfo.DestinationLocationCode = warehouseAutomationInfo.StorageLocationCodeLostAndFound;
                                moveItemInfo.DestinationQualityStatusCode = detailView.QualityStatusCode;
                                moveItemInfo.DestinationLogisticUnitIdentKey = detailView.LogUnitIdentKey;
                                moveItemInfo.DestinationTordeniaWhsCode = warehouseAutomationInfo.TordeniaWarehouseCode;

                                moveItemInfo.ItemCode = detailView.ItemCode;
                                moveItemInfo.ItemDescription = detailView.ItemName;

                                // The transactional info key is copied only for items with a
                                // batch, second batch or best before date, and set to null for all
                                // others.
                                if (itemInfo.ItemInfo.HasBatchnumber || itemInfo.ItemInfo.HasSecondBatchNumber || itemInfo.ItemInfo.HasBestBeforeDate)
                                {
                                    moveItemInfo.ItemTransactionalInfoKey = detailView.ItemTransactionalInfoKey;
                                }
                                else
                                {
                                    moveItemInfo.ItemTransactionalInfoKey = null;
                                }

                                moveItemInfo.Uom = detailView.Uom;
                                moveItemInfo.QuantityPerUom = 1;
                                // The missing quantity is taken from the free stock rows in turn,
                                // largest first because of the descending order, each row giving
                                // at most what it holds.
                                var itemQuantity = Math.Min(Math.Abs(itemInfo.Quantity), detailView.Quantity);

                                s_log.Debug($"Move creation - From: {moveItemInfo.SourceLocationCode} - To: {moveItemInfo.DestinationLocationCode} - Item: {moveItemInfo.ItemCode} - Qty: {itemQuantity} (FreeStock: {detailView.Quantity})");

                                moveItemInfo.Quantity = itemQuantity;
                                itemInfo.Quantity += itemQuantity;

                                moveItemInfoList.Add(moveItemInfo);
                                detailView.MoveNext();
                            }

                            // With no free stock rows at all, the item gets no move and an error
                            // is logged.
                            if (detailView.RecordCount == 0)
                            {
                                s_log.ErrorFormat(
                                    "Error when processing lost stock: Item '{0}' with quantity '{1}' will not be processed because there is no free stock.",
                                    itemInfo.ItemCode, itemInfo.Quantity);
                            }
                        }
                    }

                    #endregion

                    #region 2nd case: there is less quantity in inventory than there was counted

                    // Each row moves the whole remaining quantity, so the first row brings the
                    // difference to 0 and the next pass breaks. At most one move comes from the
                    // rows.
                    if (itemInfo.Quantity > 0)
                    {
                        var getFreeStockParams = new GetFreeStockParams();
                        getFreeStockParams.ItemCode = itemInfo.ItemCode;
                        getFreeStockParams.StorageLocationCode = waLocationCode;
                        getFreeStockParams.GroupingLevel = InventoryGroupingLevel.LUID;
                        getFreeStockParams.OrderBy = FreeStockOrderBy.FIFO_Quantity_LUID;

                        using (TordeniaGetFreeStockDetailView detailView = invProv.GetFreeStock<TordeniaGetFreeStockDetailView>(getFreeStockParams))
                        {
                            while (!detailView.EoF)
                            {
                                if (itemInfo.Quantity == 0) { break; }

                                var moveItemInfo = new MoveItemInfo();
                                moveItemInfo.SourceLocationCode = warehouseAutomationInfo.StorageLocationCodeLostAndFound;
                                moveItemInfo.SourceLogisticUnitIdentKey = detailView.LogUnitIdentKey;
                                moveItemInfo.SourceTordeniaWhsCode = warehouseAutomationInfo.TordeniaWarehouseCode;
                                moveItemInfo.SourceQualityStatusCode = detailView.QualityStatusCode;

                                moveItemInfo.DestinationLocationCode = waLocationCode;
                                moveItemInfo.DestinationQualityStatusCode = detailView.QualityStatusCode;
                                moveItemInfo.DestinationLogisticUnitIdentKey = detailView.LogUnitIdentKey;
                                moveItemInfo.DestinationTordeniaWhsCode = warehouseAutomationInfo.TordeniaWarehouseCode;

                                moveItemInfo.ItemCode = detailView.ItemCode;
                                moveItemInfo.ItemDescription = detailView.ItemName;

                                if (itemInfo.ItemInfo.HasBatchnumber || itemInfo.ItemInfo.HasSecondBatchNumber || itemInfo.ItemInfo.HasBestBeforeDate)
                                {
                                    moveItemInfo.ItemTransactionalInfoKey = detailView.ItemTransactionalInfoKey;
                                }
                                else
                                {
                                    moveItemInfo.ItemTransactionalInfoKey = null;
                                }

                                moveItemInfo.Uom = detailView.Uom;
                                moveItemInfo.QuantityPerUom = 1;
                                moveItemInfo.Quantity = itemInfo.Quantity;

                                s_log.Debug($"Move creation - From: {moveItemInfo.SourceLocationCode} - To: {moveItemInfo.DestinationLocationCode} - Item: {moveItemInfo.ItemCode} - Qty: {moveItemInfo.Quantity} (FreeStock: {detailView.Quantity})");

                                itemInfo.Quantity -= moveItemInfo.Quantity;

                                moveItemInfoList.Add(moveItemInfo);
                                detailView.MoveNext();
                            }

                            // Still non-zero only when the query returned no row. In that case one
                            // move without LUIDs is built from lost-and-found, using the company's
                            // cycle-count quality status.
                            if (itemInfo.Quantity != 0)
                            {
                                if (detailView.RecordCount == 0 || detailView.EoF)
                                {
                                    // extra safety check since there has to be always enough quantity on 'Lost stock' location
                                    var moveItemInfo = new MoveItemInfo();
                                    moveItemInfo.SourceLocationCode = warehouseAutomationInfo.StorageLocationCodeLostAndFound;
                                    moveItemInfo.SourceLogisticUnitIdentKey = null;
                                    moveItemInfo.SourceTordeniaWhsCode = warehouseAutomationInfo.TordeniaWarehouseCode;
                                    moveItemInfo.SourceQualityStatusCode = qualtityStatusCode;

                                    moveItemInfo.DestinationLocationCode = waLocationCode;
                                    moveItemInfo.DestinationQualityStatusCode = qualtityStatusCode;
                                    moveItemInfo.DestinationLogisticUnitIdentKey = null;
                                    moveItemInfo.DestinationTordeniaWhsCode = warehouseAutomationInfo.TordeniaWarehouseCode;

                                    moveItemInfo.ItemCode = itemInfo.ItemCode;
                                    moveItemInfo.ItemDescription = itemInfo.ItemDescription;

                                    if (itemInfo.ItemInfo.HasBatchnumber || itemInfo.ItemInfo.HasSecondBatchNumber || itemInfo.ItemInfo.HasBestBeforeDate)
                                    {
                                        // For batch-managed items the key is fetched or created
                                        // for the batch value read from the cycle count
                                        // parameters.
                                        moveItemInfo.ItemTransactionalInfoKey =
                                            itemTransactionalInfoProvider.GetCreateItemTransactionalInfoKey(
                                                itemInfo.ItemCode, tempCycleCountBatch, null, null);
                                    }
                                    else
                                    {
                                        moveItemInfo.ItemTransactionalInfoKey = null;
                                    }

                                    moveItemInfo.QuantityPerUom = 1;
                                    moveItemInfo.Quantity = itemInfo.Quantity;

                                    moveItemInfoList.Add(moveItemInfo);
                                }
                            }
                        }
                    }

                    #endregion
                }
            }
            catch
            {
                throw;
            }

            return moveItemInfoList;
        }

        /// <summary>
        /// Groups the data lines by the automation code found with LIKE "%" plus column 15. A
        /// column value of "\"7\"" gives the pattern "%7", which matches codes ending in 7, and the
        /// first returned row is used. Each pattern is queried only once.
        /// </summary>
        private TordeniaDictionary<string, List<string>> GetLinesByWA(string[] lines, TordeniaDbConnection conn)
        {
            TordeniaDictionary<string, List<string>> linesByWA = new TordeniaDictionary<string, List<string>>();
            TordeniaDictionary<string, string> triggerLines = new TordeniaDictionary<string, string>();

            for (int i = 1; i < lines.Length; i++)
            {
                string line = lines[i];
                string[] splittedLine = StringHelper.SplitCsvLine(line, CSV_DELIMITER);
                // The "%" prefix makes the value match the end of the code.
                string wa = "%" + splittedLine[15].Trim('"');

                if (!triggerLines.ContainsKey(wa))
                {
                    DbQueryBuilder query = conn.DbTool.GetQueryBuilder(false);
                    query.Select.EscTableColumnName("TORDENIA_OSWA", "Code")
                        .From.EscTableName("TORDENIA_OSWA")
                        .Where.EscTableColumnName("TORDENIA_OSWA", "Code");
                    // The pattern is passed as a parameter of the LIKE comparison.
                    query.Like.ParameterWithValue(wa);

                    using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, conn))
                    {
                        if (!rs.EoF)
                        {
                            string waCode = rs.GetTypedValue<string>("Code");
                            triggerLines.Add(wa, waCode);
                            linesByWA.Add(waCode, new List<string>());
                        }
                    }
                }

                linesByWA[triggerLines[wa]].Add(line);
            }

            return linesByWA;
        }

        /// <summary>
        /// Logs the message, then throws it as a FensanixException, so the caller's transaction
        /// does not complete.
        /// </summary>
        private void ThrowError(string message)
        {
            s_log.Error(message);
            throw new FensanixException(message);
        }

        /// <summary>
        /// Parses data lines without a header and returns the counted quantity per item, along with
        /// the item codes in first-seen order. Column 4 is the item and column 9 the quantity.
        /// </summary>
        private TordeniaDictionary<string, double> GetCycleCountImportInfo(string[] lines, out List<string> listOfItemCodes)
        {
            var countedItems = new TordeniaDictionary<string, double>();
            listOfItemCodes = new List<string>();

            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i];

                string[] splittedLine = StringHelper.SplitCsvLine(line, CSV_DELIMITER);
                // The line number in the message counts from 1 within this automation's group, not
                // within the file.
                if (splittedLine.Length < 15)
                {
                    ThrowError(string.Format("Line number {0} does not contain the correct number of fields. Line value: {1}", i + 1, line));
                }

                for (int j = 0; j < splittedLine.Length; j++)
                {
                    splittedLine[j] = splittedLine[j].Trim('"');
                }

                var itemCode = splittedLine[4];
                var quantity = Convert.ToDouble(splittedLine[9]);

                if (!countedItems.ContainsKey(itemCode))
                {
                    countedItems.Add(itemCode, quantity);
                    listOfItemCodes.Add(itemCode);
                }
                else
                {
                    // A repeated item is overwritten, not added: lines with 4 and then 6 for the
                    // same item give 6.
                    countedItems[itemCode] = quantity;
                }

                s_log.Debug($"Imported CycleCount data - Item: {itemCode} - Qty: {quantity}");
            }

            return countedItems;
        }

        #endregion

        /// <summary>
        /// None stands for any type code not listed in LineType.
        /// </summary>
        private enum ImportMessageType
        {
            MoveConfirmation, PickingConfirmation, CycleCountConfirmation, None
        }

        /// <summary>
        /// The constants include the double quotes because fields are compared as they come out of
        /// the split, before any trimming.
        /// </summary>
        private static class LineType
        {
            public const string _200_ = "\"200\"";
            public const string _201_ = "\"201\"";
            public const string _290_ = "\"290\"";
            public const string _100_ = "\"100\"";
            public const string _101_ = "\"101\"";
            public const string _160_ = "\"160\"";
            public const string _161_ = "\"161\"";
            public const string _220_ = "\"220\"";
            public const string _221_ = "\"221\"";

            private static bool IsMoveConfirmation(string lineType)
            {
                return lineType == _200_;
            }

            private static bool IsPickingConfirmation(string lineType)
            {
                // Two codes lead to the picking import, but ImportMessages looks up the automation
                // code only for 201, not for 290.
                return lineType == _201_ || lineType == _290_;
            }

            private static bool IsCycleCountConfirmation(string lineType)
            {
                return lineType == _100_ || lineType == _101_ || lineType == _160_ || lineType == _161_ || lineType == _220_ || lineType == _221_;
            }

            /// <summary>
            /// The checks run in this order, and any other code, including an empty one, gives
            /// None.
            /// </summary>
            public static ImportMessageType GetImportMessageType(string lineType)
            {
                if (IsMoveConfirmation(lineType)) { return ImportMessageType.MoveConfirmation; }
                if (IsPickingConfirmation(lineType)) { return ImportMessageType.PickingConfirmation; }
                if (IsCycleCountConfirmation(lineType)) { return ImportMessageType.CycleCountConfirmation; }
                return ImportMessageType.None;
            }
        }
    }
}
