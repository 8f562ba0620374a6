/*
 * Exchanges CSV files with a warehouse automation machine, importing its confirmations and
 * exporting pick lists and moves to it. ImportMessages reads the import, archive and error folders
 * from configuration. It collects files by their three name prefixes, or takes the single file of
 * a monitor entry being reprocessed, and logs each file as an interface monitor entry. It then
 * sends the file to the move confirmation, picking confirmation or cycle count import inside one
 * transaction scope, and moves the file to the archive or error folder. The export methods build
 * CSV text and hand the named bytes to the caller's FileCompleteDelegate.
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
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Extensions.Interfacing;
using Fensanix.Sbo.Logex.Data.Generators.WarehouseAutomationController;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.SearchObjects;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Transactions;
using PackingController = Fensanix.Sbo.Logex.Data.Generators.PackingController.PackingController;


namespace Fensanix.Sbo.Logex.CalvaRex.Data.Generators.WarehouseAutomationController
{
    public partial class WarehouseAutomationControllerPL : IWarehouseAutomationController
    {
        /// <summary>
        /// Shared by every method here, including ThrowError, which logs a message before it
        /// throws.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static class IDs
        {
            public const string ExtCode = "PL_WAC";
        }

        /// <summary>
        /// With no intfLogDocEntry, all matching files in the import folder are processed. With
        /// one, only that monitor entry's file is processed again, and its retry count goes up. An
        /// error inside one file's import is caught and recorded on its monitor entry, so the loop
        /// goes on to the next file. A missing file throws out of the whole call.
        /// </summary>
        public void ImportMessages(int? intfLogDocEntry, IDictionary<string, TordeniaParameterValue> parameters, TordeniaDbConnection conn)
        {

            //get parameters values
            TordeniaConfigProvider configProv = new TordeniaConfigProvider(conn);
            TordeniaConfig config;
            IConvertor convertor;

            // The convertor is chosen by this first entry's ConvertorCode and is reused to convert
            // the archive and error path values as well.
            config = configProv.GetBO("IW_I_PTH");
            convertor = new TordeniaConvertorProvider(conn).GetConvertor(config.ConvertorCode);
            string importPath = Convert.ToString(convertor.ConvertStringToObject(config.ConfigValue));

            config = configProv.GetBO("IW_I_A_P");
            string archivePath = Convert.ToString(convertor.ConvertStringToObject(config.ConfigValue));

            config = configProv.GetBO("IW_I_E_P");
            string errorPath = Convert.ToString(convertor.ConvertStringToObject(config.ConfigValue));

            //create missing directories
            Directory.CreateDirectory(importPath);
            Directory.CreateDirectory(archivePath);
            Directory.CreateDirectory(errorPath);

            TordeniaInterfaceMonitorProvider intfMonProv = new TordeniaInterfaceMonitorProvider(conn);

            TordeniaMoveProvider moveProv = new TordeniaMoveProvider(conn);
            TordeniaInventoryProvider invProv = new TordeniaInventoryProvider(conn);
            TordeniaItemAllConnectionsProvider itemProv = new TordeniaItemAllConnectionsProvider(conn);

            // Set only on the reprocessing path, and then reused as the monitor entry of the
            // single file in the loop below.
            TordeniaInterfaceMonitor intfMonForReprocessing = null;


            //get files to import
            List<string> filesToImport = new List<string>();
            if (!intfLogDocEntry.HasValue)
            {
                // Each of the three prefixes is 11 characters long, so the importType cut from a
                // listed file name equals its matched prefix. Union drops any path that is listed
                // twice.
                foreach (string filePath in Directory.GetFiles(importPath, "KARDEX_MVHE*.csv").Union(Directory.GetFiles(importPath, "KARDEX_PLHE*.csv")).Union(Directory.GetFiles(importPath, "KARDEX_CYCO*.csv")).ToArray())
                {
                    // Throwing here aborts the run before any monitor entry is written for the
                    // files already listed.
                    if (!File.Exists(filePath))
                    {
                        throw new FensanixException(Sbo.Logex.Data.FensanixErrors.FileNotFound(s_log, filePath));
                    }
                    filesToImport.Add(filePath);
                }
            }
            else
            {
                // The lookup runs in its own retried transaction, separate from the import scope
                // opened later per file.
                conn.InvokeMethodInTransactionWithRetries(delegate (TordeniaDbConnection connInDelegate, object[] parametersInMethod)
                {
                    intfMonForReprocessing = intfMonProv.GetBO(intfLogDocEntry.Value);
                    return true;
                });

                // An entry with status Processed is looked for in the archive folder. An entry
                // with any other status, such as Error, is looked for in the error folder.
                filesToImport.Add(Path.Combine(intfMonForReprocessing.InterfaceStatus == TordeniaInterfaceMonitorStatus.Processed ? archivePath : errorPath, intfMonForReprocessing.FileName));
            }

            //get wa location code
            DbQueryBuilder qb = conn.DbTool.GetQueryBuilder();

            // The query has no WHERE clause and reads only the first row returned. If the table
            // has no rows, all four location codes stay null and are passed on as null.
            qb.Append("SELECT TOP 1 ", qb.AsIdentifier("TORDENIA_OSWA", "Code"), ", ", qb.AsIdentifier("TORDENIA_OSWA", "InputLocationCode"), ", ", qb.AsIdentifier("TORDENIA_OSWA", "InputWithBoxLocationCode"), ", ", qb.AsIdentifier("TORDENIA_OSWA", "OutputLocationCode"), @"
 FROM ", qb.AsIdentifier("TORDENIA_OSWA"));

            DbCommand cmd = conn.CreateCommand(qb);

            string waLocationCode = null;
            string waInputLocationCode = null;
            string waInputWithBoxLocationCode = null;
            string waOutputLocationCode = null;
            using (DbDataReader r = cmd.ExecuteReader())
            {
                if (r.Read())
                {
                    waLocationCode = Convert.ToString(r["Code"]);
                    waInputLocationCode = Convert.ToString(r["InputLocationCode"]);
                    waInputWithBoxLocationCode = Convert.ToString(r["InputWithBoxLocationCode"]);
                    waOutputLocationCode = Convert.ToString(r["OutputLocationCode"]);
                }
            }

            foreach (string filePath in filesToImport)
            {
                // The reprocessing path adds its path without checking it, so the file's existence
                // is tested here for both paths.
                if (!File.Exists(filePath))
                {
                    //without a log, we cannot track the issue
                    throw new FensanixException(Sbo.Logex.Data.FensanixErrors.FileNotFound(s_log, filePath));
                }

                string fileName = Path.GetFileName(filePath);
                // A name that matches none of the three switch cases books nothing, yet the scope
                // still completes and the file is marked processed and archived.
                string importType = fileName.Substring(0, 11);

                //log interface row
                TordeniaInterfaceMonitor intfMon = null;
                // The new entry is stored and committed before the import starts. This keeps a
                // record of the file even when the import later rolls back.
                if (!intfLogDocEntry.HasValue)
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
                    intfMon = intfMonForReprocessing;
                    // The incremented count is saved by the UpdateBO call at the end of the loop
                    // body.
                    intfMon.NumberOfRetries++;
                }

                string pathToBeMoved;
                // Lets the catch tell a failure after the commit, such as a failed file move, from
                // a failure during the bookings themselves.
                bool committed = false;
                try
                {
                    // The whole file is read into memory before the scope opens, so a read error
                    // never starts a transaction.
                    string[] lines = File.ReadAllLines(filePath, Encoding.UTF8);
                    // All bookings of one file commit or roll back together. The connection is
                    // enlisted explicitly in the ambient transaction that the scope creates.
                    using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        conn.EnlistTransaction(Transaction.Current);


                        switch (importType)
                        {
                            case "KARDEX_MVHE":

                                ImportMoveConfirmation(moveProv, invProv, waLocationCode, waInputLocationCode, lines);

                                break;
                            case "KARDEX_PLHE":

                                ImportPickingConfirmation(conn, moveProv, invProv, waLocationCode, waOutputLocationCode, fileName, lines);
                                break;
                            case "KARDEX_CYCO":
                                ImportCycleCount(waLocationCode, lines, invProv, itemProv, conn);
                                break;
                        }

                        // Complete only marks the scope. The commit happens when the using block
                        // disposes it, and a failing commit throws there, so committed stays
                        // false.
                        scope.Complete();
                    }
                    committed = true;

                    // This changes only the in-memory entry. The entry is written to the database
                    // by the UpdateBO call after the try/catch.
                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;

                    TordeniaInterfaceMonitorLine intfMonLine = intfMonProv.GetNewAddedLine(intfMon, true);
                    intfMonLine.CreateDateTime = DateTime.Now;
                    intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;

                    //successfull
                    pathToBeMoved = Path.Combine(archivePath, fileName);

                    // The file is moved only after the commit; if that move fails, the entry
                    // stays processed (below), so a retry of failed files does not book it again.
                    File.Move(filePath, pathToBeMoved);

                }
                catch (Exception e)
                {
                    s_log.Error(e);

                    // Once the bookings are committed, the status stays Processed even though the
                    // message line is an error line.
                    intfMon.InterfaceStatus = committed ? TordeniaInterfaceMonitorStatus.Processed : TordeniaInterfaceMonitorStatus.Error;
                    TordeniaInterfaceMonitorLine intfMonLine = intfMonProv.GetNewAddedLine(intfMon, true);
                    intfMonLine.CreateDateTime = DateTime.Now;
                    intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                    // Prefers the inner exception's message, so an error wrapped by a provider
                    // shows its underlying cause.
                    intfMonLine.Message = e.InnerException != null ? e.InnerException.Message : e.Message;

                    //it doesn't matter if the exception is thrown during the import or delete, it must be commited to processing log
                    try
                    {
                        // When this move also fails, the file stays in the import folder and a
                        // second error line records why.
                        pathToBeMoved = Path.Combine(errorPath, fileName);
                        File.Move(filePath, pathToBeMoved);

                    }
                    catch (Exception innerException)
                    {
                        s_log.Error("", innerException);

                        intfMon.InterfaceStatus = committed ? TordeniaInterfaceMonitorStatus.Processed : TordeniaInterfaceMonitorStatus.Error;
                        TordeniaInterfaceMonitorLine intfMonLine1 = intfMonProv.GetNewAddedLine(intfMon, true);
                        intfMonLine1.CreateDateTime = DateTime.Now;
                        intfMonLine1.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                        intfMonLine1.Message = innerException.Message;
                    }

                }


                // Runs after the import scope has been disposed, in its own retried transaction,
                // so the status and message lines are saved even when the bookings rolled back.
                conn.InvokeMethodInTransactionWithRetries(delegate (TordeniaDbConnection connInDelegate, object[] parametersInMethod)
                {
                    intfMonProv.UpdateBO(intfMon, false, false);
                    return true;
                });
            }
        }


        /// <summary>
        /// One file confirms picks for a single pick list. Per line it reads the doc entry (field
        /// 0), line number (1), carrier code (3), sscc (5), item code (6) and quantity (8). Each
        /// line's quantity is drawn from free stock at the machine location and booked with
        /// PickItem onto the LUID found by the sscc. The picked LUIDs are then moved to the pick
        /// list's destination location, and the document or its lines are closed.
        /// </summary>
        void ImportPickingConfirmation(TordeniaDbConnection conn, TordeniaMoveProvider moveProv, TordeniaInventoryProvider invProv, string waLocationCode, string waOutputLocationCode, string fileName, string[] lines)
        {
            TordeniaLogisticUnitIDProvider luidProv = new TordeniaLogisticUnitIDProvider(conn);
            TordeniaPickListProvider pickListProv = new TordeniaPickListProvider(conn);
            PackingController packingController = new PackingController(conn);

            // Collects the LUID returned by each pick. Several picks can return the same LUID, so
            // the list is deduplicated before the move.
            List<int> luidsMovedToWa = new List<int>();


            // Maps each sscc to its LUID. It also records whether the sscc was already seen, and
            // only the first pick for an sscc passes the carrier code to PickItem.
            TordeniaDictionary<string, int> barcodeLUIDPairs = new TordeniaDictionary<string, int>();


            if (lines.Count() == 0)
            {
                s_log.Error(" " + fileName + " was not processed. It is empty");

            }
            string[] components = StringHelper.SplitCsvLine(lines[0], ',');

            // The pick list is taken from the first line only; field 0 of later lines is not
            // compared with it.
            int plDocEntry = int.Parse(components[0]);


            TordeniaPickList pl = pickListProv.GetBO(plDocEntry);
            foreach (string rowAsString in lines)
            {
                components = StringHelper.SplitCsvLine(rowAsString, ',');
                // double.Parse follows the current culture, so the file's decimal separator must
                // match it.
                double quantity = double.Parse(components[8]);
                // A line with zero quantity picks nothing; the lines after it are still booked.
                if (quantity == 0)
                {
                    continue;
                }

                int plLineNum = int.Parse(components[1]);
                int incompleteMessageReasonKey = int.Parse(components[2]);
                string logisticCarrierCode = components[3];
                int logisticCarrierGroupingNumber = int.Parse(components[4]);
                string sscc = components[5];
                string itemCode = components[6];

                bool barcodeLUIDPairsContainsKey = false;

                int luid;

                //cache seen luids for non repeated GetLUIDBySSCCs and increased performance
                if (barcodeLUIDPairs.TryGetValue(sscc, out luid))
                {
                    barcodeLUIDPairsContainsKey = true;
                }
                else
                {
                    luid = luidProv.GetLUIDBySSCC(sscc, false);
                    barcodeLUIDPairs.Add(sscc, luid);
                }

                // Quality status, description, unit of measure and LUID key come from the matching
                // pick list line, not from the file.
                TordeniaPickListLine plLine = pl.Lines.Where(x => x.LineNum == plLineNum).FirstOrDefault();

                int? logisticUnitIdentKey = plLine.LogisticUnitIdentKey;
                string qualityStatusCode = plLine.QualityStatusCode;
                string itemDescription = plLine.ItemDescription;
                string uom = plLine.Uom;

                // Looks for free stock of this item at the machine location, grouped per LUID and
                // limited to the line's quality status and LUID key.
                GetFreeStockParams activPickingParameters = new GetFreeStockParams();
                activPickingParameters.GroupingLevel = InventoryGroupingLevel.LUID;
                activPickingParameters.ItemCode = itemCode;
                activPickingParameters.QualityStatusCodes = new List<string>() { qualityStatusCode };
                activPickingParameters.StorageLocationCode = waLocationCode;
                activPickingParameters.LogisticUnitIdentificationKey = logisticUnitIdentKey;

                // Each pair holds a LUID key and the free quantity on that LUID. Pairs are used up
                // in the order the view returns them.
                List<KeyValuePair<int?, double>> luids = new List<KeyValuePair<int?, double>>();

                using (TordeniaGetFreeStockDetailView logunits = invProv.GetFreeStock<TordeniaGetFreeStockDetailView>(activPickingParameters))
                {
                    Collection<string> freeBatchNumbers = new Collection<string>();
                    while (!logunits.EoF)
                    {
                        luids.Add(new KeyValuePair<int?, double>(logunits.LogUnitIdentKey, logunits.Quantity));

                        logunits.MoveNext();
                    }


                }

                // When the item has no free stock on the machine, the file fails with the
                // not-enough-stock error, as a line only partly covered does below.
                if (luids.Count == 0)
                {
                    throw new Exception("There is not enough stock for " + itemCode + " on " + waLocationCode);
                }

                // Each pass queries the pick list's open lines (status N or R) that have this line
                // number or were split from it through OriginalPickListLineNum. It books the next
                // portion on the first such line. When no open line remains, the loop stops, and
                // any quantity left raises the stock error below.
                while (quantity > 0 && luids.Count > 0)
                {
                    DbQueryBuilder query = conn.DbTool.GetQueryBuilder();
                    query.Append("SELECT ", query.AsIdentifier("TORDENIA_PLLI", "DocEntry"), ", ", query.AsIdentifier("TORDENIA_PLLI", "LineNum"), ", ",
                                query.AsIdentifier("TORDENIA_PLLI", "ItemCode"), ", ", query.AsIdentifier("TORDENIA_PLLI", "Dscription"), ", ",
                                query.AsIdentifier("TORDENIA_PLLI", "Quantity"), ", ", query.AsIdentifier("TORDENIA_PLLI", "LogUnitIdentKey"), ", ",
                                query.AsIdentifier("TORDENIA_PLLI", "QualityStatusCode"), ", ", query.AsIdentifier("TORDENIA_PLLI", "Uom"), @"
 FROM ", query.AsIdentifier("TORDENIA_PLLI"), @"
 WHERE ", query.AsIdentifier("TORDENIA_PLLI", "DocEntry"), " = ", plDocEntry, " AND (",
 query.AsIdentifier("TORDENIA_PLLI", "LineNum"), " = ", plLineNum, " OR ",
 query.AsIdentifier("TORDENIA_PLLI", "OriginalPickListLineNum"), " = ", plLineNum, ") AND ",
 query.AsIdentifier("TORDENIA_PLLI", "PickListLineStatus"), " IN ( ", 'N', ",", 'R', " )");



                    DataTable table = new DataTable();

                    DbCommand command = conn.CreateCommand(query);
                    using (DbDataReader dbDataReader = command.ExecuteReader())
                    {
                        table.Load(dbDataReader);
                    }
                    if (table.Rows.Count == 0)
                    {
                        break;
                    }

                    plLineNum = Convert.ToInt32(table.Rows[0]["LineNum"]);
                    logisticUnitIdentKey = luids[0].Key;
                    // Example: quantity 10 with pairs (A,4),(B,8). The first pass picks 4 and
                    // removes A, leaving 6. The second pass picks min(6,8)=6 and leaves (B,2), so
                    // quantity reaches 0.
                    double dif = Math.Min(quantity, luids[0].Value);
                    // Math.Min returns one of its two arguments, so equality holds exactly when
                    // the whole LUID quantity is taken.
                    if (dif == luids[0].Value)
                    {
                        luids.RemoveAt(0);
                    }
                    else
                    {
                        luids[0] = new KeyValuePair<int?, double>(luids[0].Key, luids[0].Value - dif);
                    }
                    quantity -= dif;




                    PickingItemInfo pickingItemInfo = new PickingItemInfo()
                    {
                        ItemCode = itemCode,
                        ItemDescription = itemDescription,
                        Quantity = dif,
                        PickListDocEntry = plDocEntry,
                        PickListLineID = plLineNum,
                        ItemTransactionalInfoKey = null,
                        QuantityPerUom = 1,
                        QualityStatusCode = qualityStatusCode,
                        Uom = uom,
                        LocationCode = waLocationCode,
                        LogisticUnitIdentKey = logisticUnitIdentKey
                    };

                    // The pick is booked onto the sscc's LUID at the output location. The carrier
                    // code is passed only when this sscc was not yet in the cache.
                    PickedResultInfo result = pickListProv.PickItem(pickingItemInfo, pickingItemInfo.PickListDocEntry,
                        luid,
                        waOutputLocationCode,
                        barcodeLUIDPairsContainsKey ? null : logisticCarrierCode,
                        false, false, null, false, null, false);
                    luidsMovedToWa.Add(result.LUID.Value);
                }

                if (quantity > 0)
                {
                    throw new Exception("There is not enough stock for " + itemCode + " on " + waLocationCode);
                }
            }

            // Duplicates are removed so each LUID is passed to the ad hoc move once.
            luidsMovedToWa = luidsMovedToWa.Distinct().ToList();

            moveProv.MakeAdHocMoveForLUIDs(luidsMovedToWa, pl.DestinationStorageLocationCode, null, null);




            // Reloaded because the picks above changed the line statuses held by the copy loaded
            // earlier.
            pl = pickListProv.GetBO(plDocEntry);
            List<int> remainingPLLines = new List<int>();
            foreach (TordeniaPickListLine line in pl.Lines)
            {
                if (line.PickListLineStatus == TordeniaPickListStatus.Closed || line.PickListLineStatus == TordeniaPickListStatus.Ready)
                {
                    remainingPLLines.Add(line.LineNum.Value);
                }
            }
            // When every line is Closed or Ready, the whole document is closed. Otherwise only
            // those lines are force closed.
            if (remainingPLLines.Count() == pl.Lines.Count())
            {
                pickListProv.CloseDocument(pl);
            }
            else
            {
                pickListProv.ForceCloseLine(pl.DocEntry.Value, remainingPLLines);
            }
        }


        /// <summary>
        /// Each line gives an item code (field 0) and a quantity (field 2) that was moved from the
        /// input location into the machine location. All lines are booked together through one
        /// MakeMoveFromMoveItemInfoList call.
        /// </summary>
        static void ImportMoveConfirmation(TordeniaMoveProvider moveProv, TordeniaInventoryProvider invProv, string waLocationCode, string waInputLocationCode, string[] lines)
        {
            List<MoveItemInfo> moveItemInfoList = new List<MoveItemInfo>();

            foreach (String rowAsString in lines)
            {
                string[] components = StringHelper.SplitCsvLine(rowAsString, ',');

                MoveItemInfo iteminfo = new MoveItemInfo();
                iteminfo.ItemCode = components[0];
                iteminfo.Quantity = double.Parse(components[2]);
                iteminfo.QuantityPerUom = 1;
                iteminfo.SourceLocationCode = waInputLocationCode;
                iteminfo.DestinationLocationCode = waLocationCode;
                GetFreeStockParams getFreeStockParams = new GetFreeStockParams();
                getFreeStockParams.ItemCode = components[0];
                getFreeStockParams.StorageLocationCode = waInputLocationCode;
                getFreeStockParams.GroupingLevel = InventoryGroupingLevel.LUID;




                using (TordeniaGetFreeStockDetailView freeStockView = invProv.GetFreeStock<TordeniaGetFreeStockDetailView>(getFreeStockParams))
                {
                    // Only the first free stock row is used. With no row, the quality status, LUID
                    // key and description stay unset and are copied through as they are.
                    if (!freeStockView.EoF)
                    {
                        iteminfo.SourceQualityStatusCode = freeStockView.QualityStatusCode;
                        iteminfo.SourceLogisticUnitIdentKey = freeStockView.LogUnitIdentKey;
                        iteminfo.ItemDescription = freeStockView.ItemName;
                    }
                }

                // Destination quality status and LUID key equal the source, so the move changes
                // only the location.
                iteminfo.DestinationQualityStatusCode = iteminfo.SourceQualityStatusCode;
                iteminfo.DestinationLogisticUnitIdentKey = iteminfo.SourceLogisticUnitIdentKey;
                moveItemInfoList.Add(iteminfo);
            }

            moveProv.MakeMoveFromMoveItemInfoList(moveItemInfoList);
        }



        #region CONTROLLER->PDX
        /// <summary>
        /// The Kardex takes single pick lists and moves only; these exports are not supported.
        /// </summary>
        public bool ExportPickListsForWarehouseAutomation(List<int> pickListDocEntries, string warehouseAutomationCode, IDictionary<string, TordeniaParameterValue> parameters, TordeniaDbConnection dbConn, FileCompleteDelegate fileCompleteDelegate)
        {
            throw new NotSupportedException();
        }

        public bool ExportMoveOrders(IDictionary<DocumentRef, string> moveOrders, IDictionary<string, TordeniaParameterValue> parameters, TordeniaDbConnection conn, FileCompleteDelegate fileCompleteDelegate)
        {
            throw new NotSupportedException();
        }

        public bool ExportCycleCountRequest(IDictionary<string, TordeniaParameterValue> parameters, TordeniaDbConnection conn, FileCompleteDelegate fileCompleteDelegate)
        {
            throw new NotSupportedException();
        }

        public bool ExportPickList(int? pickListDocEntry, IDictionary<string, TordeniaParameterValue> parameters, TordeniaDbConnection dbConn, FileCompleteDelegate fileCompleteDelegate)
        {
            string outputString;
            using (StringWriter tw = new StringWriter())
            {
                TordeniaPickListProvider plProv = new TordeniaPickListProvider(dbConn);
                TordeniaPickingLogisticUnitProvider plluProv = new TordeniaPickingLogisticUnitProvider(dbConn);

                TordeniaPickList pl = plProv.GetBO(pickListDocEntry.Value);

                TordeniaPickingLogisticUnit plkingLogisticUnit = plluProv.GetPickingLogisticUnitsForPickLists(new List<int>() { pl.DocEntry.Value })[0];

                foreach (TordeniaPickListLine plLine in pl.Lines)
                {
                    string line = string.Join(",",
                        plLine.DocEntry,
                        plLine.LineNum,
                        1,
                        plkingLogisticUnit.LogisticCarrierCode,
                        plkingLogisticUnit.GroupingNumber,
                        plLine.ItemCode,
                        "",
                        plLine.Quantity * plLine.QuantityPerUom);

                    tw.WriteLine(line);
                }

                // The millisecond timestamp keeps file names apart when the same pick list is
                // exported more than once.
                outputString = string.Format("KARDEX_PLHE_{0}_{1}.csv", pickListDocEntry, DateTime.Now.ToString("yyyyMMddHHmmssfff"));

                // Encoding.UTF8.GetBytes writes no byte order mark, so the bytes hold only the CSV
                // text.
                fileCompleteDelegate(outputString, Encoding.UTF8.GetBytes(tw.ToString()), null);
            }

            return true;
        }

        /// <summary>
        /// Produces one file per move, named with its DocEntry and a millisecond timestamp. Each
        /// line holds the item code, an empty field, Quantity times QuantityPerUom and the constant
        /// "K1".
        /// </summary>
        public bool ExportMoves(IDictionary<DocumentRef, string> moves, IDictionary<string, TordeniaParameterValue> parameters, TordeniaDbConnection conn, FileCompleteDelegate fileCompleteDelegate)
        {

            TordeniaMoveProvider moveProv = new TordeniaMoveProvider(conn);

            string outputString;
            using (StringWriter tw = new StringWriter())
            {
                foreach (KeyValuePair<DocumentRef, string> mov in moves)
                {
                    // Clears the shared writer so each file holds only the lines of its own move.
                    tw.GetStringBuilder().Clear();
                    TordeniaMove move = moveProv.GetBO(mov.Key.DocEntry);
                    foreach (TordeniaMoveLine moveLine in move.Lines)
                    {
                        string line = string.Join(",", moveLine.ItemCode, "", moveLine.Quantity * moveLine.QuantityPerUom, "K1");
                        tw.WriteLine(line);
                    }
                    outputString = string.Format("KARDEX_MVHE_{0}_{1}.csv", move.DocEntry, DateTime.Now.ToString("yyyyMMddHHmmssfff"));

                    fileCompleteDelegate(outputString, Encoding.UTF8.GetBytes(tw.ToString()), null);
                }
            }

            return true;
        }
        #endregion


        /// <summary>
        /// The counted quantity of each item minus its stock at the machine location gives the
        /// difference that CreateMoveItemInfoListForProcessingStockDifferences books. Example: 7
        /// counted against 10 in stock gives -3. An item in stock but absent from the file gives
        /// minus its stock. With an empty file, all stock there becomes negative.
        /// </summary>
        void ImportCycleCount(string waLocationCode, string[] lines, TordeniaInventoryProvider invProv, TordeniaItemAllConnectionsProvider itemProv, TordeniaDbConnection conn)
        {


            List<string> listOfItemCodes;
            TordeniaDictionary<string, double> itemCodeQuantityPairs = GetCycleCountImportInfo(lines, out listOfItemCodes);
            TordeniaDictionary<string, TordeniaItemInfo> itemCodeItemInfoPairs = itemProv.GetCachedItemInfoInDictionary(listOfItemCodes);


            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                TordeniaDictionary<string, InventoryItemInfo> inventoryItemInfos = new TordeniaDictionary<string, InventoryItemInfo>();

                foreach (string itemCode in itemCodeQuantityPairs.Keys)
                {
                    TordeniaItemInfo itemInfo;
                    if (!itemCodeItemInfoPairs.TryGetValue(itemCode, out itemInfo))
                    {
                        // ThrowError always throws, so the code after this check runs only for
                        // known items.
                        ThrowError(string.Format("Item code {0} does not exist.", itemCode));
                    }

                    InventoryItemInfo inventoryItemInfo = new InventoryItemInfo()
                    {
                        Quantity = itemCodeQuantityPairs[itemCode],
                        ItemCode = itemCode,
                        ItemInfo = itemInfo
                    };
                    inventoryItemInfos.Add(itemCode, inventoryItemInfo);
                }

                InventoryReportParams inventoryReportParameters = new InventoryReportParams();
                inventoryReportParameters.StorageLocationFrom = waLocationCode;
                inventoryReportParameters.GroupBy = InventoryReportGroupByParameter.Item;
                using (TordeniaInventoryReportView freeStock = invProv.GetInventoryReport(inventoryReportParameters))
                {
                    while (!freeStock.EoF)
                    {
                        InventoryItemInfo inventoryItemInfo;
                        if (inventoryItemInfos.TryGetValue(freeStock.ItemCode, out inventoryItemInfo))
                        {
                            inventoryItemInfo.Quantity -= freeStock.Quantity;
                        }
                        else
                        {
                            TordeniaItemInfo itemInfo;
                            if (!itemCodeItemInfoPairs.TryGetValue(freeStock.ItemCode, out itemInfo))
                            {
                                // Items that appear only in the inventory report were not in the
                                // first lookup, so they are fetched one at a time here.
                                itemInfo = itemProv.GetCachedItemInfo(freeStock.ItemCode);
                            }
                            InventoryItemInfo inventoryItemInfo2 = new InventoryItemInfo()
                            {
                                Quantity = -freeStock.Quantity,
                                ItemCode = freeStock.ItemCode,
                                ItemDescription = freeStock.ItemName,
                                ItemInfo = itemInfo
                            };
                            inventoryItemInfos.Add(freeStock.ItemCode, inventoryItemInfo2);
                        }

                        freeStock.MoveNext();
                    }
                }

                List<MoveItemInfo> itemInfoList = CreateMoveItemInfoListForProcessingStockDifferences(waLocationCode, inventoryItemInfos, conn, invProv);

                // Skips the move when every difference nets to zero.
                if (itemInfoList.Count != 0)
                {
                    TordeniaMoveProvider moveProvider = new TordeniaMoveProvider(conn);
                    moveProvider.MakeMoveFromMoveItemInfoList(itemInfoList);
                }

                scope.Complete();
            }
        }

        /// <summary>
        /// Negative differences move free stock from the machine location to the warehouse's lost
        /// and found location. Positive differences move stock back from lost and found, and any
        /// part not covered there is booked as an adjustment with no LUID. Rows are read in
        /// FIFO_Quantity_LUID order. Zero differences add nothing.
        /// </summary>
        List<MoveItemInfo> CreateMoveItemInfoListForProcessingStockDifferences(string waLocationCode, TordeniaDictionary<string, InventoryItemInfo> inventoryItemInfos, TordeniaDbConnection dbConn, TordeniaInventoryProvider invProv)
        {
            List<MoveItemInfo> itemInfoList = null;

            try
            {
                itemInfoList = new List<MoveItemInfo>();

                TordeniaOseWarehouseInfo waInfo = new TordeniaOseProvider(dbConn).GetTordeniaWarehouseInfo(waLocationCode);

                TordeniaItemTransactionalInfoProvider itemTransactionalInfoProvider = new TordeniaItemTransactionalInfoProvider(dbConn);
                string qualityStatusCodeForCycleCounting = new TordeniaOseCompanyProvider(dbConn).GetCompanyInfo().QualityStatusCodeForCycleCounting;
                // The batch number used for adjustments of batch-managed items comes from the
                // cycle count controller's parameters.
                string batchForCycleCount = TordeniaParameterValueProvider.GetParameterValue<string>(new TordeniaCycleCountProvider(dbConn).GetParametersCycleCountController(), "CC-DBAHB", "CC_BATCH");
                foreach (InventoryItemInfo inventoryItemInfo in inventoryItemInfos.Values)
                {
                    if (inventoryItemInfo.Quantity < 0)
                    {
                        GetFreeStockParams searchFreeStockParams = new GetFreeStockParams()
                        {
                            ItemCode = inventoryItemInfo.ItemCode,
                            StorageLocationCode = waLocationCode,
                            GroupingLevel = InventoryGroupingLevel.LUID,
                            OrderBy = FreeStockOrderBy.FIFO_Quantity_LUID
                        };

                        using (TordeniaGetFreeStockDetailView freeStockView = invProv.GetFreeStock<TordeniaGetFreeStockDetailView>(searchFreeStockParams))
                        {
                            while (!freeStockView.EoF)
                            {
                                if (inventoryItemInfo.Quantity == 0)
                                {
                                    break;
                                }

                                MoveItemInfo info = new MoveItemInfo
                                {
                                    SourceLocationCode = waLocationCode,
                                    SourceLogisticUnitIdentKey = freeStockView.LogUnitIdentKey,
                                    SourceTordeniaWhsCode = waInfo.TordeniaWarehouseCode,
                                    SourceQualityStatusCode = freeStockView.QualityStatusCode,
                                    DestinationLocationCode = waInfo.StorageLocationCodeLostAndFound,
                                    DestinationQualityStatusCode = freeStockView.QualityStatusCode,
                                    DestinationLogisticUnitIdentKey = freeStockView.LogUnitIdentKey,
                                    DestinationTordeniaWhsCode = waInfo.TordeniaWarehouseCode,
                                    ItemCode = freeStockView.ItemCode,
                                    ItemDescription = freeStockView.ItemName,
                                };

                                // The transactional key is kept only for items tracked by batch,
                                // second batch or best-before date; for all others it is null.
                                if (inventoryItemInfo.ItemInfo.HasBatchnumber || inventoryItemInfo.ItemInfo.HasSecondBatchNumber || inventoryItemInfo.ItemInfo.HasBestBeforeDate)
                                {
                                    info.ItemTransactionalInfoKey = freeStockView.ItemTransactionalInfoKey;
                                }
                                else
                                {
                                    info.ItemTransactionalInfoKey = null;
                                }

                                info.Uom = freeStockView.Uom;
                                info.QuantityPerUom = 1;
                                // Example: difference -3 with rows of 2 and 5. The first move
                                // takes 2 and leaves -1; the second takes 1 and leaves 0, and the
                                // next pass breaks.
                                double remQuant = Math.Min((Math.Abs(inventoryItemInfo.Quantity)), freeStockView.Quantity);
                                info.Quantity = remQuant;
                                inventoryItemInfo.Quantity += remQuant;
                                itemInfoList.Add(info);

                                freeStockView.MoveNext();
                            }
                            // Logged only when the location had no free stock rows at all for the
                            // item.
                            if (freeStockView.RecordCount == 0)
                            {
                                s_log.ErrorFormat("Error when processing lost stock: Item '{0}' with quantity '{1}' will not be processed because there is no free stock.", inventoryItemInfo.ItemCode, inventoryItemInfo.Quantity);
                            }
                        }
                    }
                    else if (inventoryItemInfo.Quantity > 0)
                    {
                        GetFreeStockParams searchFreeStockParams = new GetFreeStockParams()
                        {
                            ItemCode = inventoryItemInfo.ItemCode,
                            StorageLocationCode = waInfo.StorageLocationCodeLostAndFound,
                            GroupingLevel = InventoryGroupingLevel.LUID,
                            OrderBy = FreeStockOrderBy.FIFO_Quantity_LUID
                        };

                        using (TordeniaGetFreeStockDetailView freeStockView = invProv.GetFreeStock<TordeniaGetFreeStockDetailView>(searchFreeStockParams))
                        {
                            while (!freeStockView.EoF)
                            {
                                if (inventoryItemInfo.Quantity == 0)
                                {
                                    break;
                                }

                                MoveItemInfo itemInfo = new MoveItemInfo
                                {
                                    SourceLocationCode = waInfo.StorageLocationCodeLostAndFound,
                                    SourceLogisticUnitIdentKey = freeStockView.LogUnitIdentKey,
                                    SourceTordeniaWhsCode = waInfo.TordeniaWarehouseCode,
                                    SourceQualityStatusCode = freeStockView.QualityStatusCode,
                                    DestinationLocationCode = waLocationCode,
                                    DestinationQualityStatusCode = freeStockView.QualityStatusCode,
                                    DestinationLogisticUnitIdentKey = freeStockView.LogUnitIdentKey,
                                    DestinationTordeniaWhsCode = waInfo.TordeniaWarehouseCode,
                                    ItemCode = freeStockView.ItemCode,
                                    ItemDescription = freeStockView.ItemName,
                                };

                                if (inventoryItemInfo.ItemInfo.HasBatchnumber || inventoryItemInfo.ItemInfo.HasSecondBatchNumber || inventoryItemInfo.ItemInfo.HasBestBeforeDate)
                                {
                                    itemInfo.ItemTransactionalInfoKey = freeStockView.ItemTransactionalInfoKey;
                                }
                                else
                                {
                                    itemInfo.ItemTransactionalInfoKey = null;
                                }

                                itemInfo.Uom = freeStockView.Uom;
                                itemInfo.QuantityPerUom = 1;
                                // Example: difference 5 with a single lost and found row of 2.
                                // This moves 2 and leaves 3 for the adjustment below.
                                itemInfo.Quantity = Math.Min(inventoryItemInfo.Quantity, freeStockView.Quantity);
                                inventoryItemInfo.Quantity -= itemInfo.Quantity;
                                itemInfoList.Add(itemInfo);

                                freeStockView.MoveNext();
                            }

                            // The loop breaks only at zero, so a nonzero remainder here means
                            // every lost and found row was used up. The remainder becomes one
                            // adjustment move.
                            if (inventoryItemInfo.Quantity != 0 && (freeStockView.RecordCount == 0 || freeStockView.EoF))
                            {
                                //there is no physical stock in the lost and found
                                //create an external adjustement move named stock difference

                                MoveItemInfo itemInfo = new MoveItemInfo
                                {
                                    SourceLocationCode = waInfo.StorageLocationCodeLostAndFound,
                                    SourceLogisticUnitIdentKey = null,
                                    SourceTordeniaWhsCode = waInfo.TordeniaWarehouseCode,
                                    SourceQualityStatusCode = qualityStatusCodeForCycleCounting,
                                    DestinationLocationCode = waLocationCode,
                                    DestinationQualityStatusCode = qualityStatusCodeForCycleCounting,
                                    DestinationLogisticUnitIdentKey = null,
                                    DestinationTordeniaWhsCode = waInfo.TordeniaWarehouseCode,
                                    ItemCode = inventoryItemInfo.ItemCode,
                                    ItemDescription = inventoryItemInfo.ItemDescription,
                                };

                                if (inventoryItemInfo.ItemInfo.HasBatchnumber || inventoryItemInfo.ItemInfo.HasSecondBatchNumber || inventoryItemInfo.ItemInfo.HasBestBeforeDate)
                                {
                                    // Gets or creates the transactional info key for the
                                    // configured cycle count batch, with no second batch or
                                    // best-before date.
                                    itemInfo.ItemTransactionalInfoKey = itemTransactionalInfoProvider.GetCreateItemTransactionalInfoKey(inventoryItemInfo.ItemCode, batchForCycleCount, null, null);
                                }
                                else
                                {
                                    itemInfo.ItemTransactionalInfoKey = null;
                                }

                                itemInfo.QuantityPerUom = 1;
                                itemInfo.Quantity = inventoryItemInfo.Quantity;
                                itemInfoList.Add(itemInfo);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }

            return itemInfoList;
        }


        /// <summary>
        /// Always throws, so the code after each call runs only when the caller's check passed.
        /// </summary>
        void ThrowError(string message)
        {
            s_log.Error(message);
            throw new FensanixException(message);
        }

        /// <summary>
        /// Sums the quantity (field 2) per item code (field 0) across all lines. Example: "A,x,2"
        /// and "A,y,3" give A=5. listOfItemCodes keeps each code once, in order of first
        /// appearance. A line with fewer than three fields throws with its 1-based line number.
        /// </summary>
        private TordeniaDictionary<string, double> GetCycleCountImportInfo(string[] lines, out List<string> listOfItemCodes)
        {
            TordeniaDictionary<string, double> itemCodeQuantityPair = new TordeniaDictionary<string, double>();
            listOfItemCodes = new List<string>();

            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i];
                string[] parts = StringHelper.SplitCsvLine(line, ',');
                if (parts.Length < 3)
                {
                    ThrowError(string.Format("Line number {0} does not contain the correct number of fields. Line value: {1}", i + 1, line));
                }

                string itemCode = parts[0];
                double quantity = Convert.ToDouble(parts[2]);
                if (!itemCodeQuantityPair.ContainsKey(parts[0]))
                {
                    itemCodeQuantityPair.Add(itemCode, quantity);
                    listOfItemCodes.Add(itemCode);
                }
                else
                {
                    itemCodeQuantityPair[itemCode] += quantity;
                }
            }

            return itemCodeQuantityPair;
        }
    }
}
