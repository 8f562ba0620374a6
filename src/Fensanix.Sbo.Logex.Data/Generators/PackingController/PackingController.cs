/*
 * Packs picked pick list stock onto logistic units (LUIDs), optionally grouped under master LUIDs,
 * inside database transaction scopes. The public PackItems overloads translate their arguments
 * into a dictionary from master LUID to a list of LUIDs and hand it to PackItemsWithUser. That
 * method either builds one move document per master LUID from the move lines created at picking
 * time, or, for cash register packing, picks fresh stock through PickItemsForCashRegisterPacking
 * and its helpers. PackAllPickedItems and PackPickedItemForAdHocPicking first read the outstanding
 * packing quantities from the database and then call PackItems. PickedResultInfo.NoMasterLUID
 * serves both as the dictionary key for "no master LUID" and as the list entry for "no LUID given,
 * generate one".
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Transactions;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.SearchObjects;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.Utilities;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using SAPbobsCOM;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;

namespace Fensanix.Sbo.Logex.Data.Generators.PackingController
{
    /// <summary>
    /// Every provider created in this class receives the Connection property, and every query runs
    /// through it, so it must be set before any packing method is called. The second constructor
    /// sets it; the parameterless one leaves it as the base class provides it.
    /// </summary>
    public class PackingController : SboProvider, IPackingController
    {
        public PackingController()
        {
        }
        public PackingController(TordeniaDbConnection conn)
        {
            // Stores the connection that the warehouse, logistic unit, pick list, move, serial
            // number and inventory providers use below.
            Connection = conn;
        }



        /// <summary>
        /// Packs onto a single LUID with no master LUID. The method builds the dictionary
        /// {NoMasterLUID: [luid or NoMasterLUID]} and delegates with no user sign and no forced
        /// master. Example: luid 42 gives {NoMasterLUID: [42]}, so the items go onto LUID 42. A
        /// null luid gives {NoMasterLUID: [NoMasterLUID]}, and PackItemsWithUser turns that
        /// placeholder back into null and generates a new LUID.
        /// </summary>
        public PickedResultInfo PackItems(Collection<PackingItemInfo> packingItemInfos, int? luid, string destinationLocationCode, string logisticCarrierCode)
        {
            TordeniaDictionary<int, List<int>> listOfMasterLUID = new TordeniaDictionary<int, List<int>>();
            listOfMasterLUID.Add(PickedResultInfo.NoMasterLUID, new List<int>());
            // The placeholder stands in for a missing LUID because the list holds plain ints.
            // PackItemsWithUser later converts it back to null so that a new logistic unit is
            // generated.
            listOfMasterLUID[PickedResultInfo.NoMasterLUID].Add(luid ?? PickedResultInfo.NoMasterLUID);
            return PackItemsWithUser(packingItemInfos, destinationLocationCode, logisticCarrierCode, null, listOfMasterLUID, false);
        }

        /// <summary>
        /// Same as the overload above, but the single LUID sits under the given master LUID.
        /// Example: masterLUID 7 and luid null give {7: [NoMasterLUID]}, so a new LUID is generated
        /// and recorded under master 7. When masterLUID is null and forceNewMasterSSCC is true,
        /// PackItemsWithUser generates a new master LUID for the key NoMasterLUID.
        /// </summary>
        public PickedResultInfo PackItems(Collection<PackingItemInfo> packingItemInfos, int? luid, string destinationLocationCode, string logisticCarrierCode, int? masterLUID, bool forceNewMasterSSCC)
        {
            TordeniaDictionary<int, List<int>> listOfMasterLUID = new TordeniaDictionary<int, List<int>>();
            // The same null-to-placeholder key is computed on both lines, so the Add and the
            // indexer refer to the same entry.
            listOfMasterLUID.Add(masterLUID ?? PickedResultInfo.NoMasterLUID, new List<int>());
            listOfMasterLUID[masterLUID ?? PickedResultInfo.NoMasterLUID].Add(luid ?? PickedResultInfo.NoMasterLUID);
            return PackItemsWithUser(packingItemInfos, destinationLocationCode, logisticCarrierCode, null, listOfMasterLUID, forceNewMasterSSCC);
        }

        /// <summary>
        /// Passes the caller's dictionary through unchanged, and it may be null. When the
        /// dictionary is non-empty, PackItemsWithUser replaces numberOfIdenticalMasterLUID with the
        /// dictionary size and may replace numberOfIdenticalLUID as well. Only when the dictionary
        /// is null or empty do the two counts act as given.
        /// </summary>
        public PickedResultInfo PackItems(Collection<PackingItemInfo> packingItemInfos, string destinationLocationCode, string logisticCarrierCode, bool forceNewMasterSSCC, int numberOfIdenticalLUID, int numberOfIdenticalMasterLUID, TordeniaDictionary<int, List<int>> listOfMasterLUID = null, bool isCashRegisterPacking = false)
        {
            return PackItemsWithUser(packingItemInfos, destinationLocationCode, logisticCarrierCode, null, listOfMasterLUID, forceNewMasterSSCC, numberOfIdenticalLUID, numberOfIdenticalMasterLUID, isCashRegisterPacking);
        }

        [Obsolete("Only used for custom development. If this is still needed, copy code to custom project")]
        public int? PackMoreItemsWithUser(Collection<PackingItemInfo> packingItemInfos, int? luid, string destinationLocationCode, string logisticCarrierCode, int? userSign)
        {
            // An empty or null list skips all work and returns the luid argument unchanged.
            // Otherwise the method adds one production receipt with a line per item on the LUID,
            // adds a packed pick list line per item, and sets the pick list to partially picked.
            // Move lines and operation records are written only when a user sign is supplied.
            if (packingItemInfos != null && packingItemInfos.Count > 0)
            {
                TordeniaOseProvider whsProvider = new TordeniaOseProvider(Connection);
                TordeniaOseWarehouseInfo whsInfo = whsProvider.GetTordeniaWarehouseInfo(destinationLocationCode);
                // Only the first item's pick list entry is used. Both the pick list loaded below
                // and the link query are read for this document, so the lines of every item are
                // matched against this pick list.
                int docEntry = packingItemInfos[0].PickListDocEntry;

                // The production receipt, the serial links, the pick list update and the move line
                // inserts are committed together only when scope.Complete is reached. An exception
                // anywhere inside leaves the scope incomplete and none of these writes persist.
                using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    TordeniaLogisticUnitIDProvider logUnitProvider = new TordeniaLogisticUnitIDProvider(Connection);

                    if (!luid.HasValue)
                    {
                        // A generated LUID is also the value returned to the caller, so the caller
                        // learns which unit was created.
                        luid = logUnitProvider.GenerateNewLogisticUnit();
                    }

                    // The SSCC of the LUID is stamped on every production receipt line created in
                    // the loop below.
                    string newSSCC = logUnitProvider.GetSSCCByLUID(luid.Value);

                    TordeniaProductionReceiptProvider prodProvider = new TordeniaProductionReceiptProvider(Connection);

                    TordeniaPickListProvider fromPickListProvider = new TordeniaPickListProvider(Connection);

                    TordeniaPickOperationProvider pickOperProvider = new TordeniaPickOperationProvider(Connection);

                    // Maps each new pick list line to the (move DocEntry, move LineNum) linked to
                    // the original line for the same item. When no link row is found, the value
                    // stays default, which is (0, 0).
                    TordeniaDictionary<TordeniaPickListLine, KeyValuePair<int, int>> moveLinkList = new TordeniaDictionary<TordeniaPickListLine, KeyValuePair<int, int>>();

                    using (TordeniaPickList pickList = fromPickListProvider.GetBO(docEntry))
                    {
                        using (TordeniaProductionReceipt bo = prodProvider.GetNewBO())
                        {
                            //BEGIN Get Move docEntry, LineNum and Picklist DocEntry, LineNum
                            string query = SboCommands.GetQueryGetLinkPickListMove(docEntry, null, null, null, false, Connection.DbCultureInfo);
                            // The link rows for the whole pick list are fetched once before the
                            // loop and then filtered per line with DataTable.Select, so the loop
                            // does not issue one query per item.
                            DataSet dsData = SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, SboRecordsetHelper.RunQuery(s_log, query, Connection));
                            //END

                            foreach (PackingItemInfo pi in packingItemInfos)
                            {
                                // For serial-managed items, the serial keys are created or
                                // fetched, the serials are validated against the pick list line,
                                // and one link row per serial is added with base type
                                // TORDENIA_PLHE. Any non-null error collection throws, and the
                                // incomplete scope then discards everything written so far.
                                if (pi.ListOfSerialNumbers != null)
                                {
                                    TordeniaSerialNumberProvider serialNumberProvider = new TordeniaSerialNumberProvider(Connection);
                                    TordeniaSerialNumberLinkToDocumentProvider senuLinkProvider = new TordeniaSerialNumberLinkToDocumentProvider(Connection);
                                    TordeniaDictionary<string, SerialNumberDetails> serialNumberList = serialNumberProvider.GetCreateSerialNumberKeyList(pi.ItemCode,
                                                                                                                                                    pi.ListOfSerialNumbers,
                                                                                                                                                    pi.ItemTransactionalInfoKey,
                                                                                                                                                    true,
                                                                                                                                                    true,
                                                                                                                                                    luid,
                                                                                                                                                    whsInfo.TordeniaWarehouseCode,
                                                                                                                                                    luid);

                                    Collection<FensanixError> errorList = serialNumberProvider.IsSerialNumberAllowed("TORDENIA_PLHE", pi.PickListDocEntry, null, pi.ListOfSerialNumbers, pi.ItemTransactionalInfoKey, true,
                                                                                                                                                   whsInfo.TordeniaWarehouseCode, null, destinationLocationCode, null, null,
                                                                                                                                                    null, pi.ItemCode, pi.LogisticUnitIdentKey, null, new Collection<int>() { pi.PickListLineNum ?? -1 });

                                    if (errorList != null)
                                    {
                                        throw new FensanixException(FensanixErrors.SerialNumberNotValidForPickList(s_log, pi.PickListDocEntry, "LIST", pi.ItemCode, errorList));
                                    }
                                    foreach (string serialNumber in serialNumberList.Keys)
                                    {
                                        using (TordeniaSerialNumberLinkToDocument senuLink = senuLinkProvider.GetNewBO())
                                        {
                                            senuLink.BaseEntry = pi.PickListDocEntry;
                                            senuLink.BaseLine = pi.PickListLineNum;
                                            senuLink.BaseType = "TORDENIA_PLHE";
                                            senuLink.SerialKey = serialNumberList[serialNumber].TordeniaInternalKey;

                                            senuLinkProvider.AddBO(senuLink);
                                        }
                                    }
                                }
                                // Adds a production receipt line that receives the item onto the
                                // LUID at the destination location in the SBO warehouse mapped
                                // from that location. The returned line's TransactionType is set
                                // to the SAP Business One DI API value botrntComplete.
                                DocumentInfoHelper.AddDocumentLineInfoToBO<TordeniaProductionReceipt, TordeniaProductionReceiptLine>(new DocumentLineInfo()
                                {
                                    ItemCode = pi.ItemCode,
                                    ItemDescription = pi.ItemDescription,
                                    BatchNumber1 = pi.BatchNumber,
                                    BestBeforeDate = pi.BestBeforeDate,
                                    ItemTransactionalInfoKey = pi.ItemTransactionalInfoKey,
                                    LogisticUnitIdentKey = luid,
                                    QualityStatusCode = pi.QualityStatusCode,
                                    Quantity = pi.Quantity,
                                    QuantityUom2 = pi.QuantityUom2,
                                    QuantityPerUom = pi.QuantityPerUom,
                                    Uom = pi.Uom,
                                    Uom2 = pi.Uom2,
                                    StorageLocationCode = destinationLocationCode,
                                    WarehouseCode = whsInfo.SboWarehouseCode,
                                    SSCC = newSSCC //SSCC!!!!
                                }, bo, prodProvider).TransactionType = BoTransactionTypeEnum.botrntComplete;

                                //find picklist line
                                TordeniaPickListLine pickListLine = GetPickListLine(pickList, pi.ItemCode);

                                //update picklist
                                TordeniaPickListLine newLine = fromPickListProvider.GetNewAddedLine(pickList);
                                // The new pick list line copies its base document reference from
                                // the first existing line with the same item code, as found by
                                // GetPickListLine. With several lines for one item, the first such
                                // line is always the one used.
                                newLine.ItemCode = pi.ItemCode;
                                newLine.ItemDescription = pi.ItemDescription;
                                newLine.BaseType = pickListLine.BaseType;
                                newLine.BaseEntry = pickListLine.BaseEntry;
                                newLine.BaseLine = pickListLine.BaseLine;
                                newLine.ItemTransactionalInfoKey = pi.ItemTransactionalInfoKey;

                                newLine.LogisticUnitIdentKey = luid;
                                newLine.QualityStatusCode = pi.QualityStatusCode;
                                newLine.Quantity = pi.Quantity;
                                newLine.QuantityPerUom = pi.QuantityPerUom;
                                newLine.Uom = pi.Uom;
                                newLine.Uom2 = pi.Uom2;
                                newLine.StorageLocationCode = destinationLocationCode;

                                // The new line is created already packed: picked and packed
                                // quantities both equal the packed quantity, in the first and the
                                // second unit of measure. Locking is at item detail level.
                                newLine.PickListLineStatus = TordeniaPickListStatus.Packed;
                                newLine.InventoryLockingLevel = TordeniaInventoryLockingLevel.ItemDetail;

                                //Update picked quantity
                                newLine.QuantityPacked = pi.Quantity;
                                newLine.QuantityPicked = pi.Quantity;
                                newLine.QuantityPickedUom2 = pi.QuantityUom2;
                                newLine.QuantityPackedUom2 = pi.QuantityUom2;
                                //END

                                //Get move line
                                KeyValuePair<int, int> moveLink = default(KeyValuePair<int, int>);

                                if (dsData != null && dsData.Tables.Count > 0)
                                {
                                    // Builds a filter such as "PickListLineNum = 3" for
                                    // DataTable.Select. Only the first matching row is used for
                                    // the move link.
                                    DataRow[] drs = dsData.Tables[0].Select(String.Format("{0} = {1}", "PickListLineNum", pickListLine.LineNum));
                                    if (drs.Length > 0)
                                    {
                                        moveLink = new KeyValuePair<int, int>(Convert.ToInt32(drs[0]["MoveDocEntry"]), Convert.ToInt32(drs[0]["MoveLineNum"]));
                                    }
                                }
                                //END

                                moveLinkList.Add(newLine, moveLink);

                            }
                            // The receipt is added once, after all lines are on it, so a single
                            // document covers every packed item.
                            prodProvider.AddBO(bo);

                            //update Pick list
                            pickList.PickListStatus = TordeniaPickListStatus.PartiallyPicked; // Register changes on pick list as partial picked => After this line user must PACK again
                            // The pick list is saved after its new lines were added in the loop,
                            // so the status change and the added packed lines are written
                            // together.
                            fromPickListProvider.UpdateBO(pickList);

                            //after packing, update lines in pick list link
                            foreach (TordeniaPickListLine line in moveLinkList.Keys)
                            {
                                // Pick operations, move line inserts and pick list links are
                                // written only when a user sign is present. Without one, this loop
                                // changes nothing.
                                if (userSign.HasValue)
                                {
                                    pickOperProvider.AddPickOperation(docEntry, line.LineNum.Value, userSign.Value);

                                    //BEGIN Get Move Line number
                                    KeyValuePair<int, int> row = moveLinkList[line];

                                    int lineNum = 0;

                                    // Reads the highest existing line number of the linked move.
                                    // The new move line gets that value plus one, or 0 when the
                                    // query returns no row. Example: a maximum of 4 gives a new
                                    // line number of 5.
                                    query = SboCommands.GetQueryGetMaxLineNum("TORDENIA_MVLI", row.Key, Connection.DbCultureInfo);

                                    using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                                    {
                                        if (!rs.EoF)
                                        {
                                            lineNum = rs.GetTypedValue<int>("LineNum") + 1;
                                        }
                                    }
                                    //END

                                    //Update Move Line Quantity
                                    query = SboCommands.GetQueryInsertMoveLineNewQuantity(row.Key, row.Value, lineNum, line.Quantity, Connection.DbCultureInfo, Connection.DbTool);
                                    // Inserts a new line on the linked move (row.Key), based on
                                    // the original move line (row.Value), using the number
                                    // computed above and the quantity of the new pick list line.
                                    SboRecordsetHelperCommon.RunQueryNoReturn(s_log, query, Connection);

                                    //Link move with pick list
                                    query = SboCommands.GetQueryInsertLinkPickListLastMove(userSign.Value, line.DocEntry.Value, line.LineNum.Value, row.Key, lineNum, line.Quantity, Connection.DbCultureInfo);
                                    // Links the new pick list line to the move line just inserted,
                                    // recording the user sign and the quantity.
                                    SboRecordsetHelperCommon.RunQueryNoReturn(s_log, query, Connection);
                                }
                            }
                        }
                    }

                    scope.Complete();
                }
            }
            return luid;
        }

        /// <summary>
        /// Returns the first line whose item code equals the argument by ordinal string comparison.
        /// It returns null when the pick list is null or when no line matches.
        /// </summary>
        private static TordeniaPickListLine GetPickListLine(TordeniaPickList pickList, string itemCode)
        {
            if (pickList != null)
            {
                foreach (TordeniaPickListLine pickListLine in pickList.Lines)
                {
                    if (pickListLine.ItemCode == itemCode)
                    {
                        return pickListLine;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Main packing routine and the target of the public overloads. The outer loop runs once
        /// per master LUID and the inner loop once per LUID of that master. Each LUID receives
        /// every packing item, or only its share when PackingItemKey budgets apply. The result maps
        /// each master LUID, or NoMasterLUID, to the LUIDs used under it. All writes share one
        /// transaction scope, and an empty item list returns an empty result without opening one.
        /// </summary>
        public PickedResultInfo PackItemsWithUser(Collection<PackingItemInfo> packingItemInfos, string destinationLocationCode, string logisticCarrierCode, int? userSign, TordeniaDictionary<int, List<int>> listOfMasterLUID, bool forceNewMasterSSCC, int numberOfIdenticalLUID = 1, int numberOfIdenticalMasterLUID = 1, bool isCashRegisterPacking = false)
        {
            TordeniaPackingProvider packingPrv = new TordeniaPackingProvider(Connection);
            Dictionary<string, TordeniaParameterValue> packingParams = packingPrv.GetParametersPackingController();

            // PAC-ALCS, default false, is read from the packing controller parameters. It decides
            // whether a logistic carrier is added to every LUID under a master LUID or only to the
            // first one.
            bool isCustomizationActive = TordeniaParameterValueProvider.GetParameterValue<bool>(packingParams, "PAC-ALCS", false);

            PickedResultInfo retVal = new PickedResultInfo();
            retVal.ListOfCreatedMasterLUID = new TordeniaDictionary<int, List<int>>();
            int? documentEntry = null;
            // Example: for the dictionary {7: [11, 12, NoMasterLUID], 8: [13]},
            // numberOfIdenticalMasterLUID becomes 2. The first list yields two real LUIDs, so
            // numberOfIdenticalLUID becomes 2. Only the first list as enumerated sets the LUID
            // count. When that list holds only placeholders, the count stays at its argument
            // value, which defaults to 1.
            if (listOfMasterLUID != null && listOfMasterLUID.Count > 0)
            {
                numberOfIdenticalMasterLUID = listOfMasterLUID.Count;
                int count = listOfMasterLUID.Values.ElementAt(0).Where(w => w != PickedResultInfo.NoMasterLUID).ToList<int>().Count;
                if (count > 0)
                {
                    numberOfIdenticalLUID = count;
                }
            }

            if (packingItemInfos != null && packingItemInfos.Count > 0)
            {
                // Distinct item codes are collected so that item master data is fetched in one
                // cached lookup instead of once per packing line.
                Collection<string> itemCodes = new Collection<string>();
                TordeniaDictionary<string, LuidQuantity> luidQtyDict = new TordeniaDictionary<string, LuidQuantity>();
                foreach (PackingItemInfo item in packingItemInfos)
                {
                    if (!itemCodes.Contains(item.ItemCode))
                    {
                        itemCodes.Add(item.ItemCode);
                    }
                    // Creates one LuidQuantity per distinct non-empty PackingItemKey, seeded from
                    // the first item with that key. Later items with the same key share that
                    // budget instead of getting their own.
                    if (!string.IsNullOrEmpty(item.PackingItemKey) && !luidQtyDict.ContainsKey(item.PackingItemKey))
                    {
                        luidQtyDict.Add(item.PackingItemKey, new LuidQuantity(item.LuidPackingQuantity));
                    }
                }

                using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    TordeniaOseProvider whsProvider = new TordeniaOseProvider(Connection);
                    TordeniaOseWarehouseInfo whsInfo = whsProvider.GetTordeniaWarehouseInfo(destinationLocationCode);

                    TordeniaLogisticUnitIDProvider logUnitProvider = new TordeniaLogisticUnitIDProvider(Connection);

                    TordeniaItemAllConnectionsProvider itemProvider = new TordeniaItemAllConnectionsProvider(Connection);
                    TordeniaInventoryProvider invProvider = new TordeniaInventoryProvider(Connection);
                    TordeniaPickListProvider fromPickListProvider = new TordeniaPickListProvider(Connection);
                    TordeniaPickOperationProvider pickOperProvider = new TordeniaPickOperationProvider(Connection);

                    // Item data such as inventory flag, catch weight flag, UoM decimals and serial
                    // tracking is looked up from here by ItemCode for every packing line below.
                    TordeniaDictionary<string, TordeniaItemInfo> iteminfos = itemProvider.GetCachedItemInfoInDictionary(itemCodes);
                    for (int masterLUIDSize = 0; masterLUIDSize < numberOfIdenticalMasterLUID; masterLUIDSize++)
                    {
                        int? masterLUID = null;

                        if (listOfMasterLUID != null && listOfMasterLUID.Count > 0)
                        {
                            // Master LUIDs are taken by position in the dictionary, and the
                            // NoMasterLUID key maps back to null.
                            masterLUID = listOfMasterLUID.Keys.ElementAt(masterLUIDSize);
                            if (masterLUID == PickedResultInfo.NoMasterLUID)
                            {
                                masterLUID = null;
                            }
                        }

                        // A new master LUID is generated only when none was supplied. Example:
                        // with a null dictionary, numberOfIdenticalMasterLUID 3 and
                        // forceNewMasterSSCC true, three separate master LUIDs are generated, one
                        // per iteration.
                        if (forceNewMasterSSCC && masterLUID == null)
                        {
                            masterLUID = logUnitProvider.GenerateNewLogisticUnit();
                        }


                        // The existence check matters because several iterations can resolve to
                        // the same key. For example, a null dictionary with
                        // numberOfIdenticalMasterLUID 2 and no forced master makes both iterations
                        // use NoMasterLUID, and their LUIDs accumulate in one list.
                        if (!retVal.ListOfCreatedMasterLUID.ContainsKey(masterLUID ?? PickedResultInfo.NoMasterLUID))
                        {
                            retVal.ListOfCreatedMasterLUID.Add(masterLUID ?? PickedResultInfo.NoMasterLUID, new List<int>());
                        }


                        if (isCashRegisterPacking)
                        {
                            // In cash register mode, the pick list of the first item is kept as
                            // the document reference for the carrier assignment at the end of the
                            // iteration.
                            if (!documentEntry.HasValue)
                            {
                                if (packingItemInfos.Count > 0)
                                {
                                    documentEntry = packingItemInfos[0].PickListDocEntry;
                                }
                            }
                            PickItemsForCashRegisterPacking(numberOfIdenticalLUID, masterLUID, listOfMasterLUID, packingItemInfos, destinationLocationCode, iteminfos, whsInfo, ref retVal);
                        }
                        else
                        {
                            // One move document is built per master LUID iteration. It collects
                            // the lines of all LUIDs under that master and is added only if it
                            // received lines.
                            TordeniaMoveProvider moveProvider = new TordeniaMoveProvider(Connection);
                            using (TordeniaMove moveDoc = moveProvider.GetNewBO())
                            {
                                for (int luidSize = 0; luidSize < numberOfIdenticalLUID; luidSize++)
                                {
                                    foreach (KeyValuePair<string, LuidQuantity> pair in luidQtyDict)
                                    {
                                        // Each key's budget is restored at the start of every
                                        // LUID, so each LUID can take up to LuidPackingQuantity
                                        // per key. RemainingQuantityToPack on the items is not
                                        // restored, so it keeps shrinking across LUIDs.
                                        pair.Value.Init();
                                    }
                                    int? luid = null;

                                    //Choose new LUID from list when it is possible, otherwise generate one
                                    if (listOfMasterLUID != null && listOfMasterLUID.Count > 0)
                                    {
                                        // The LUID at position luidSize in this master's list is
                                        // used. A placeholder entry, or a list shorter than the
                                        // LUID count, leads to a new LUID being generated.
                                        // Example: master 7 with list [11] and
                                        // numberOfIdenticalLUID 2 uses 11 first and then a newly
                                        // generated LUID.
                                        if (listOfMasterLUID.ContainsKey(masterLUID ?? PickedResultInfo.NoMasterLUID) && listOfMasterLUID[masterLUID ?? PickedResultInfo.NoMasterLUID].Count > luidSize)
                                        {
                                            luid = listOfMasterLUID[masterLUID ?? PickedResultInfo.NoMasterLUID][luidSize];
                                            if (luid == PickedResultInfo.NoMasterLUID)
                                            {
                                                luid = null;
                                            }
                                        }
                                    }

                                    if (luid == null)
                                    {
                                        luid = logUnitProvider.GenerateNewLogisticUnit();
                                    }

                                    // The LUID is recorded in the result before any item is
                                    // processed, so it appears even if no move line is created for
                                    // it.
                                    retVal.ListOfCreatedMasterLUID[masterLUID ?? PickedResultInfo.NoMasterLUID].Add(luid.Value);

                                    foreach (PackingItemInfo packingItemInfo in packingItemInfos)
                                    {
                                        int uomRoundingPrecision = iteminfos[packingItemInfo.ItemCode].UomDecimals;

                                        // Non-inventory items need no stock movement. Their packed
                                        // quantity is added directly on the pick list line,
                                        // rounded with the item's UoM decimals, and lines without
                                        // a line number are skipped entirely.
                                        if (!iteminfos[packingItemInfo.ItemCode].IsInventoryItem)
                                        {
                                            if (packingItemInfo.PickListLineNum.HasValue)
                                            {
                                                //No picking was needed, set QTY packed quantity on pick list line
                                                fromPickListProvider.AddQuantityPacked(packingItemInfo.PickListDocEntry,
                                                    packingItemInfo.PickListLineNum.Value,
                                                    packingItemInfo.Quantity,
                                                    packingItemInfo.QuantityUom2,
                                                    uomRoundingPrecision);
                                            }
                                        }
                                        else
                                        {
                                            int uomDecimals = uomRoundingPrecision;

                                            // Serials already linked to this pick list line with
                                            // status NotProcessed are collected by serial number,
                                            // keeping the first link per serial. They are then
                                            // validated, and each serial either has its existing
                                            // link set to Packed or gets a new link created
                                            // directly as Packed.
                                            if (packingItemInfo.ListOfSerialNumbers != null && packingItemInfo.ListOfSerialNumbers.Count > 0)
                                            {
                                                TordeniaSerialNumberProvider serialNumberProvider = new TordeniaSerialNumberProvider(Connection);
                                                TordeniaSerialNumberLinkToDocumentProvider senuLinkProvider = new TordeniaSerialNumberLinkToDocumentProvider(Connection);

                                                TordeniaDictionary<string, SerialNumberInfo> serialNumberLinkList = new TordeniaDictionary<string, SerialNumberInfo>();
                                                foreach (SerialNumberInfo senuInfo in senuLinkProvider.GetSerialNumbersInfoLinkedToDocument("TORDENIA_PLHE", packingItemInfo.PickListDocEntry, packingItemInfo.PickListLineID,
                                                        new Collection<TordeniaSerialNumberLinkStatus>() { TordeniaSerialNumberLinkStatus.NotProcessed }).FullList)
                                                {
                                                    if (!serialNumberLinkList.ContainsKey(senuInfo.SerialNumber))
                                                    {
                                                        serialNumberLinkList.Add(senuInfo.SerialNumber, senuInfo);
                                                    }
                                                }

                                                TordeniaDictionary<string, SerialNumberDetails> serialNumberList = serialNumberProvider.GetCreateSerialNumberKeyList(packingItemInfo.ItemCode,
                                                     packingItemInfo.ListOfSerialNumbers,
                                                     packingItemInfo.ItemTransactionalInfoKey,
                                                     true,
                                                     true,
                                                     iteminfos[packingItemInfo.ItemCode].TrackLocationSerialNumber ? luid : null,
                                                     whsInfo.TordeniaWarehouseCode,
                                                     luid);

                                                Collection<FensanixError> errorList = serialNumberProvider.IsSerialNumberAllowed("TORDENIA_PLHE", packingItemInfo.PickListDocEntry, null, packingItemInfo.ListOfSerialNumbers, packingItemInfo.ItemTransactionalInfoKey, true,
                                                                                                                       whsInfo.TordeniaWarehouseCode, null, destinationLocationCode, null, null,
                                                                                                                        null, packingItemInfo.ItemCode, luid, null, new Collection<int>() { packingItemInfo.PickListLineNum ?? -1 });

                                                if (errorList != null)
                                                {
                                                    throw new FensanixException(FensanixErrors.SerialNumberNotValidForPickList(s_log, packingItemInfo.PickListDocEntry, "LIST", packingItemInfo.ItemCode, errorList));
                                                }
                                                foreach (string serialNumber in serialNumberList.Keys)
                                                {
                                                    if (serialNumberLinkList.ContainsKey(serialNumber))
                                                    {
                                                        SerialNumberInfo senuInfo = serialNumberLinkList[serialNumber];

                                                        // An existing link is updated only when it carries a
                                                        // base entry, a base line and a link key. If any of
                                                        // them is missing, the whole pack fails.
                                                        if (!senuInfo.BaseEntry.HasValue || !senuInfo.BaseLine.HasValue || !senuInfo.SerialLinkKey.HasValue)
                                                        {
                                                            throw new FensanixException(FensanixErrors.SerialNumberLinkDataIncorrect(s_log));
                                                        }

                                                        using (TordeniaSerialNumberLinkToDocument senuLink = senuLinkProvider.GetBO(senuInfo.SerialLinkKey.Value))
                                                        {
                                                            Validate.IsNotNull(senuLink, nameof(TordeniaSerialNumberLinkToDocument));
                                                            senuLink.LinkStatus = TordeniaSerialNumberLinkStatus.Packed;
                                                            senuLinkProvider.UpdateBO(senuLink);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        using (TordeniaSerialNumberLinkToDocument senuLink = senuLinkProvider.GetNewBO())
                                                        {
                                                            senuLink.BaseEntry = packingItemInfo.PickListDocEntry;
                                                            senuLink.BaseLine = packingItemInfo.PickListLineNum;
                                                            senuLink.BaseType = "TORDENIA_PLHE";
                                                            senuLink.SerialKey = serialNumberList[serialNumber].TordeniaInternalKey;
                                                            senuLink.LinkStatus = TordeniaSerialNumberLinkStatus.Packed;

                                                            senuLinkProvider.AddBO(senuLink);
                                                        }
                                                    }
                                                }
                                            }

                                            //Save documentEntry for the tracking document link
                                            if (!documentEntry.HasValue)
                                            {
                                                // Only inventory items set this, and only once, so
                                                // the first inventory item's pick list is the
                                                // document passed to the carrier assignment.
                                                documentEntry = packingItemInfo.PickListDocEntry;
                                            }

                                            double pickedQuantity = packingItemInfo.Quantity;

                                            // Splits a keyed item across LUIDs. Example: a budget
                                            // of 10, RemainingQuantityToPack 25 and three LUIDs
                                            // give 10 on the first LUID (15 left), 10 on the
                                            // second (5 left), and 5 on the third (budget left 5,
                                            // remaining 0). A fourth LUID would skip the item
                                            // through the continue.
                                            if (!string.IsNullOrEmpty(packingItemInfo.PackingItemKey))
                                            {
                                                if (luidQtyDict[packingItemInfo.PackingItemKey].PackingQty > 0 && packingItemInfo.RemainingQuantityToPack > 0)
                                                {
                                                    if (luidQtyDict[packingItemInfo.PackingItemKey].PackingQty <= packingItemInfo.RemainingQuantityToPack)
                                                    {
                                                        pickedQuantity = luidQtyDict[packingItemInfo.PackingItemKey].PackingQty;
                                                        packingItemInfo.RemainingQuantityToPack -= pickedQuantity;
                                                        luidQtyDict[packingItemInfo.PackingItemKey].PackingQty = 0;
                                                    }
                                                    else
                                                    {
                                                        pickedQuantity = packingItemInfo.RemainingQuantityToPack;
                                                        luidQtyDict[packingItemInfo.PackingItemKey].PackingQty -= pickedQuantity;
                                                        packingItemInfo.RemainingQuantityToPack = 0;
                                                    }
                                                }
                                                else
                                                {
                                                    // Skipping here happens before the move query, so no
                                                    // move line and no packed quantity are written for
                                                    // this item on this LUID.
                                                    continue;
                                                }
                                            }

                                            //BEGIN Get Move DocEntries and lines from finished Picklist backflush Move
                                            string query = SboCommands.GetQueryGetMoveDocEntryLineNum(packingItemInfo.PickListDocEntry,
                                                packingItemInfo.PickListLineNum,
                                                packingItemInfo.ItemCode,
                                                packingItemInfo.BatchNumber,
                                                packingItemInfo.BestBeforeDate,
                                                packingItemInfo.LocationCode,
                                                packingItemInfo.QualityStatusCode,
                                                packingItemInfo.LogisticUnitIdentKey,
                                                Connection.DbCultureInfo, Connection.DbTool);

                                            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                                            {
                                                while (!rs.EoF)
                                                {
                                                    double quantity = rs.GetTypedValue<double>("Quantity");
                                                    double? quantityUom2 = rs.GetTypedValue<double?>("QuantityUom2");
                                                    int moveDocEntry = rs.GetTypedValue<int>("MoveDocEntry");
                                                    int moveLineNum = rs.GetTypedValue<int>("MoveLineNum");

                                                    TordeniaMoveLine line = moveProvider.GetNewAddedLine(moveDoc);
                                                    line.BaseEntry = moveDocEntry;
                                                    line.BaseLine = moveLineNum;
                                                    line.BaseType = "TORDENIA_MVHE";
                                                    line.ItemTransactionalInfoKey = packingItemInfo.ItemTransactionalInfoKey;
                                                    line.DestinationLogisticUnitIdentKey = luid;
                                                    line.DestinationQualityStatusCode = packingItemInfo.QualityStatusCode;
                                                    line.DestinationStorageLocationCode = destinationLocationCode;
                                                    line.ItemCode = packingItemInfo.ItemCode;
                                                    line.ItemDescription = packingItemInfo.ItemDescription;
                                                    line.SourceLogisticUnitIdentKey = packingItemInfo.LogisticUnitIdentKey;
                                                    line.SourceQualityStatusCode = packingItemInfo.QualityStatusCode;
                                                    line.SourceStorageLocationCode = packingItemInfo.LocationCode;
                                                    line.Uom = packingItemInfo.Uom;
                                                    line.Uom2 = packingItemInfo.Uom2;
                                                    line.QuantityPerUom = packingItemInfo.QuantityPerUom;
                                                    line.MasterLUID = masterLUID;


                                                    // When the item is not in its base unit, the
                                                    // rounding precision is raised to 6 decimals. This
                                                    // stays in effect for the remaining rows of the same
                                                    // packing item.
                                                    if (line.QuantityPerUom != 1)
                                                    {
                                                        uomDecimals = 6;
                                                    }

                                                    // Each row supplies at most its own quantity.
                                                    // Example: 8 still to pack with rows of 5 and 6
                                                    // gives a first line of 5 (3 left) and a second line
                                                    // of 3 (0 left), after which the loop stops.
                                                    line.Quantity = FormattingHelper.RoundSAPDecimal(Math.Min(pickedQuantity, quantity), uomDecimals);

                                                    // The remainder is rounded to the item's UoM
                                                    // decimals, so that floating-point leftovers from
                                                    // the subtraction come out as exactly zero for the
                                                    // check below.
                                                    pickedQuantity = FormattingHelper.RoundSAPDecimal(pickedQuantity - line.Quantity, iteminfos[line.ItemCode].UomDecimals);

                                                    if (iteminfos[line.ItemCode].IsCatchWeightItem)
                                                    {
                                                        // For catch-weight items, the second-unit quantity
                                                        // comes from the packing item when it was measured,
                                                        // and otherwise from the move row. It is then
                                                        // rounded to the item's Uom2 decimals.
                                                        double? catchWeightQuantityUom2 = packingItemInfo.IsMeasuredQuantityUom2 ? packingItemInfo.QuantityUom2.Value : quantityUom2.Value;
                                                        line.QuantityUom2 = FormattingHelper.RoundSAPDecimal(catchWeightQuantityUom2.Value, iteminfos[line.ItemCode].Uom2Decimals);
                                                    }

                                                    int? pickListDocEntry = rs.GetTypedValue<int?>("PickListDocEntry");
                                                    int? pickListLineNum = rs.GetTypedValue<int?>("PickListLineNum");

                                                    if (pickListDocEntry != null && pickListLineNum != null)
                                                    {
                                                        // The packed quantity is booked on the pick list
                                                        // line named in the move row. Rows without a pick
                                                        // list reference add no packed quantity.
                                                        fromPickListProvider.AddQuantityPacked(pickListDocEntry.Value, pickListLineNum.Value, line.Quantity, line.QuantityUom2, uomDecimals);
                                                    }

                                                    if (pickedQuantity == 0) // double 0 == 0 is true
                                                    {
                                                        break;
                                                    }

                                                    rs.MoveNext();
                                                }
                                            }
                                            //END
                                        }
                                    }
                                }

                                if (moveDoc.Lines.Count > 0)
                                {
                                    // An empty move document is not added, for example when every
                                    // item was non-inventory or was skipped by its budget. The
                                    // pack operation is recorded only when the add produced a
                                    // DocEntry and a user sign exists.
                                    moveProvider.AddBO(moveDoc);

                                    if (userSign.HasValue)
                                    {
                                        if (moveDoc.DocEntry.HasValue)
                                        {
                                            pickOperProvider.AddPackOperation(moveDoc.DocEntry.Value, userSign.Value);
                                        }
                                    }
                                }
                            }
                        }

                        if (!string.IsNullOrEmpty(logisticCarrierCode))
                        {
                            // Carrier assignment has three cases. Without a master LUID, every
                            // LUID recorded under NoMasterLUID gets the carrier with a null
                            // master. With a master LUID and PAC-ALCS off, only the first LUID
                            // recorded under that master gets it. With PAC-ALCS on, every LUID
                            // under the master gets it.
                            if ((masterLUID ?? PickedResultInfo.NoMasterLUID) == PickedResultInfo.NoMasterLUID)
                            {
                                TordeniaDictionary<int, int?> dictToAddCarrier = new TordeniaDictionary<int, int?>();
                                foreach (int sscc in retVal.ListOfCreatedMasterLUID[masterLUID ?? PickedResultInfo.NoMasterLUID])
                                {
                                    dictToAddCarrier.Add(sscc, masterLUID);
                                }
                                invProvider.AddLogisticCarrierOnExistingSSCCForPacking(destinationLocationCode, logisticCarrierCode, documentEntry, baseLine: null, luidList: dictToAddCarrier);
                            }
                            else if (!isCustomizationActive)
                            {
                                // Index 0 exists because at least one LUID is recorded for the
                                // master in each iteration before this point.
                                int luid = retVal.ListOfCreatedMasterLUID[masterLUID ?? PickedResultInfo.NoMasterLUID][0];
                                invProvider.AddLogisticCarrierOnExistingSSCCForPacking(destinationLocationCode, logisticCarrierCode, documentEntry, baseLine: null, luid, masterLUID);
                            }
                            else
                            {
                                TordeniaDictionary<int, int?> dictToAddCarrier = new TordeniaDictionary<int, int?>();
                                foreach (int luid in retVal.ListOfCreatedMasterLUID[masterLUID ?? PickedResultInfo.NoMasterLUID])
                                {
                                    dictToAddCarrier.Add(luid, masterLUID);
                                }

                                invProvider.AddLogisticCarrierOnExistingSSCCForPacking(destinationLocationCode, logisticCarrierCode, documentEntry, baseLine: null, luidList: dictToAddCarrier);
                            }
                        }
                    }
                    // Reached only when no exception occurred in any master or LUID iteration, so
                    // all move documents, serial links and carrier assignments are committed
                    // together.
                    scope.Complete();
                }
            }
            return retVal;
        }

        /// <summary>
        /// Holds the per-LUID quantity budget for one PackingItemKey. PackingQty is consumed while
        /// packing one LUID, and Init restores the original amount before the next LUID.
        /// </summary>
        private class LuidQuantity
        {
            double m_originalPackingQty;

            public double PackingQty { get; set; }

            public LuidQuantity(double packingQty)
            {
                m_originalPackingQty = packingQty;
                PackingQty = packingQty;
            }

            public void Init()
            {
                PackingQty = m_originalPackingQty;
            }
        }

        #region Packing providers/generators

        #region cash register packing
        /// <summary>
        /// Cash register packing. For each LUID, chosen as in the main path, every item is turned
        /// into pick lines drawn from free stock on pick locations. Barcode-scanned buffer entries
        /// are used first, with entries holding the most serials served first, and the rest comes
        /// from FIFO free stock. After correcting pick list line numbers, each pick line is picked
        /// onto the LUID under the master LUID. Missing stock throws and aborts the enclosing
        /// transaction.
        /// </summary>
        private void PickItemsForCashRegisterPacking(int numberOfIdenticalLUID, int? masterLUID, TordeniaDictionary<int, List<int>> listOfMasterLUID, Collection<PackingItemInfo> packingItemInfos, string destinationLocationCode, TordeniaDictionary<string, TordeniaItemInfo> iteminfos, TordeniaOseWarehouseInfo whsInfo, ref PickedResultInfo retVal)
        {
            TordeniaLogisticUnitIDProvider logUnitProvider = new TordeniaLogisticUnitIDProvider(Connection);
            TordeniaPickListProvider fromPickListProvider = new TordeniaPickListProvider(Connection);
            TordeniaSerialNumberProvider serialNumberProvider = new TordeniaSerialNumberProvider(Connection);

            for (int luidSize = 0; luidSize < numberOfIdenticalLUID; luidSize++)
            {
                int? luid = null;

                //Choose new LUID from list when it is possible, otherwise generate one
                if (listOfMasterLUID != null && listOfMasterLUID.Count > 0)
                {
                    if (listOfMasterLUID.ContainsKey(masterLUID ?? PickedResultInfo.NoMasterLUID) && listOfMasterLUID[masterLUID ?? PickedResultInfo.NoMasterLUID].Count > luidSize)
                    {
                        luid = listOfMasterLUID[masterLUID ?? PickedResultInfo.NoMasterLUID][luidSize];
                        if (luid == PickedResultInfo.NoMasterLUID)
                        {
                            luid = null;
                        }
                    }
                }

                if (luid == null)
                {
                    luid = logUnitProvider.GenerateNewLogisticUnit();
                }

                retVal.ListOfCreatedMasterLUID[masterLUID ?? PickedResultInfo.NoMasterLUID].Add(luid.Value);

                foreach (PackingItemInfo packingItemInfo in packingItemInfos)
                {
                    List<PickingItemInfo> pickItems = new List<PickingItemInfo>();
                    // A deep copy is made because AddPickItemInfoForStock removes serials from
                    // this list as it assigns them. The packing item's own list therefore starts
                    // complete again for the next LUID.
                    Collection<string> listOfSerialNumbers = RuntimeHelper.DeepCopy(packingItemInfo.ListOfSerialNumbers);

                    TordeniaItemInfo itemInfo = iteminfos[packingItemInfo.ItemCode];
                    SerialNumberInfoList senuInfoList = null;
                    // Serial details are loaded only for scanned serials. They are used to check
                    // which serials belong to each free stock row's LUID and transactional key.
                    if (packingItemInfo.ListOfSerialNumbers?.Count > 0)
                    {
                        //gets all serial number info that was selected from scan
                        senuInfoList = serialNumberProvider.GetSerialNumbersInfo(itemInfo.ItemCode, packingItemInfo.ListOfSerialNumbers);
                    }

                    if (!iteminfos[packingItemInfo.ItemCode].IsInventoryItem)
                    {
                        pickItems.Add(GetPickInfoForNonInventoryItem(packingItemInfo));
                    }
                    else
                    {
                        // Remaining quantities are tracked in inventory units. Example: 3 boxes
                        // with QuantityPerUom 12 gives 36 units to pick.
                        double remainingInventoryQuantity = packingItemInfo.Quantity * packingItemInfo.QuantityPerUom;
                        double? remainingQuantityUom2 = packingItemInfo.QuantityUom2;
                        double inventoryQuantityNotScannedFromBarcode;

                        if (packingItemInfo.ListOfpickingItemInfoForCashRegisterPacking?.Count > 0)
                        {
                            //always less or zero
                            inventoryQuantityNotScannedFromBarcode = remainingInventoryQuantity - (packingItemInfo.ListOfpickingItemInfoForCashRegisterPacking.Select(s => s.Quantity).Sum() * packingItemInfo.QuantityPerUom);

                            //start with buffer coming from barcode scan to prepopulate pickInfo
                            foreach (PickingItemInfo bufferPickItemInfo in packingItemInfo.ListOfpickingItemInfoForCashRegisterPacking.OrderByDescending(o => o.ListOfPickedSerialNumbers?.Count))
                            {
                                // Working on a copy keeps the buffer entry itself unchanged while
                                // AddPickItemInfoForStock consumes its serial list.
                                PickingItemInfo pickItemInfo = RuntimeHelper.DeepCopy(bufferPickItemInfo);
                                double pickItemRemainingQuantity = pickItemInfo.Quantity;

                                // Free stock is restricted to the buffer entry's batch,
                                // transactional key and SSCC, so the scanned barcode decides where
                                // the stock comes from.
                                using (var freeStockView = GetFreeStockOnPickLocations(packingItemInfo, 
                                    packingItemInfo.CardCode, 
                                    whsInfo.TordeniaWarehouseCode,
                                    pickItemInfo, 
                                    packingItemInfo.PickListDueDate))
                                {
                                    while (!freeStockView.EoF)
                                    {
                                        var addedPickItemInfo= AddPickItemInfoForStock(freeStockView, pickItemInfo, itemInfo, packingItemInfo, destinationLocationCode, pickItems, senuInfoList, ref inventoryQuantityNotScannedFromBarcode, ref remainingInventoryQuantity, ref remainingQuantityUom2, ref listOfSerialNumbers) ;
                                        if (addedPickItemInfo != null)
                                        {
                                            pickItems.Add(addedPickItemInfo);
                                            pickItemRemainingQuantity = pickItemRemainingQuantity - addedPickItemInfo.Quantity;
                                        }


                                        // The loop ends when the item as a whole is satisfied, or
                                        // when this buffer entry's own quantity has been picked.
                                        if (remainingInventoryQuantity <= 0)
                                        {
                                            break;
                                        }

                                        if(pickItemRemainingQuantity <= 0)
                                        {
                                            break;
                                        }

                                        freeStockView.MoveNext();
                                    };
                                }
                                //this is not expected to occur - this would mean buffer has more than at was possible to pick from stock
                                if(pickItemRemainingQuantity > 0)
                                {
                                    throw new FensanixException(FensanixErrors.CashRegisterPackingNotEnoughFreeStockForScannedBarcodes(s_log, packingItemInfo.ItemCode, pickItemInfo.SSCC, pickItemInfo.BatchNumber));
                                }
                            }
                        }

                        if (remainingInventoryQuantity > 0)
                        {
                            // The not-scanned top-up is set to zero so that this pass picks only
                            // up to the remaining quantity, with no extra added per line.
                            inventoryQuantityNotScannedFromBarcode = 0;
                            //pick rest from stock
                            using (var freeStockView = GetFreeStockOnPickLocations(packingItemInfo, packingItemInfo.CardCode, whsInfo.TordeniaWarehouseCode, null, packingItemInfo.PickListDueDate))
                            {
                                while (!freeStockView.EoF)
                                {
                                    PickingItemInfo addedPickItemInfo = AddPickItemInfoForStock(freeStockView, null, itemInfo, packingItemInfo, destinationLocationCode, pickItems, senuInfoList, ref inventoryQuantityNotScannedFromBarcode, ref remainingInventoryQuantity, ref remainingQuantityUom2, ref listOfSerialNumbers);
                                    if (addedPickItemInfo != null)
                                    {
                                        pickItems.Add(addedPickItemInfo);
                                    }

                                    if (remainingInventoryQuantity <= 0)
                                    {
                                        break;
                                    }
                                    freeStockView.MoveNext();
                                }
                            }
                        }

                        // Throws when FIFO free stock runs out before the required inventory
                        // quantity is picked.
                        if (remainingInventoryQuantity > 0)
                        {
                            throw new FensanixException(FensanixErrors.NotEnoughFreeStockForPickList(s_log, packingItemInfo.ItemCode, packingItemInfo.QualityStatusCode));
                        }
                    }

                    if (pickItems.Count > 0)
                    {
                        foreach (PickingItemInfo pickItem in pickItems)
                        {
                            // The stored line number is checked against the database before
                            // picking. If it differs, every pick line of this item that still
                            // refers to the old number on the same pick list is rewritten.
                            int actualPickListLine = GetActualPickListLine(pickItem);
                            if (pickItem.PickListLineID != actualPickListLine)
                            {
                                AdjustPickListLineNum(pickItems, pickItem.PickListDocEntry, pickItem.PickListLineID, actualPickListLine);
                            }

                            // Each pick line is picked onto the LUID at the destination location
                            // under the master LUID, together with its assigned serials.
                            fromPickListProvider.PickItem(pickItem, pickItem.PickListDocEntry, luid, destinationLocationCode, null, false, false, pickItem.ListOfPickedSerialNumbers, false, masterLUID, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rewrites the line id of every pick line in the list that matches both the pick list
        /// entry and the old line id. Lines of other pick lists are left untouched.
        /// </summary>
        private static void AdjustPickListLineNum(List<PickingItemInfo> pickItems, int pickListDocEntry, int originalPickListLineNum, int newPickListLineNum)
        {
            foreach(PickingItemInfo pickItemInfoAdj in pickItems.Where(w=>w.PickListDocEntry==pickListDocEntry && w.PickListLineID== originalPickListLineNum))
            {
                pickItemInfoAdj.PickListLineID = newPickListLineNum;
            }
        }

        /// <summary>
        /// Returns the LineNum returned by the query. When the query yields no row, it falls back
        /// to the line id already stored on the pick line.
        /// </summary>
        private int GetActualPickListLine(PickingItemInfo pickItem)
        {
            string query = SboCommands.GetActualPickListLineNum(pickItem.PickListDocEntry, pickItem.PickListLineID, Connection.DbTool);
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                if (!rs.EoF)
                {
                    return rs.GetTypedValue<int>("LineNum");
                }
            }
            return pickItem.PickListLineID;
        }

        /// <summary>
        /// adds pick item to list according to stock available and the requested quantity
        /// </summary>
        /// <param name="freeStockByLocationView">free stock view</param>
        /// <param name="pi">already added pickinfo</param>
        /// <param name="itemInfo">item info</param>
        /// <param name="packInfo">packing item info</param>
        /// <param name="destinationLocationCode">destination location code</param>
        /// <param name="pickItems">pick items into which adds new pick item info</param>
        /// <param name="senuInfoList">pre-selected serial numbers</param>
        /// <param name="inventoryQuantityNotScannedFromBarcode">if inventory quantity should was delivered from barcode scan, this represents the rest not scanned</param>
        /// <param name="remainingInventoryQuantity">remaining quantity to pick</param>
        /// <param name="remainingQuantityUom2">remaining weight to converted quantity</param>
        /// <param name="remainingSerialNumbers">remaining serial numbers</param>
        /// <returns></returns>
        private static PickingItemInfo AddPickItemInfoForStock(TordeniaGetFreeStockDetailView freeStockByLocationView, PickingItemInfo pi, TordeniaItemInfo itemInfo, PackingItemInfo packInfo, string destinationLocationCode, List<PickingItemInfo> pickItems, SerialNumberInfoList senuInfoList, ref double inventoryQuantityNotScannedFromBarcode, ref double remainingInventoryQuantity, ref double? remainingQuantityUom2, ref Collection<string> remainingSerialNumbers)
        {

            double? availableQuantityUom2;
            double? availableQtyForSerialNumbers;
            // Availability is the stock row minus what earlier pick lines of this item already
            // took from the same row. It also yields the second-unit availability and, when
            // serials remain, how many of them belong to the row.
            double availableQuantity = GetAvailableQuantity(freeStockByLocationView, pickItems, senuInfoList, remainingSerialNumbers, out availableQuantityUom2, out availableQtyForSerialNumbers);


            // Returns null when the row has nothing left, or when serials are required but none
            // fits this row. A null serial availability makes that comparison false, so the row
            // still counts.
            if (availableQuantity <= 0 || availableQtyForSerialNumbers<=0)
            {
                return null;
            }

            var pickInfo = new PickingItemInfo();

            pickInfo.ItemCode = packInfo.ItemCode;
            pickInfo.ItemDescription = packInfo.ItemDescription;
            pickInfo.PickListDocEntry = packInfo.PickListDocEntry;
            pickInfo.PickListLineID = packInfo.PickListLineNum ?? -1;
            pickInfo.QuantityPerUom = packInfo.QuantityPerUom;
            pickInfo.DestinationStorLocCode = destinationLocationCode;
            pickInfo.InventoryUom = itemInfo.InventoryUom;
            pickInfo.ItemTransactionalInfoKey = freeStockByLocationView.ItemTransactionalInfoKey;
            pickInfo.LocationCode = freeStockByLocationView.StorageLocation;
            pickInfo.LogisticUnitIdentKey = freeStockByLocationView.LogUnitIdentKey;
            pickInfo.QualityStatusCode = freeStockByLocationView.QualityStatusCode;
            pickInfo.Uom = packInfo.Uom;
            pickInfo.Uom2 = packInfo.Uom2;


            // With a buffer entry, the quantity in UoM units is capped by the entry's own
            // quantity. Example: 30 units available, QuantityPerUom 12 and a buffer quantity of 2
            // gives min(2.5, 2) = 2. A smaller serial-based availability caps it further.
            if (pi != null) // there is specific information about the pick item ! maybe from cash packing connected to barcode scanning
            {
                // limit quantity to stock from location and access the barcode package quantity
                if (availableQtyForSerialNumbers.HasValue && availableQtyForSerialNumbers.Value < availableQuantity)
                {
                    pickInfo.Quantity = Math.Min(availableQtyForSerialNumbers.Value / pickInfo.QuantityPerUom,
                                                 Math.Min(availableQuantity / pickInfo.QuantityPerUom,
                                                         pi.Quantity));
                }
                else
                {
                    pickInfo.Quantity = Math.Min(availableQuantity / pickInfo.QuantityPerUom,
                                                             pi.Quantity);
                }

            }
            else // buffer was empty - there is no specific information about the pick item, not even from only barcode scan, so take all available and rest of what was not still picked
            {
                // Without a buffer entry, the row gives as much as the remaining need allows.
                // Example: 30 available and 12 remaining with QuantityPerUom 12 gives 12 / 12 = 1.
                if (availableQtyForSerialNumbers.HasValue && availableQtyForSerialNumbers.Value < availableQuantity)
                {
                    pickInfo.Quantity = Math.Min(availableQtyForSerialNumbers.Value,
                                                 Math.Min(availableQuantity,
                                                     remainingInventoryQuantity)) / pickInfo.QuantityPerUom;
                }
                else
                {
                    pickInfo.Quantity = Math.Min(availableQuantity, remainingInventoryQuantity) / pickInfo.QuantityPerUom;
                }
            }
            // if barcode was scanned for the item, it has inventoryQuantityNotScannedFromBarcode placed
            // and there is difference in quantity for pick from stock that is incompatible with barcode
            // put it to pick info
            if (pickInfo.Quantity < availableQuantity / pickInfo.QuantityPerUom && inventoryQuantityNotScannedFromBarcode > 0)
            {
                double quantityAdd = Math.Min(availableQuantity - (pickInfo.Quantity * pickInfo.QuantityPerUom), inventoryQuantityNotScannedFromBarcode);
                pickInfo.Quantity += quantityAdd / pickInfo.QuantityPerUom;
                inventoryQuantityNotScannedFromBarcode = inventoryQuantityNotScannedFromBarcode - quantityAdd;
            }

            // Converts the pick back to inventory units before reducing what is still needed, so
            // the caller's loop can test it against zero.
            remainingInventoryQuantity = remainingInventoryQuantity - (pickInfo.Quantity * pickInfo.QuantityPerUom);



            // For catch-weight items, a pick that takes the whole row gets the row's weight,
            // capped by the remaining weight. A partial pick gets a weight computed from its
            // pieces. The pick that finishes the quantity gets all remaining weight, so the
            // weights add up to the requested total.
            if (itemInfo.IsCatchWeightItem)
            {
                if (remainingInventoryQuantity > 0)
                {
                    if (pickInfo.Quantity * pickInfo.QuantityPerUom == availableQuantity) //whole all package from stock
                    {
                        pickInfo.QuantityUom2 = Math.Min(remainingQuantityUom2.Value, availableQuantityUom2.Value);
                    }
                    else
                    {
                        pickInfo.QuantityUom2 = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(pickInfo.Quantity * pickInfo.QuantityPerUom, itemInfo);
                    }
                }
                else
                {
                    pickInfo.QuantityUom2 = remainingQuantityUom2;
                }
                remainingQuantityUom2 = remainingQuantityUom2 - pickInfo.QuantityUom2;
            }



            // Serials are assigned in two steps. Serials pre-picked on the buffer entry come
            // first, then serials from the remaining list whose details match this row's LUID and
            // transactional key, where null details match any row. When no matching serial is
            // left, the call throws.
            if (remainingSerialNumbers != null && remainingSerialNumbers.Count > 0)
            {
                pickInfo.ListOfPickedSerialNumbers = new Collection<string>();
                //start with pre-added serial numbers if there are any
                if (pi?.ListOfPickedSerialNumbers != null)
                {
                    // Convert.ToInt32 rounds the unit count to the nearest integer. Example: 2.5
                    // boxes of 12 gives 30 units, so at most 30 pre-picked serials are taken.
                    int quantitySenuAssignedFromPickInfoPreload = Math.Min(Convert.ToInt32(pickInfo.Quantity * pickInfo.QuantityPerUom), pi.ListOfPickedSerialNumbers.Count);
                    for (int i = 0; i < quantitySenuAssignedFromPickInfoPreload; i++)
                    {
                        string serialNumber = pi.ListOfPickedSerialNumbers[0];
                        pickInfo.ListOfPickedSerialNumbers.Add(serialNumber);
                        remainingSerialNumbers.Remove(serialNumber);
                        // Removing from the front of the buffer copy means repeated calls for the
                        // same entry take the next unused serials.
                        pi.ListOfPickedSerialNumbers.RemoveAt(0);
                    }
                }
                //fill rest of quantity of pick info by serial numbers simply going thru the list
                int quantityStillNeedingSerialNumbers = Convert.ToInt32(pickInfo.Quantity * pickInfo.QuantityPerUom) - pickInfo.ListOfPickedSerialNumbers.Count;
                for (int i = 0; i < quantityStillNeedingSerialNumbers; i++)
                {
                    // A snapshot of the remaining serials is taken for the filter, since the list
                    // itself is modified right after a serial is chosen.
                    var tempList = new List<string>(remainingSerialNumbers);
                    var senuInfoThatIsApplicableForWhse = senuInfoList.FullList.Where(w => (w.LUID ?? freeStockByLocationView.LogUnitIdentKey) == freeStockByLocationView.LogUnitIdentKey
                                    && (w.ItriKey ?? freeStockByLocationView.ItemTransactionalInfoKey) == freeStockByLocationView.ItemTransactionalInfoKey
                                    && tempList.Contains(w.SerialNumber)).Select(s => s.SerialNumber).ToList();

                    if (senuInfoThatIsApplicableForWhse.Count == 0)
                    {
                        throw new FensanixException(FensanixErrors.CashRegisterPackingNotEnoughFreeStockForSerialNumber(s_log, packInfo.ItemCode));
                    }
                    string addedSerialFromFreeStock = senuInfoThatIsApplicableForWhse[0];
                    pickInfo.ListOfPickedSerialNumbers.Add(addedSerialFromFreeStock);
                    remainingSerialNumbers.Remove(addedSerialFromFreeStock);

                    if (remainingSerialNumbers.Count == 0)
                    {
                        break;
                    }
                }
            }
            return pickInfo;
        }

        /// <summary>
        /// Starts from the free stock row and subtracts the inventory quantity and second-unit
        /// quantity of pick lines already built for this item on the same item, key, location,
        /// quality status and LUID. Null second-unit values are ignored by the sum. Serial
        /// availability is the count of remaining serials whose details fit the row, and it stays
        /// null when no serials remain.
        /// </summary>
        private static double GetAvailableQuantity(TordeniaGetFreeStockDetailView freeStockByLocationView, List<PickingItemInfo> pickItems, SerialNumberInfoList senuInfoList, Collection<string> remainingSerialNumbers, out double? availableQuantityUom2, out double? availableQtyForSerialNumbers)
        {
            availableQuantityUom2 = freeStockByLocationView.QuantityUom2;
            double availableQuantity = freeStockByLocationView.Quantity;
            availableQtyForSerialNumbers = null;
            //substract from free stock from database - what was added by barcode scan
            //this means process only one line at the same time
            if (pickItems != null && pickItems.Count > 0)
            {
                var pickListsCurrentlyAssigned = pickItems.Where(w =>
                    w.ItemCode == freeStockByLocationView.ItemCode
                    && w.ItemTransactionalInfoKey == freeStockByLocationView.ItemTransactionalInfoKey
                    && w.LocationCode == freeStockByLocationView.StorageLocation
                    && w.QualityStatusCode == freeStockByLocationView.QualityStatusCode
                    && w.LogisticUnitIdentKey == freeStockByLocationView.LogUnitIdentKey).ToList();

                availableQuantity -= pickListsCurrentlyAssigned.Select(s => s.Quantity * s.QuantityPerUom).Sum();
                var availableQuantityUom2afterDeduction = availableQuantityUom2 - pickListsCurrentlyAssigned.Select(s => s.QuantityUom2).Sum();

                availableQuantityUom2 = availableQuantityUom2afterDeduction;
            }

            if (remainingSerialNumbers?.Count > 0)
            {

                availableQtyForSerialNumbers = senuInfoList.FullList.Where(w => (w.LUID ?? freeStockByLocationView.LogUnitIdentKey) == freeStockByLocationView.LogUnitIdentKey
                                    && (w.ItriKey ?? freeStockByLocationView.ItemTransactionalInfoKey) == freeStockByLocationView.ItemTransactionalInfoKey
                                    && remainingSerialNumbers.Contains(w.SerialNumber)).Count();
            }


            return availableQuantity;
        }

        /// <summary>
        /// Non-inventory pick lines carry only item, pick list reference, quantity and UoM factor.
        /// No location, LUID or quality status is set, because these items are not taken from
        /// stock.
        /// </summary>
        private static PickingItemInfo GetPickInfoForNonInventoryItem(PackingItemInfo packingItemInfo)
        {
            var pickInfoForNonInvetoryItem = new PickingItemInfo
            {
                ItemCode = packingItemInfo.ItemCode,
                ItemDescription = packingItemInfo.ItemDescription,
                PickListDocEntry = packingItemInfo.PickListDocEntry,
                PickListLineID = packingItemInfo.PickListLineNum ?? -1,
                Quantity = packingItemInfo.Quantity,
                QuantityPerUom = packingItemInfo.QuantityPerUom
            };
            return pickInfoForNonInvetoryItem;
        }

        /// <summary>
        /// Builds the free stock query for one packing item. It covers pick locations of the
        /// warehouse in FIFO order, disallowed locations excluded, no expired stock relative to the
        /// pick list due date or the current time, and the customer code. The pick list line being
        /// packed is passed as the document to ignore.
        /// </summary>
        private TordeniaGetFreeStockDetailView GetFreeStockOnPickLocations(PackingItemInfo packInfo,
            string cardCode,
            string tordeniaWarehouseCode,
            PickingItemInfo pickInfo,
            DateTime? dueDateReference)
        {
            GetFreeStockParams getFreeStockGetParams = new GetFreeStockParams();
            getFreeStockGetParams.GroupingLevel = InventoryGroupingLevel.LUID;

            //Quality status
            if (!string.IsNullOrEmpty(packInfo.QualityStatusCode))
            {
                // An explicit quality status restricts stock to it. Without one, every quality
                // status that the quality status provider reports as shippable is allowed.
                getFreeStockGetParams.QualityStatusCodes.Add(packInfo.QualityStatusCode);
            }
            else
            {
                TordeniaQualityStatusProvider qsProvider = new TordeniaQualityStatusProvider(Connection);
                getFreeStockGetParams.QualityStatusCodes = qsProvider.GetQualityStatusesCanBeShippedAsCollection();
            }
            getFreeStockGetParams.ItemCode = packInfo.ItemCode;

            //force Batch Number if pick is set to force batch mode
            if (pickInfo != null)
            {
                // A buffer entry pins the batch, its transactional key when set, and the LUID
                // resolved from its SSCC, so free stock comes only from what was scanned.
                getFreeStockGetParams.BatchNumber = pickInfo.BatchNumber;
                getFreeStockGetParams.BatchNumberForTotalTable = pickInfo.BatchNumber;

                if (pickInfo.ItemTransactionalInfoKey != null)
                {
                    getFreeStockGetParams.ItemTransactionalInfoKey = pickInfo.ItemTransactionalInfoKey;
                }

                if (!string.IsNullOrEmpty(pickInfo.SSCC))
                {
                    TordeniaLogisticUnitIDProvider logUnitProvider = new TordeniaLogisticUnitIDProvider(Connection);
                    getFreeStockGetParams.LogisticUnitIdentificationKey = logUnitProvider.GetLUIDBySSCC(pickInfo.SSCC, true);
                }

                //check if force batch is in picklist
                string query;
                // When the force-batch query returns a row for this pick list line, the packing
                // item's transactional key replaces the one taken from the buffer entry.
                query = SboCommands.GetQueryGetForceBatchPickListLine(packInfo.PickListDocEntry, packInfo.PickListLineNum ?? -1, Connection.DbTool);
                using (ISboRecordset dr = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                {
                    if (!dr.EoF)
                    {
                        getFreeStockGetParams.ItemTransactionalInfoKey = packInfo.ItemTransactionalInfoKey;
                    }
                }
            }
            else
            {
                // Without a buffer entry, the packing item's own transactional key filters the
                // stock.
                getFreeStockGetParams.ItemTransactionalInfoKey = packInfo.ItemTransactionalInfoKey;
            }

            getFreeStockGetParams.IgnoreDocType = "TORDENIA_PLHE";
            getFreeStockGetParams.IgnoreDocEntry = packInfo.PickListDocEntry;
            getFreeStockGetParams.IgnoreDocLine = packInfo.PickListLineNum;
            getFreeStockGetParams.IsPickLocation = true;
            getFreeStockGetParams.TordeniaWarehouseCode = tordeniaWarehouseCode;

            getFreeStockGetParams.OrderBy = FreeStockOrderBy.FIFO;
            getFreeStockGetParams.AddShelfLifeToDateToGetExpiredStock = true;
            getFreeStockGetParams.CardCode = cardCode; //Customer
            getFreeStockGetParams.DateToGetExpiredStock = dueDateReference ?? DateTime.Now; // Due date on the pick list
            getFreeStockGetParams.GetExpiredStock = false;
            getFreeStockGetParams.ExcludeDisallowedLocations = true;

            TordeniaInventoryProvider inventoryProvider = new TordeniaInventoryProvider(Connection);
            return inventoryProvider.GetFreeStock<TordeniaGetFreeStockDetailView>(getFreeStockGetParams);
        }
        #endregion

        /// <summary>
        /// Moves a picked LUID to the destination location inside its own transaction scope and
        /// returns the reference to the move document that the provider reports through its out
        /// parameter.
        /// </summary>
        public Fensanix.Foundation.Data.Sbo.DataObjects.DocumentRef MoveLUIDToLocation(int luid, string destinationLocationCode)
        {
            Fensanix.Foundation.Data.Sbo.DataObjects.DocumentRef docRef;
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                TordeniaMoveProvider provider = new TordeniaMoveProvider(Connection);
                provider.MovePickedLUIDToLocation(luid, destinationLocationCode, null, out docRef);
                scope.Complete();
            }
            return docRef;
        }

        /// <summary>
        /// Packs everything picked but not yet packed on a pick list, optionally limited to one
        /// item, onto one LUID. Inventory and non-inventory lines are read with separate queries,
        /// and only rows with a positive quantity are kept. Returns the LUID recorded under
        /// NoMasterLUID, or null when nothing was packed.
        /// </summary>
        public int? PackAllPickedItems(int pickListDocEntry, string itemCode, int? luid, string destinationLocationCode, string logisticCarrierCode)
        {
            int? retVal;
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                Collection<PackingItemInfo> packingItemInfos = new Collection<PackingItemInfo>();
                //get inventory items
                string query = SboCommands.GetQueryGetAllPackingData(pickListDocEntry, itemCode, null, null, Connection.DbTool);
                using (ISboRecordset dr = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                {
                    while (!dr.EoF)
                    {
                        PackingItemInfo info = new PackingItemInfo();
                        info.BatchNumber = dr.GetTypedValue<string>(PackingDataDataSet.Columns.BATCHNUMBER.Name);
                        info.BestBeforeDate = dr.GetTypedValue<DateTime?>(PackingDataDataSet.Columns.BEST_BEFORE_DATE.Name);
                        info.PickListDocEntry = dr.GetTypedValue<int>(PackingDataDataSet.Columns.PICKLIST_DOC_ENTRY.Name);
                        info.PickListLineNum = dr.GetTypedValue<int?>(PackingDataDataSet.Columns.PICKLIST_LINENUM.Name);
                        info.ItemCode = dr.GetTypedValue<string>(PackingDataDataSet.Columns.ITEMCODE.Name);
                        info.ItemDescription = dr.GetTypedValue<string>(PackingDataDataSet.Columns.ITEM_DESCRIPTION.Name);
                        info.LocationCode = dr.GetTypedValue<string>(PackingDataDataSet.Columns.LOCATION_CODE.Name);
                        info.LogisticUnitIdentKey = dr.GetTypedValue<int?>(PackingDataDataSet.Columns.LUID.Name);
                        info.ItemTransactionalInfoKey = dr.GetTypedValue<int?>(PackingDataDataSet.Columns.ITEMTRANSACTIONALINFOKEY.Name);
                        info.QualityStatusCode = dr.GetTypedValue<string>(PackingDataDataSet.Columns.QUALITY_STATUS_CODE.Name);
                        info.Quantity = dr.GetTypedValue<double>(PackingDataDataSet.Columns.QUANTITY_TO_PACK.Name);
                        info.QuantityUom2 = dr.GetTypedValue<double?>(PackingDataDataSet.Columns.QUANTITY_UOM2_TO_PACK.Name);
                        info.Uom = dr.GetTypedValue<string>(PackingDataDataSet.Columns.UOM.Name);
                        info.Uom2 = dr.GetTypedValue<string>(PackingDataDataSet.Columns.UOM2.Name);
                        info.QuantityPerUom = dr.GetTypedValue<double>(PackingDataDataSet.Columns.QUANTITY_PER_UOM.Name);
                        if (info.Quantity > 0)
                        {
                            packingItemInfos.Add(info);
                        }
                        dr.MoveNext();
                    }
                }

                //get non-inventory items
                query = SboCommands.GetQueryGetAllPackingDataNonInventory(pickListDocEntry, itemCode, Connection.DbTool);
                using (ISboRecordset dr = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                {
                    while (!dr.EoF)
                    {
                        PackingItemInfo info = new PackingItemInfo();
                        info.PickListDocEntry = pickListDocEntry;
                        info.PickListLineNum = dr.GetTypedValue<int?>("LineNum");
                        info.ItemCode = dr.GetTypedValue<string>("ItemCode");
                        info.ItemDescription = dr.GetTypedValue<string>("ItemName");
                        // Example: 10 picked and 4 packed leaves 6 to pack; a result of 0 or below
                        // is dropped by the check that follows.
                        info.Quantity = dr.GetTypedValue<double>("QtyPicked") - dr.GetTypedValue<double>("QtyPacked");
                        info.QuantityPerUom = dr.GetTypedValue<double>("QuantityPerUom");
                        if (info.Quantity > 0)
                        {
                            packingItemInfos.Add(info);
                        }
                        dr.MoveNext();
                    }
                }

                PickedResultInfo infos = PackItems(packingItemInfos, luid, destinationLocationCode, logisticCarrierCode);
                // PackItems without a master LUID records its LUID under NoMasterLUID, so the
                // first entry there is the LUID that was used or generated. An empty packing list
                // yields an empty result and therefore null.
                retVal = infos.ListOfCreatedMasterLUID.ContainsKey(PickedResultInfo.NoMasterLUID) && infos.ListOfCreatedMasterLUID[PickedResultInfo.NoMasterLUID] != null &&
                    infos.ListOfCreatedMasterLUID[PickedResultInfo.NoMasterLUID].Count > 0 ? infos.ListOfCreatedMasterLUID[PickedResultInfo.NoMasterLUID][0] : (int?)null;
                scope.Complete();
            }

            return retVal;
        }

        /// <summary>
        /// Packs a given quantity of one item from a pick list onto a LUID. The quantity is spread
        /// over the outstanding packing rows in query order, optionally filtered by source LUID and
        /// transactional key, with serials and catch-weight amounts split alongside. The method
        /// throws when the rows cannot cover the quantity and returns the LUID used.
        /// </summary>
        public int? PackPickedItemForAdHocPicking(int pickListDocEntry, string itemCode, int? sourceLuid, int? itriKey, double quantityToPack, double? quantityUom2ToPack, int? luidToPackOn, string destinationLocationCode, string logisticCarrierCode, Collection<string> listOfSerialNumbers)
        {
            int? retVal;
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                TordeniaItemInfo tordeniaItemInfo = new TordeniaItemAllConnectionsProvider(Connection).GetCachedItemInfo(itemCode);
                Collection<PackingItemInfo> packingItemInfos = new Collection<PackingItemInfo>();
                double originalQuantityToPack = quantityToPack;
                if (tordeniaItemInfo.IsInventoryItem)
                {
                    //Get the packing quantities and sort by date
                    string query = SboCommands.GetQueryGetAllPackingData(pickListDocEntry, itemCode, sourceLuid, itriKey, Connection.DbTool);
                    using (ISboRecordset dr = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                    {
                        while (!dr.EoF)
                        {
                            PackingItemInfo info = new PackingItemInfo();
                            info.BatchNumber = dr.GetTypedValue<string>(PackingDataDataSet.Columns.BATCHNUMBER.Name);
                            info.BestBeforeDate = dr.GetTypedValue<DateTime?>(PackingDataDataSet.Columns.BEST_BEFORE_DATE.Name);
                            info.PickListDocEntry = dr.GetTypedValue<int>(PackingDataDataSet.Columns.PICKLIST_DOC_ENTRY.Name);
                            info.PickListLineNum = dr.GetTypedValue<int?>(PackingDataDataSet.Columns.PICKLIST_LINENUM.Name);
                            info.ItemCode = dr.GetTypedValue<string>(PackingDataDataSet.Columns.ITEMCODE.Name);
                            info.ItemDescription = dr.GetTypedValue<string>(PackingDataDataSet.Columns.ITEM_DESCRIPTION.Name);
                            info.LocationCode = dr.GetTypedValue<string>(PackingDataDataSet.Columns.LOCATION_CODE.Name);
                            info.LogisticUnitIdentKey = dr.GetTypedValue<int?>(PackingDataDataSet.Columns.LUID.Name);
                            info.ItemTransactionalInfoKey = dr.GetTypedValue<int?>(PackingDataDataSet.Columns.ITEMTRANSACTIONALINFOKEY.Name);
                            info.QualityStatusCode = dr.GetTypedValue<string>(PackingDataDataSet.Columns.QUALITY_STATUS_CODE.Name);
                            // Each row takes at most the quantity still to pack. Example: 7
                            // requested with rows of 5 and 4 gives 5 from the first row and 2 from
                            // the second, after which the loop stops.
                            info.Quantity = Math.Min(quantityToPack, dr.GetTypedValue<double>(PackingDataDataSet.Columns.QUANTITY_TO_PACK.Name));
                            info.Uom = dr.GetTypedValue<string>(PackingDataDataSet.Columns.UOM.Name);
                            info.Uom2 = dr.GetTypedValue<string>(PackingDataDataSet.Columns.UOM2.Name);
                            info.QuantityPerUom = dr.GetTypedValue<double>(PackingDataDataSet.Columns.QUANTITY_PER_UOM.Name);
                            if (tordeniaItemInfo.IsCatchWeightItem)
                            {
                                // For catch-weight items, the second-unit quantity is capped the
                                // same way, and its Value assumes a second-unit quantity was
                                // passed for such items.
                                info.QuantityUom2 = Math.Min(quantityUom2ToPack.Value, dr.GetTypedValue<double>(PackingDataDataSet.Columns.QUANTITY_UOM2_TO_PACK.Name));
                            }
                            // The check is repeated per row against the quantity still to pack and
                            // that row's UoM factor. Example: 7 units at factor 1 with 7 serials
                            // passes on row one, which takes 5 serials, and row two then checks 2
                            // serials against 2 units.
                            if (listOfSerialNumbers != null && listOfSerialNumbers.Count < Convert.ToInt32(quantityToPack * info.QuantityPerUom))
                            {
                                throw new FensanixException(FensanixErrors.SerialNumberQuantityDoesNotMatch(s_log, info.ItemCode, quantityToPack * info.QuantityPerUom, listOfSerialNumbers.Count, null));
                            }
                            Collection<string> listOfSenu = null;
                            if (listOfSerialNumbers != null)
                            {
                                listOfSenu = new Collection<string>();
                                // Serials are taken from the front of the list until the row's
                                // unit count is reached.
                                foreach (string serialNumber in listOfSerialNumbers)
                                {
                                    listOfSenu.Add(serialNumber);

                                    if (listOfSenu.Count >= Convert.ToInt32(info.Quantity * info.QuantityPerUom))
                                    {
                                        break;
                                    }
                                }

                                foreach (string serialNumber in listOfSenu)
                                {
                                    // The taken serials are removed from the caller's collection,
                                    // so the next row starts with the unused ones and the caller's
                                    // list is shorter afterwards.
                                    listOfSerialNumbers.Remove(serialNumber);
                                }
                            }

                            info.ListOfSerialNumbers = listOfSenu;

                            if (info.Quantity > 0)
                            {
                                packingItemInfos.Add(info);
                            }

                            quantityToPack -= info.Quantity;

                            if (tordeniaItemInfo.IsCatchWeightItem)
                            {
                                double? quantityUom2 = quantityUom2ToPack;
                                // The remaining second-unit quantity is reduced by this row's
                                // share, and it stays null when no second-unit quantity was given.
                                quantityUom2ToPack = quantityUom2 == null ? (double?)null : quantityUom2.GetValueOrDefault() - info.QuantityUom2.Value;
                            }

                            if (quantityToPack <= 0)
                            {
                                break;
                            }
                            dr.MoveNext();
                        }
                    }
                }
                else
                {
                    string query = SboCommands.GetQueryGetAllPackingDataNonInventory(pickListDocEntry, itemCode, Connection.DbTool);
                    using (ISboRecordset dr = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                    {
                        while (!dr.EoF)
                        {
                            PackingItemInfo info = new PackingItemInfo();
                            info.PickListDocEntry = pickListDocEntry;
                            info.PickListLineNum = dr.GetTypedValue<int?>("LineNum");
                            info.ItemCode = itemCode;
                            info.ItemDescription = tordeniaItemInfo.Description;
                            info.Quantity = Math.Min(quantityToPack, dr.GetTypedValue<double>("QtyPicked") - dr.GetTypedValue<double>("QtyPacked"));
                            info.QuantityPerUom = dr.GetTypedValue<double>("QuantityPerUom");
                            if (info.Quantity > 0)
                            {
                                packingItemInfos.Add(info);
                            }
                            quantityToPack -= info.Quantity;

                            if (quantityToPack <= 0)
                            {
                                break;
                            }
                            dr.MoveNext();
                        }
                    }
                }

                // A positive remainder means the outstanding rows held less than requested. The
                // exception reports both the original and the unpacked quantity and leaves the
                // scope incomplete.
                if (quantityToPack > 0)
                {
                    throw new FensanixException(FensanixErrors.CannotPackQuantity(s_log, originalQuantityToPack, quantityToPack, pickListDocEntry));
                }


                PickedResultInfo infos = PackItems(packingItemInfos, luidToPackOn, destinationLocationCode, logisticCarrierCode);
                retVal = infos.ListOfCreatedMasterLUID.ContainsKey(PickedResultInfo.NoMasterLUID) && infos.ListOfCreatedMasterLUID[PickedResultInfo.NoMasterLUID] != null &&
                    infos.ListOfCreatedMasterLUID[PickedResultInfo.NoMasterLUID].Count > 0 ? infos.ListOfCreatedMasterLUID[PickedResultInfo.NoMasterLUID][0] : (int?)null;
                scope.Complete();
            }

            return retVal;
        }

        #endregion

        #region IDs
        /// <summary>
        /// One logger per class, obtained through reflection on the declaring type, and used by
        /// every query helper and error factory call here.
        /// </summary>
        private static readonly ILog s_log = LogProviderCommon.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Extension code and parameter keys built as "DEPC.&lt;code&gt;". Example:
        /// ExtParamPickListGrouping is "DEPC.PAC-PLG". PackItemsWithUser reads "PAC-ALCS" from the
        /// packing parameters without this prefix.
        /// </summary>
        public static class IDs
        {
            /// <summary>
            /// Extension 'DEPC' Packing
            /// </summary>
            public const string ExtCode = "DEPC";
            public static readonly string ExtParamAutomaticShippingCustomerAddress = String.Format("{0}.{1}", ExtCode, "PC-ASP");
            public static readonly string ExtParamPickListGrouping = String.Format("{0}.{1}", ExtCode, "PAC-PLG");
            public static readonly string ExtParamPackingOrderBy = String.Format("{0}.{1}", ExtCode, "PAC-ORD");
            public static readonly string ExtParamAskLogisticCarrierOnLUIDFinished = String.Format("{0}.{1}", ExtCode, "PAC-ALLF");
            public static readonly string ExtParamUsePalletPackingTypeFromCustomer = String.Format("{0}.{1}", ExtCode, "PAC-UPPC");
            public static readonly string ExtParamCombinePackedSSCCStartWithSSCC = String.Format("{0}.{1}", ExtCode, "PAC-CPSS");
            public static readonly string ExtParamFinishedLUIDScreenViewName = String.Format("{0}.{1}", ExtCode, "PAC-FLSV");
            public static readonly string ExtParamTimeToShowFinishedLUIDScreen = String.Format("{0}.{1}", ExtCode, "PAC-TSFL");
            public static readonly string ExtParamAllowPartialPickedPickLsitToBePacked = String.Format("{0}.{1}", ExtCode, "PAC-APPP");
            public static readonly string ExtParamAddLogisticCarrierToAllSubSSCC = String.Format("{0}.{1}", ExtCode, "PAC-ALCS");
            public static readonly string ExtParamForceScanningItem = String.Format("{0}.{1}", ExtCode, "PAC-FSIT");
            public static readonly string ExtParamForceRescanSSCC = String.Format("{0}.{1}", ExtCode, "PAC-FRS");
            public static readonly string ExtParamAllowExternalSSCC = String.Format("{0}.{1}", ExtCode, "PAC-AES");
            public static readonly string ExtParamAllowChangingShippingTypeForLogisticUnit = String.Format("{0}.{1}", ExtCode, "PAC-CSTL");
        }
        #endregion

        #region Grouping
        /// <summary>
        /// Grouping mode names are plain string constants, so callers compare them by value.
        /// </summary>
        public static class Grouping
        {
            public const string General = "General";
            public const string CombinePackedSSCC = "CombinePackedSSCC";
            public const string ConsolidatedPacking = "ConsolidatedPacking";
            public const string ItemAndCashRegisterPacking = "ItemAndCashRegisterPacking";
        }
        #endregion
    }
}
