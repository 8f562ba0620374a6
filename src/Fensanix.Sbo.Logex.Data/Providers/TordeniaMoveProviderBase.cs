/*
 * Builds move documents and imports move files. Every move method collects lines into one new
 * TordeniaMove, filling them either from inventory view rows through AddMoveLineFromInventory or
 * from MoveItemInfo objects, and then hands the move to AddMove. AddMove writes the document only
 * when it has lines, and it goes through the AddBO override, which runs the Add transaction
 * notification; the AddLine override handles each stored line. The import side reads the folders
 * from configuration and resolves the interface class from an extension property.
 * ProcessImportFile then uses three separate transactions per file: one to create or reload the
 * monitor record, one for the import itself, and one to save the monitor record.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Transactions;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Extensions.Interfacing;
using Fensanix.Sbo.Logex.Data.ViewObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Provider for <see cref="TordeniaMove" /> documents: ad hoc moves, moves by inventory key or
    /// logistic unit, quality status changes and the move and stock QS change imports.
    /// </summary>
    public class TordeniaMoveProviderBase : TordeniaDocumentProvider<TordeniaMove, TordeniaMoveLine>
    {
        #region Trace logging

        /// <summary>
        /// Besides logging, this logger instance is the lock object GetInterface uses while it
        /// resolves the interface types.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Static variables

        /// <summary>
        /// Stock transfer provider set by the derived provider's static constructor.
        /// </summary>
        protected internal static ITordeniaStockTransferProvider s_stockTransferProvider;

        /// <summary>
        /// Cached type of the move import interface (property IPMXMV), filled by GetInterface. It
        /// is static, so all provider instances share one resolution.
        /// </summary>
        private static Type s_tordeniaMoveInterface;

        /// <summary>
        /// Cached type of the stock QS change interface (property IPSTKQSC), filled and shared in
        /// the same way as the move interface field.
        /// </summary>
        private static Type s_tordeniaStockQSChangeInterface;

        #endregion

        #region Constructors

        public TordeniaMoveProviderBase()
        {
            // do nothing
        }

        public TordeniaMoveProviderBase(TordeniaDbConnection conn)
        {
            // Every method here builds its helper providers from Connection, so those providers
            // work on this same connection.
            Connection = conn;
        }

        #endregion

        /// <summary>
        /// A stored move line takes the pick-list locks along with the goods, consumes the pick-list
        /// line it is based on, and carries the pick-list link to the move that holds the goods now.
        /// </summary>
        protected override void AddLine(SboBusinessObject bo, TordeniaBusinessObjectLine line)
        {
            // The base call comes first; the locking, pick-list and link steps below all work on
            // the line it has just handled.
            base.AddLine(bo, line);
            var moveLine = (TordeniaMoveLine)line;
            new TordeniaInventoryLockingDetailProvider(Connection).UpdateInventoryLockingDetailsByMove(moveLine);
            // Only lines whose base document is a pick list consume a pick-list line; lines with
            // any other base type, or none, skip this step.
            if (SboHelper.IsSameObjectType("TORDENIA_PLHE", moveLine.BaseType))
            {
                new TordeniaPickListProvider(Connection).ConsumePickListLineByMoveLine(moveLine);
            }
            // AddLink and then UpdateLink run for every line, whatever its base type.
            var linkProvider = new TordeniaLinkPickListLastMoveProvider(Connection);
            linkProvider.AddLink(moveLine);
            linkProvider.UpdateLink(moveLine);
        }

        /// <summary>
        /// The Add notification is raised once the move and its lines are written: the transaction
        /// notification takes the stock from each line's source and puts it on its destination.
        /// </summary>
        public override string AddBO(TordeniaMove bo)
        {
            // base.AddBO writes the move, and each of its lines goes through AddLine. The
            // notification runs only afterwards, and it does not run at all when the base call
            // throws.
            string docEntry = base.AddBO(bo);
            RunTransactionNotification(bo, SboTransactionType.Add);
            return docEntry;
        }

        /// <summary>
        /// Adds a move the system makes itself (pick, pack and count handling). This provider
        /// applies the same checks to it as to any move, so the flag changes nothing here.
        /// </summary>
        public string AddBO(TordeniaMove bo, bool isInternalMove)
        {
            return AddBO(bo);
        }

        #region Queries

        public static string GetQueryGetAllMoveLines(int? moveEntry, DbTool dbTool, ArchivingInfo archivingInfo)
        {
            return SboCommands.GetQueryGetAllMoveLines(moveEntry, dbTool, archivingInfo);
        }

        public TordeniaDictionary<string, TordeniaParameterValue> GetParametersMoveController()
        {
            TordeniaParameterValueProvider tordeniaParameterValueProvider = new TordeniaParameterValueProvider(Connection);
            // Loads the parameter group MVCTRL as a dictionary keyed by string; a new parameter
            // provider is made on each call.
            return tordeniaParameterValueProvider.GetParameterValuesAsDictionary("MVCTRL",
                true, true, true, true);
        }

        #endregion

        #region Quality status

        /// <summary>
        /// Adds an error when the location is an active pick location and the quality status may
        /// not be shipped.
        /// </summary>
        public void CheckQualityStatus(string storageLocationCode, string qualityStatusCode, Collection<FensanixError> errors)
        {
            // A missing location or status adds no error. The collection is only appended to, so a
            // caller can gather the results of several checks in one list.
            if (string.IsNullOrEmpty(storageLocationCode) || string.IsNullOrEmpty(qualityStatusCode))
                return;

            TordeniaOseStorageLocationProvider locationProvider = new TordeniaOseStorageLocationProvider(Connection);
            // The active pick locations and the shippable statuses are loaded again on every call,
            // and the status check runs only for an active pick location.
            if (locationProvider.GetActivePickLocationsAsCollection().Contains(storageLocationCode))
            {
                TordeniaQualityStatusProvider qualityStatusProvider = new TordeniaQualityStatusProvider(Connection);
                if (!qualityStatusProvider.GetQualityStatusesCanBeShippedAsCollection().Contains(qualityStatusCode))
                {
                    errors.Add(FensanixErrors.QualityStatusCodeNotAllowedOnPickLocation(s_log, storageLocationCode, qualityStatusCode));
                }
            }
        }

        public Collection<DocumentRef> ChangeQualityStatus(Collection<int> inventoryKeys, string qualityStatusCode)
        {
            // A null reason makes SetReason leave the reason fields of every line unset.
            return ChangeQualityStatus(inventoryKeys, qualityStatusCode, null);
        }

        /// <summary>
        /// Changes the quality status of the whole stock of each inventory key.
        /// </summary>
        public Collection<DocumentRef> ChangeQualityStatus(Collection<int> inventoryKeys, string qualityStatusCode, ReasonInfo reasonInfo)
        {
            TordeniaDictionary<int, KeyValuePair<double?, double?>> keysToQuantity = new TordeniaDictionary<int, KeyValuePair<double?, double?>>();
            foreach (int key in inventoryKeys)
            {
                // A pair of (null, null) tells the four-argument overload to take the key's whole
                // stock, both the quantity and the second-unit quantity.
                keysToQuantity.Add(key, new KeyValuePair<double?, double?>(null, null));
            }
            return ChangeQualityStatus(keysToQuantity, qualityStatusCode, reasonInfo, null);
        }

        /// <summary>
        /// Changes the quality status of the stock of each inventory key by a move on the same
        /// location and logistic unit. A null quantity (or weight) takes the whole stock of the key.
        /// </summary>
        public Collection<DocumentRef> ChangeQualityStatus(TordeniaDictionary<int, KeyValuePair<double?, double?>> inventoryKeysToQuantity, string qualityStatusCode, ReasonInfo reasonInfo, string information1)
        {
            TordeniaInventoryProvider inventoryProvider = new TordeniaInventoryProvider(Connection);
            TordeniaQualityStatusProvider qualityStatusProvider = new TordeniaQualityStatusProvider(Connection);

            using (TordeniaMove move = GetNewBO())
            {
                foreach (int key in inventoryKeysToQuantity.Keys)
                {
                    // A key with no inventory row is skipped without an error.
                    using (TordeniaInventoryView view = inventoryProvider.GetInventoryForKey(key))
                    {
                        if (!view.EoF)
                        {
                            // A key already in the target status gets no line. If every key is
                            // skipped this way, AddMove sees no lines and returns an empty
                            // collection without adding a document.
                            if (view.QualityStatusCode == qualityStatusCode)
                                continue;

                            // A change that is not allowed throws and ends the whole call. AddMove
                            // is never reached, so no move is added for any of the keys.
                            if (!qualityStatusProvider.CanQualityStatusBeChanged(view.QualityStatusCode, qualityStatusCode))
                                throw new FensanixException(FensanixErrors.QualityStatusChangeNotAllowed(s_log, view.QualityStatusCode, qualityStatusCode));

                            KeyValuePair<double?, double?> quantity = inventoryKeysToQuantity[key];
                            // The source location and logistic unit are used as the destination
                            // too, so only the status changes. For a pair (null, 5) the line takes
                            // view.Quantity and view.QuantityUom2, and the 5 is ignored. A pair
                            // (3, null) gives 3 and a null second quantity, and (3, 1.5) gives 3
                            // and 1.5.
                            TordeniaMoveLine line = AddMoveLineFromInventory(move, view, view.StorLocCode, view.LUID,
                                quantity.Key ?? view.Quantity, quantity.Key == null ? view.QuantityUom2 : quantity.Value, information1);
                            // This overrides the status derived from the destination location
                            // inside AddMoveLineFromInventory.
                            line.DestinationQualityStatusCode = qualityStatusCode;
                            SetReason(line, reasonInfo);
                        }
                    }
                }

                // All keys end up in one move, so the call returns at most one reference.
                return AddMove(move);
            }
        }

        #endregion

        #region Moves

        /// <summary>
        /// Makes one move of the given items. A destination location or logistic unit given here
        /// is used for every item; otherwise each item's own destination is used.
        /// </summary>
        public Collection<DocumentRef> MakeAdHocMove(List<MoveItemInfo> listOfItemsToMove, int? destinationLUID, string destinationLocationCode)
        {
            foreach (MoveItemInfo info in listOfItemsToMove)
            {
                // An empty location or a null logistic unit keeps each item's own destination. The
                // MoveItemInfo objects are changed in place, so the caller's list shows the new
                // destinations afterwards.
                if (!string.IsNullOrEmpty(destinationLocationCode))
                    info.DestinationLocationCode = destinationLocationCode;
                if (destinationLUID != null)
                    info.DestinationLogisticUnitIdentKey = destinationLUID;
            }

            return MakeMoveFromMoveItemInfoList(listOfItemsToMove);
        }

        /// <summary>
        /// Moves all stock of the given logistic units, which keep their key, to the location.
        /// </summary>
        public Collection<DocumentRef> MakeAdHocMoveForLUIDs(IEnumerable<int> luids, string destinationLocationCode, ReasonInfo reasonInfo, string information1 = null)
        {
            TordeniaInventoryProvider inventoryProvider = new TordeniaInventoryProvider(Connection);

            using (TordeniaMove move = GetNewBO())
            {
                foreach (int luid in luids)
                {
                    // A logistic unit can hold several inventory rows, and each row becomes one
                    // line. The destination unit is the row's own unit, so the unit keeps its key
                    // and AddMoveLineFromInventory carries over its MasterLUID.
                    using (TordeniaInventoryView view = inventoryProvider.GetProductsOnSSCC(luid))
                    {
                        while (!view.EoF)
                        {
                            TordeniaMoveLine line = AddMoveLineFromInventory(move, view, destinationLocationCode, view.LUID, view.Quantity, view.QuantityUom2, information1);
                            SetReason(line, reasonInfo);
                            view.MoveNext();
                        }
                    }
                }

                return AddMove(move);
            }
        }

        /// <summary>
        /// Moves all stock of a (picked) logistic unit to the location; docRef is null when the
        /// logistic unit holds nothing.
        /// </summary>
        public void MovePickedLUIDToLocation(int luid, string destinationLocationCode, string information1, out DocumentRef docRef)
        {
            // A single unit is wrapped in an array. Because AddMove gives at most one reference,
            // only the first one is taken.
            Collection<DocumentRef> docRefs = MakeAdHocMoveForLUIDs(new[] { luid }, destinationLocationCode, null, information1);
            docRef = docRefs.Count > 0 ? docRefs[0] : null;
        }

        /// <summary>
        /// Moves the given quantity of each inventory key to the location. The stock keeps its
        /// logistic unit unless ClearDestinationLUID is set.
        /// </summary>
        public Collection<DocumentRef> MoveInventoryByKey(TordeniaDictionary<int, MoveItemInfo> inventoryKeysToQuantity, string destinationLocationCode)
        {
            TordeniaInventoryProvider inventoryProvider = new TordeniaInventoryProvider(Connection);

            using (TordeniaMove move = GetNewBO())
            {
                foreach (int key in inventoryKeysToQuantity.Keys)
                {
                    MoveItemInfo info = inventoryKeysToQuantity[key];
                    using (TordeniaInventoryView view = inventoryProvider.GetInventoryForKey(key))
                    {
                        if (!view.EoF)
                        {
                            // ClearDestinationLUID gives the line a null destination unit, which
                            // also clears its MasterLUID in AddMoveLineFromInventory. The
                            // quantities from info are used as given and are not compared with the
                            // stock of the key here.
                            TordeniaMoveLine line = AddMoveLineFromInventory(move, view, destinationLocationCode,
                                info.ClearDestinationLUID ? null : view.LUID, info.Quantity, info.QuantityUom2, info.Information1);
                            SetReason(line, info.Reason);
                        }
                    }
                }

                return AddMove(move);
            }
        }

        /// <summary>
        /// Moves the whole stock of each inventory key to the location.
        /// </summary>
        public Collection<DocumentRef> MoveInventoryByKey(IList<int> inventoryKeys, string destinationLocationCode)
        {
            TordeniaInventoryProvider inventoryProvider = new TordeniaInventoryProvider(Connection);

            using (TordeniaMove move = GetNewBO())
            {
                // One view covers all keys. Keys without stock yield no line, and no reason is set
                // on these lines.
                using (TordeniaInventoryView view = inventoryProvider.GetInventoryForKeys(inventoryKeys))
                {
                    while (!view.EoF)
                    {
                        AddMoveLineFromInventory(move, view, destinationLocationCode, view.LUID, view.Quantity, view.QuantityUom2, null);
                        view.MoveNext();
                    }
                }

                return AddMove(move);
            }
        }

        /// <summary>
        /// Makes one move with a line for each item; the serial numbers of an item are linked to
        /// its line. Returns the reference of the move, or an empty collection when there is
        /// nothing to move.
        /// </summary>
        public Collection<DocumentRef> MakeMoveFromMoveItemInfoList(IEnumerable<MoveItemInfo> moveItemInfoList)
        {
            TordeniaOseStorageLocationProvider storageLocationProvider = new TordeniaOseStorageLocationProvider(Connection);
            TordeniaItemAllConnectionsProvider itemProvider = new TordeniaItemAllConnectionsProvider(Connection);
            TordeniaSerialNumberProvider serialProvider = new TordeniaSerialNumberProvider(Connection);
            // Maps each line number to the serial keys that must be linked to it once the move
            // exists. serialsAdded gathers the distinct serial strings over all items so they can
            // be reported in one call.
            TordeniaDictionary<int, Collection<int>> serialLinesDictionary = new TordeniaDictionary<int, Collection<int>>();
            Collection<string> serialsAdded = new Collection<string>();

            using (TordeniaMove move = GetNewBO())
            {
                foreach (MoveItemInfo info in moveItemInfoList)
                {
                    // Each item gets a line, so the returned collection is empty only when the
                    // list holds no items.
                    TordeniaMoveLine line = GetNewAddedLine(move);
                    line.ItemCode = info.ItemCode;
                    line.ItemDescription = info.ItemDescription;
                    line.ItemTransactionalInfoKey = info.ItemTransactionalInfoKey;
                    line.Quantity = info.Quantity;
                    // A QuantityPerUom of 0 is stored as 1.
                    line.QuantityPerUom = info.QuantityPerUom == 0 ? 1 : info.QuantityPerUom;
                    line.Uom = info.Uom;
                    line.Uom2 = info.Uom2;
                    line.QuantityUom2 = info.QuantityUom2;
                    line.SourceStorageLocationCode = info.SourceLocationCode;
                    line.SourceLogisticUnitIdentKey = info.SourceLogisticUnitIdentKey;
                    line.SourceQualityStatusCode = info.SourceQualityStatusCode;
                    line.DestinationStorageLocationCode = info.DestinationLocationCode;
                    // ClearDestinationLUID drops the destination unit even when info supplies one.
                    line.DestinationLogisticUnitIdentKey = info.ClearDestinationLUID ? null : info.DestinationLogisticUnitIdentKey;
                    // The location provider decides the destination status. It is passed the
                    // requested status, or the source status when no status was requested.
                    line.DestinationQualityStatusCode = storageLocationProvider.GetQualityStatusForLocation(info.DestinationLocationCode,
                        info.DestinationQualityStatusCode ?? info.SourceQualityStatusCode);
                    line.IsLogisticCarrier = info.IsLogisticCarrier;
                    line.BoxCode = info.BoxCode;
                    line.Compartment = info.Compartment;
                    line.MasterLUID = info.MasterLUID;
                    line.Information1 = info.Information1;
                    line.BaseType = info.BaseType;
                    line.BaseEntry = info.BaseEntry;
                    line.BaseLine = info.BaseLine;
                    SetReason(line, info.Reason);

                    if (info.ListOfSerialNumbers != null && info.ListOfSerialNumbers.Count > 0)
                    {
                        TordeniaItemInfo item = itemProvider.GetCachedItemInfo(info.ItemCode);
                        // Serial keys are found or created before the move is added. Only items
                        // that track serial numbers by location pass the destination logistic
                        // unit; all other items pass null.
                        TordeniaDictionary<string, SerialNumberDetails> serialParents = serialProvider.GetCreateSerialNumberKeyList(item.ItemCode, info.ListOfSerialNumbers, info.ItemTransactionalInfoKey, true, true, item.TrackLocationSerialNumber ? line.DestinationLogisticUnitIdentKey : null, info.DestinationTordeniaWhsCode, null);

                        if (!serialLinesDictionary.ContainsKey((int)line.LineNum))
                        {
                            serialLinesDictionary.Add((int)line.LineNum, new Collection<int>());
                        }
                        foreach (string serial in serialParents.Keys)
                        {
                            // A serial that appears twice for a line is linked once, and a serial
                            // that appears for several items is reported once.
                            if (!serialLinesDictionary[(int)line.LineNum].Contains(serialParents[serial].TordeniaInternalKey))
                                serialLinesDictionary[(int)line.LineNum].Add(serialParents[serial].TordeniaInternalKey);
                            if (!serialsAdded.Contains(serial))
                                serialsAdded.Add(serial);
                        }
                    }
                }

                Collection<DocumentRef> docRefs = AddMove(move);

                // Serial links are made only after the move was stored, since they need its
                // DocEntry.
                if (docRefs.Count > 0 && serialLinesDictionary.Count > 0)
                {
                    TordeniaSerialNumberLinkToDocumentProvider docSerialLinkProvider = new TordeniaSerialNumberLinkToDocumentProvider(Connection);
                    foreach (int lineNum in serialLinesDictionary.Keys)
                    {
                        foreach (int serialKey in serialLinesDictionary[lineNum])
                        {
                            using (TordeniaSerialNumberLinkToDocument docSerialLink = docSerialLinkProvider.GetNewBO())
                            {
                                // AddMove returns at most one reference, so docRefs[0] is the move
                                // just added.
                                docSerialLink.BaseEntry = docRefs[0].DocEntry;
                                docSerialLink.BaseLine = lineNum;
                                // This is the same object type that AddMove uses for the move's
                                // reference.
                                docSerialLink.BaseType = "TORDENIA_MVHE";
                                docSerialLink.SerialKey = serialKey;
                                docSerialLinkProvider.AddBO(docSerialLink);
                            }
                        }
                    }
                    // The serial provider is notified once, with all serials of the move.
                    serialProvider.SerialNumbersAdded(serialsAdded, docRefs[0]);
                }

                return docRefs;
            }
        }

        #endregion

        #region Import

        public void ImportMove()
        {
            // Without a monitor entry, every file in the input folder is imported.
            ImportMove(null);
        }

        /// <summary>
        /// Imports every move file of the input folder, or with intfLogDocEntry the one file of
        /// that monitor record again from the error folder.
        /// </summary>
        public void ImportMove(int? intfLogDocEntry)
        {
            try
            {
                string inputPath, archivedPath, errorPath;
                // The folders come from configuration; CreateDirectory below leaves an existing
                // folder as it is and creates a missing one.
                GetImportPaths(out inputPath, out archivedPath, out errorPath);

                ITordeniaMoveInterface intf = (ITordeniaMoveInterface)GetInterface(ref s_tordeniaMoveInterface, "IPMXMV");

                Directory.CreateDirectory(inputPath);
                Directory.CreateDirectory(archivedPath);
                Directory.CreateDirectory(errorPath);

                // When a monitor entry is given, the loop runs once, and ProcessImportFile takes
                // the real file from that record in the error folder instead of this name.
                foreach (string file in intfLogDocEntry == null ? intf.GetFiles(inputPath) : new string[] { "REPROCESSING" })
                {
                    ProcessImportFile("TORDENIA_MVHE", file, intfLogDocEntry, archivedPath, errorPath, delegate (string filePath, TordeniaDbConnection conn)
                    {
                        Collection<DocumentRef> docRefs = intf.ImportMove(filePath, conn);
                        // Only a result of exactly one document is linked to the monitor record.
                        // No document, or several, leaves the link empty, and the file still
                        // counts as processed.
                        return docRefs != null && docRefs.Count == 1 ? (int?)docRefs[0].DocEntry : null;
                    });
                }
            }
            catch (Exception ex)
            {
                // Errors while reading paths, resolving the interface or creating folders are
                // logged and not rethrown. Errors for a single file are handled inside
                // ProcessImportFile.
                s_log.Error(string.Empty, ex);
            }
        }

        /// <summary>
        /// Lets the stock QS change interface run its import; each file it hands back is processed
        /// with an interface monitor record.
        /// </summary>
        public void ImportStockQSChange()
        {
            try
            {
                ITordeniaStockQSChangeInterface intf = (ITordeniaStockQSChangeInterface)GetInterface(ref s_tordeniaStockQSChangeInterface, "IPSTKQSC");
                StockQSChangeImportHandler handler = new StockQSChangeImportHandler(this, intf);
                // The handler gets the same configured folders as the move import before the
                // folders are created and the interface is run.
                handler.SetDefaultPaths();

                Directory.CreateDirectory(handler.InputPath);
                Directory.CreateDirectory(handler.ArchivePath);
                Directory.CreateDirectory(handler.ErrorPath);

                // The interface drives this import and calls the handler's Process for each file
                // it takes on.
                intf.ImportStockQSChange(handler);
            }
            catch (Exception ex)
            {
                s_log.Error(string.Empty, ex);
            }
        }

        private void GetImportPaths(out string inputPath, out string archivedPath, out string errorPath)
        {
            TordeniaConfigProvider cfgProv = new TordeniaConfigProvider(Connection);
            TordeniaConvertorProvider conProv = new TordeniaConvertorProvider(Connection);

            // All three paths are converted with the convertor of the input-path setting; the
            // ConvertorCode of the other two settings is not read.
            var cfg = cfgProv.GetBO("IM_I_PTH");
            IConvertor convertor = conProv.GetConvertor(cfg.ConvertorCode);
            inputPath = Convert.ToString(convertor.ConvertStringToObject(cfg.ConfigValue));

            cfg = cfgProv.GetBO("IM_I_A_P");
            archivedPath = Convert.ToString(convertor.ConvertStringToObject(cfg.ConfigValue));

            cfg = cfgProv.GetBO("IM_I_E_P");
            errorPath = Convert.ToString(convertor.ConvertStringToObject(cfg.ConfigValue));
        }

        /// <summary>
        /// Imports one file in its own transaction and keeps an interface monitor record of it;
        /// the file goes to the archive folder, or to the error folder when the import fails.
        /// </summary>
        private void ProcessImportFile(string interfaceTypeCode, string file, int? intfLogDocEntry, string archivedPath, string errorPath, Func<string, TordeniaDbConnection, int?> import)
        {
            var intfMonProv = new TordeniaInterfaceMonitorProvider(Connection);
            TordeniaInterfaceMonitor intfMon = null;
            var fi = new FileInfo(file);

            // The first transaction either stores a new monitor record with status New or reloads
            // the record for a retry. A new record is committed before the import runs, so it
            // exists even when the import fails.
            Connection.InvokeMethodInTransactionWithRetries<bool>(delegate (TordeniaDbConnection conn1, object[] args)
            {
                if (intfLogDocEntry == null)
                {
                    intfMon = intfMonProv.GetNewBO();
                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.New;
                    intfMon.Direction = TordeniaInterfaceMonitorDirection.Import;
                    intfMon.InterfaceTypeCode = interfaceTypeCode;
                    intfMon.FileName = fi.Name;
                    intfMonProv.AddBO(intfMon);
                }
                else
                {
                    intfMon = intfMonProv.GetBO(intfLogDocEntry.Value);
                    // A retry takes the file from the error folder under the stored name. The
                    // raised retry count is saved by the final UpdateBO.
                    fi = new FileInfo(Path.Combine(errorPath, intfMon.FileName));
                    intfMon.NumberOfRetries = intfMon.NumberOfRetries + 1;
                }

                return true;
            });

            bool imported = false;
            try
            {
                int? linkedDocEntry = null;
                // The import runs in its own transaction with retries. Its connection is handed to
                // the import delegate so the import's writes belong to that transaction.
                Connection.InvokeMethodInTransactionWithRetries<bool>(delegate (TordeniaDbConnection connInDelegate, object[] parameters)
                {
                    linkedDocEntry = import(fi.FullName, connInDelegate);
                    return true;
                });
                // From here on the import is committed, so a later failure, for example while
                // moving the file, still leaves the status Processed and only adds an error line.
                imported = true;

                if (linkedDocEntry != null)
                {
                    intfMon.LinkedDocEntry = linkedDocEntry;
                    // The linked document number is set to the same value as the DocEntry.
                    intfMon.LinkedDocNum = linkedDocEntry;
                }

                intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;
                var intfMonLine = intfMonProv.GetNewAddedLine(intfMon, true);
                intfMonLine.CreateDateTime = DateTime.Now;
                intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;

                // A file of the same name in the archive folder is deleted first and then
                // replaced.
                if (File.Exists(fi.FullName))
                {
                    string archivedFileName = Path.Combine(archivedPath, fi.Name);
                    if (File.Exists(archivedFileName))
                    {
                        File.Delete(archivedFileName);
                    }
                    File.Move(fi.FullName, archivedFileName);
                }
                else
                {
                    // A file missing after the import is raised into the catch below, which keeps
                    // the status Processed because imported is true.
                    throw new FensanixException(FensanixErrors.FileNotFound(s_log, fi.FullName));
                }
            }
            catch (Exception ex)
            {
                s_log.Error(string.Empty, ex);
                try
                {
                    // The status is Error only when the import itself failed.
                    intfMon.InterfaceStatus = imported ? TordeniaInterfaceMonitorStatus.Processed : TordeniaInterfaceMonitorStatus.Error;
                    var intfMonLine = intfMonProv.GetNewAddedLine(intfMon, true);
                    intfMonLine.CreateDateTime = DateTime.Now;
                    intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                    intfMonLine.Message = SboProvider.GetErrorMessage(ex);

                    if (File.Exists(fi.FullName))
                    {
                        // The failed file is moved to the error folder, where a retry will look
                        // for it by its stored name.
                        File.Move(fi.FullName, Path.Combine(errorPath, fi.Name));
                    }
                    else
                    {
                        throw new FensanixException(FensanixErrors.FileNotFound(s_log, fi.FullName));
                    }
                }
                catch (Exception ex2)
                {
                    // When the error handling itself fails, for example because the file cannot be
                    // moved, a second error line records that message.
                    s_log.Error(string.Empty, ex2);
                    intfMon.InterfaceStatus = imported ? TordeniaInterfaceMonitorStatus.Processed : TordeniaInterfaceMonitorStatus.Error;
                    var intfMonLine = intfMonProv.GetNewAddedLine(intfMon, true);
                    intfMonLine.CreateDateTime = DateTime.Now;
                    intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                    intfMonLine.Message = ex2.Message;
                }
            }

            // The last transaction always saves the record, whatever the outcome, together with
            // its status, new lines and retry count.
            Connection.InvokeMethodInTransactionWithRetries<bool>(delegate (TordeniaDbConnection conn1, object[] args)
            {
                intfMonProv.UpdateBO(intfMon);
                return true;
            });
        }

        /// <summary>
        /// Resolves once per process the interface type set on the property; a new instance is
        /// returned on every call.
        /// </summary>
        private object GetInterface(ref Type interfaceType, string propertyCode)
        {
            // Double-checked locking ensures that only one thread resolves the type. The field is
            // passed by ref, so each interface property has its own cache.
            if (interfaceType == null)
            {
                lock (s_log)
                {
                    if (interfaceType == null)
                    {
                        var property = new TordeniaPropertyProvider(Connection).GetBO(propertyCode);

                        using (var extension = new TordeniaExtensionProvider(Connection).GetBO(property.ExtensionCode))
                        {
                            if (extension != null)
                            {
                                // A type name that cannot be resolved leaves the field null, so
                                // the next call tries again. The CreateInstance call below then
                                // throws, and the import methods catch and log that error.
                                interfaceType = Type.GetType(extension.Type);
                                if (interfaceType == null)
                                {
                                    s_log.ErrorFormat("The interface of type '{0}' can NOT be found.", extension.Type);
                                }
                            }
                            else
                            {
                                s_log.ErrorFormat("Interface '{0}': No interface is set.", propertyCode);
                            }
                        }
                    }
                }
            }

            // A new interface instance is created on each call; only the type is cached.
            return Activator.CreateInstance(interfaceType);
        }

        /// <summary>
        /// Import handler handed to the stock QS change interface: the paths are the interface
        /// monitor's input, archive and error folders, and each file is imported with a monitor
        /// record.
        /// </summary>
        private class StockQSChangeImportHandler : IInterfaceImportHandler
        {
            /// <summary>
            /// The owning provider supplies the paths and ProcessImportFile.
            /// </summary>
            private readonly TordeniaMoveProviderBase m_provider;
            private readonly ITordeniaStockQSChangeInterface m_interface;

            public StockQSChangeImportHandler(TordeniaMoveProviderBase provider, ITordeniaStockQSChangeInterface intf)
            {
                m_provider = provider;
                m_interface = intf;
            }

            public string InputPath { get; private set; }

            public string ArchivePath { get; private set; }

            public string ErrorPath { get; private set; }

            public void Process(string filePath, object data)
            {
                // The data object is passed through to the interface unchanged. A null monitor
                // entry means every file gets a new monitor record, with interface type PINVTQSC.
                m_provider.ProcessImportFile("PINVTQSC", filePath, null, ArchivePath, ErrorPath, delegate (string path, TordeniaDbConnection conn)
                {
                    return m_interface.ImportStockQSChangeFile(this, path, data, conn);
                });
            }

            public void SetDefaultPaths()
            {
                string inputPath, archivePath, errorPath;
                m_provider.GetImportPaths(out inputPath, out archivePath, out errorPath);
                SetPaths(inputPath, archivePath, errorPath);
            }

            public void SetPaths(string inputPath, string archivePath, string errorPath)
            {
                // The paths are set here rather than in the constructor; SetDefaultPaths fills
                // them from the provider's configuration.
                InputPath = inputPath;
                ArchivePath = archivePath;
                ErrorPath = errorPath;
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Copies the view's current row into a new line of the move; the caller moves the view to
        /// the next row. QuantityPerUom is always 1, and the source location, logistic unit and
        /// status all come from the row.
        /// </summary>
        private TordeniaMoveLine AddMoveLineFromInventory(TordeniaMove move, TordeniaInventoryView view, string destinationLocationCode, int? destinationLUID, double quantity, double? quantityUom2, string information1)
        {
            TordeniaOseStorageLocationProvider oseStorLocProvider = new TordeniaOseStorageLocationProvider(Connection);

            TordeniaMoveLine moveLine = GetNewAddedLine(move);
            moveLine.ItemTransactionalInfoKey = view.ItemTransactionalKey;
            moveLine.ItemCode = view.ItemCode;
            moveLine.ItemDescription = view.ItemName;
            moveLine.IsLogisticCarrier = false;
            moveLine.Quantity = quantity;
            moveLine.QuantityPerUom = 1;
            moveLine.Uom = view.Uom;
            moveLine.Uom2 = view.Uom2;
            moveLine.QuantityUom2 = quantityUom2;
            moveLine.SourceStorageLocationCode = view.StorLocCode;
            moveLine.SourceLogisticUnitIdentKey = view.LUID;
            moveLine.SourceQualityStatusCode = view.QualityStatusCode;
            moveLine.DestinationStorageLocationCode = destinationLocationCode;
            moveLine.DestinationLogisticUnitIdentKey = destinationLUID;
            // The location provider decides the destination status, given the row's current
            // status.
            moveLine.DestinationQualityStatusCode = oseStorLocProvider.GetQualityStatusForLocation(destinationLocationCode, view.QualityStatusCode);
            // MasterLUID is kept only when the unit stays the same. For row unit 12, a destination
            // of 12 keeps it, while 15 or null clears it. When both values are null they count as
            // equal, so the row's MasterLUID is copied.
            moveLine.MasterLUID = destinationLUID == view.LUID ? view.MasterLUID : null;
            moveLine.Information1 = information1;
            return moveLine;
        }

        private static void SetReason(TordeniaMoveLine line, ReasonInfo reasonInfo)
        {
            // A null reason leaves the line's reason fields as they were.
            if (reasonInfo != null)
            {
                line.ReasonCode = reasonInfo.ReasonCode;
                line.ReasonFreeText = reasonInfo.ReasonFreeText;
                line.ReasonLocationCode = reasonInfo.ReasonLocationCode;
            }
        }

        /// <summary>
        /// Adds the move when it has lines and returns its reference.
        /// </summary>
        private Collection<DocumentRef> AddMove(TordeniaMove move)
        {
            Collection<DocumentRef> docRefs = new Collection<DocumentRef>();
            // A move without lines is not written and gives an empty collection. Otherwise the
            // DocEntry returned by the AddBO override, which also runs the notification, becomes
            // the single reference.
            if (move.Lines.Count > 0)
            {
                docRefs.Add(new DocumentRef("TORDENIA_MVHE", Convert.ToInt32(AddBO(move))));
            }
            return docRefs;
        }

        #endregion
    }
}
