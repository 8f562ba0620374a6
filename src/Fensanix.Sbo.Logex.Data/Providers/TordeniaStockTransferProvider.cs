/*
 * Extends the base stock-transfer provider. It adds quality-status checks, picks a document
 * series, consumes move-order lines, builds stock transfers from pick lists for shipping, and
 * exports a transfer through an interface extension chosen by configuration.
 * AddStockTransferForShipping opens a transaction scope and takes the route, wave or pick-list
 * path; route and wave hand their pick lists one at a time to the pick-list path. The pick-list
 * path walks a query result and opens a new XML transfer each time the CardCode changes. It saves
 * each transfer through AddBOXml, then writes serial links, pick-list link keys and a
 * transaction-notification call for it. Export runs three separate retried transactions that share
 * the monitor object and a flag: create or load the monitor, write the file, then update or delete
 * the monitor.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Transactions;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.Extensions.Interfacing;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using SAPbobsCOM;
using Fensanix.Sbo.Logex.Data.BusinessObjects.XmlSerializing;
using Fensanix.Sbo.Logex.Data.DataObjects;
using System.Linq;
using Fensanix.Sbo.Logex.Data.Utilities;
using System.IO;
using System.Reflection;
using Fensanix.Foundation.Licensing;



namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Adds behaviour to the base provider's save and check paths for both the business-object and
    /// the XML-row forms of a stock transfer. It also implements the shipping and export entry
    /// points.
    /// </summary>
    public class TordeniaStockTransferProvider : SboStockTransferProvider<TordeniaStockTransfer, TordeniaStockTransferLine>, ITordeniaStockTransferProvider
    {
        /// <summary>
        /// Also serves as the lock object in GetSboWhsTransferInterface, because it is a static
        /// instance shared by every provider.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Interface type resolved once and shared by all instances and connections. It stays null
        /// after a failed lookup, so resolution is tried again on the next call.
        /// </summary>
        private static Type s_sboWhsTransferInterface;

        #region - Constructors -

        /// <summary>
        /// Sets no Connection itself, so one must be assigned before any CRUD or shipping method
        /// touches the database.
        /// </summary>
        public TordeniaStockTransferProvider()
        {
        }

        public TordeniaStockTransferProvider(TordeniaDbConnection conn)
        {
            Connection = conn;
        }

        #endregion

        #region - Convert methods -

        [CLSCompliant(false)]
        protected override TordeniaStockTransfer ConvertSboObjectToBO(IStockTransfer obj, bool isNewDocument)
        {
            // A null SBO object gives null instead of an empty wrapper, so callers must check the
            // result.
            if (obj != null)
            {
                return new TordeniaStockTransfer(obj, isNewDocument);
            }
            return null;
        }

        #endregion

        #region - Line methods -

        public override TordeniaStockTransferLine GetNewAddedStockTransferLine(TordeniaStockTransfer doc)
        {
            return base.GetNewAddedStockTransferLine(doc);
        }

        #endregion

        #region - CRUD -

        protected override void CheckBO(Collection<FensanixError> errors, TordeniaStockTransfer bo, bool baseDocumentIsClosing)
        {
            // The base checks run first. The quality-status checks below add to the same error
            // collection, so the caller sees both kinds of error together.
            base.CheckBO(errors, bo, baseDocumentIsClosing);
            TordeniaMoveProvider moveProv = new TordeniaMoveProvider(Connection);

            foreach (TordeniaStockTransferLine line in bo.Lines)
            {
                // Each line's target storage location and quality status are validated by the move
                // provider, which adds any problem to errors instead of throwing.
                moveProv.CheckQualityStatus(line.StorageLocationCode, line.QualityStatusCode, errors);
            }
        }

        /// <summary>
        /// XML-path counterpart of the check above. U_TORDENIA_LOCO and U_TORDENIA_QYSC are passed
        /// in the same positions as StorageLocationCode and QualityStatusCode.
        /// </summary>
        protected override void CheckBO(Collection<FensanixError> errors, TordeniaStockTransferBOMBORow document, List<TordeniaStockTransferBOMBOLinesRow> documentLines, bool baseDocumentIsClosing)
        {
            // Keeps the same order as the business-object overload: base checks first, then
            // quality status per line.
            base.CheckBO(errors, document, documentLines, baseDocumentIsClosing);
            var moveProv = new TordeniaMoveProvider(this.Connection);

            foreach (TordeniaStockTransferBOMBOLinesRow line in documentLines)
            {
                moveProv.CheckQualityStatus(line.U_TORDENIA_LOCO, line.U_TORDENIA_QYSC, errors);
            }
        }

        public override string AddBO(TordeniaStockTransfer bo)
        {
            // The series is chosen from the first line whose item is not a logistic carrier.
            // Example: lines PALLET (carrier), ITEM-A, ITEM-B give ITEM-A. If every line is a
            // carrier, the first line's item code is kept. Lines[0] is read before the loop, so
            // the document needs at least one line.
            var generalProvider = new TordeniaGeneralProvider(Connection);
            var itemConnectionsProvider = new TordeniaItemAllConnectionsProvider(Connection);
            var docObjectCode = bo.DocObjectCode;
            var itemCode = bo.Lines[0].ItemCode;

            foreach (var line in bo.Lines)
            {
                if (!itemConnectionsProvider.IsLogisticCarrier(line.ItemCode))
                {
                    itemCode = line.ItemCode;
                    break;
                }
            }

            // A null series from the lookup leaves the series already set on the document
            // unchanged.
            var series = generalProvider.GetDocumentSeries(docObjectCode, itemCode);
            if (series != null)
                bo.Series = series.Value;

            // The document is saved before any move-order line is consumed, so consumption only
            // happens once the transfer exists. If the save throws, nothing is consumed.
            var outcomeVal = base.AddBO(bo);

            // Only lines whose base type is the move-order object (TORDENIA_MOHE) consume a
            // move-order line, by the quantity on the stock transfer line.
            foreach (var line in bo.Lines)
            {
                if (!string.IsNullOrEmpty(line.TordeniaBaseType)
                    && SboHelper.IsSameObjectType("TORDENIA_MOHE", line.TordeniaBaseType))
                {
                    //consume inventory if needed
                    new TordeniaMoveOrderProvider(Connection).ConsumeMoveOrderLineByStockTransferLine(line.TordeniaBaseEntry.Value, line.TordeniaBaseLine, line.Quantity);
                }
            }

            return outcomeVal;
        }

        public override string AddBOXml(TordeniaStockTransferBOMBORow document, List<TordeniaStockTransferBOMBOLinesRow> documentLines, string docObjectType, Func<string> serializeBO)
        {
            var generalProvider = new TordeniaGeneralProvider(Connection);
            var itemConnectionsProvider = new TordeniaItemAllConnectionsProvider(Connection);

            // Same series selection as AddBO, applied to the XML rows. docObjectType is the object
            // code passed to the series lookup.
            var itemCode = documentLines[0].ItemCode;

            foreach (var line in documentLines)
            {
                if (!itemConnectionsProvider.IsLogisticCarrier(line.ItemCode))
                {
                    itemCode = line.ItemCode;
                    break;
                }
            }

            var series = generalProvider.GetDocumentSeries(docObjectType, itemCode);
            if (series != null)
                document.Series = series.Value;

            // serializeBO is handed to the base save unchanged. Move-order consumption below runs
            // only after it returns.
            var result = base.AddBOXml(document, documentLines, docObjectType, serializeBO);

            foreach (var line in documentLines)
            {
                if (!string.IsNullOrEmpty(line.TordeniaBaseType)
                    && SboHelper.IsSameObjectType("TORDENIA_MOHE", line.TordeniaBaseType))
                {
                    //consume inventory if needed
                    new TordeniaMoveOrderProvider(Connection).ConsumeMoveOrderLineByStockTransferLine(
                        (int)line.TordeniaBaseEntry,
                        (int)line.TordeniaBaseLine,
                        line.Quantity);
                }
            }

            return result;
        }

        public DocumentRef[] AddStockTransferForShipping(int? routeEntry, int? waveKey, Collection<int> pickListEntries, ReasonInfo reasonInfo, TordeniaDictionary<string, object> deliveryHeaderData, DateTime? returnDate)
        {
            // Passes a null override, so each line's destination comes from the row's own move-to
            // location.
            return AddStockTransferForShipping(routeEntry, waveKey, pickListEntries, reasonInfo, deliveryHeaderData, returnDate, null);
        }

        public DocumentRef[] AddStockTransferForShipping(int? routeEntry, int? waveKey, Collection<int> pickListEntries, ReasonInfo reasonInfo, TordeniaDictionary<string, object> deliveryHeaderData, DateTime? returnDate, string overridedestinationLocation)
        {
            // Filled by the helpers below as each transfer is saved. It is returned even when no
            // selector matched, which gives an empty array.
            List<DocumentRef> stockTransferDocRefs = new List<DocumentRef>();

            // Every helper call runs inside this scope. An exception skips Complete, and disposing
            // the scope then rolls the transaction back.
            using (TransactionScope tc = TordeniaDbConnection.GetNewTransactionScope())
            {
                //attach this connection to the current transaction
                Connection.EnlistTransaction(System.Transactions.Transaction.Current);

                // Only one selector is used: a route entry wins over a wave key, and a wave key
                // wins over a pick-list collection. With none of them, nothing is created.
                if (routeEntry.HasValue)
                {
                    AddStockTransferFromRoute(routeEntry.Value, reasonInfo, stockTransferDocRefs, deliveryHeaderData, overridedestinationLocation);
                }
                else if (waveKey.HasValue)
                {
                    AddStockTransferFromWave(waveKey.Value, reasonInfo, stockTransferDocRefs, deliveryHeaderData, overridedestinationLocation);
                }
                else if (pickListEntries != null && pickListEntries.Count > 0)
                {
                    AddStockTransferFromPickList(pickListEntries, reasonInfo, stockTransferDocRefs, deliveryHeaderData, overridedestinationLocation);
                }

                // Reached only when the chosen helper returned without throwing.
                tc.Complete();
            }
            return stockTransferDocRefs.ToArray();
        }

        /// <summary>
        /// Writes the not-full-shipping reason onto the route, then builds transfers for every pick
        /// list on the route, one pick list per call.
        /// </summary>
        private void AddStockTransferFromRoute(int routeEntry, ReasonInfo reasonInfo, List<DocumentRef> salesDeliveryDocRefs, TordeniaDictionary<string, object> deliveryHeaderData, string overridedestinationLocation)
        {
            using (TransactionScope tc = TordeniaDbConnection.GetNewTransactionScope())
            {
                //attach this connection to the current transaction
                Connection.EnlistTransaction(System.Transactions.Transaction.Current);

                TordeniaRouteProvider prp = new TordeniaRouteProvider(Connection);
                // A reason code or free text is only applied when it is non-empty. The route is
                // saved only when at least one of them was set.
                if (reasonInfo != null)
                {
                    #region - Update Route -

                    bool reasonUpdated = false;
                    using (TordeniaRoute route = prp.GetBO(routeEntry, true))
                    {
                        // A route that is not found skips the reason update silently; its pick
                        // lists are still processed below.
                        if (route != null)
                        {
                            if (!string.IsNullOrEmpty(reasonInfo.ReasonCode))
                            {
                                route.ReasonCodeNotFullShipping = reasonInfo.ReasonCode;
                                reasonUpdated = true;
                            }

                            if (!string.IsNullOrEmpty(reasonInfo.ReasonFreeText))
                            {
                                route.ReasonFreeTextNotFullShipping = reasonInfo.ReasonFreeText;
                                reasonUpdated = true;
                            }

                            if (reasonUpdated)
                            {
                                prp.UpdateBO(route, true);
                            }
                        }
                    }

                    #endregion
                }

                // Each pick list is processed on its own, so one transfer never mixes lines from
                // two pick lists.
                foreach (int pickListEntry in prp.GetPickListEntriesForRoute(routeEntry))
                {
                    Collection<int> pickListEntries = new Collection<int>();
                    pickListEntries.Add(pickListEntry);
                    try
                    {
                        // reasonInfo is passed as null here because the reason was already stored
                        // on the route, not on each pick list.
                        AddStockTransferFromPickList(pickListEntries, null, salesDeliveryDocRefs,deliveryHeaderData, overridedestinationLocation);
                    }
                    catch (Exception exc)
                    {
                        // The pick-list entry is logged and the exception rethrown, so tc.Complete
                        // is never reached and the whole route is rolled back.
                        s_log.Error(string.Format("AddStockTransferFromPickList( PLHE {0}, ... ) failed", pickListEntry), exc);
                        throw;
                    }
                }

                tc.Complete();
            }
        }

        /// <summary>
        /// Creates transfers for every pick list of a wave. Unlike the route path, the reason is
        /// passed on and stored on each pick list.
        /// </summary>
        private void AddStockTransferFromWave(int waveKey, ReasonInfo reasonInfo, List<DocumentRef> salesDeliveryDocRefs, TordeniaDictionary<string, object> deliveryHeaderData, string overridedestinationLocation)
        {
            using (TransactionScope tc = TordeniaDbConnection.GetNewTransactionScope())
            {
                //attach this connection to the current transaction
                Connection.EnlistTransaction(System.Transactions.Transaction.Current);

                TordeniaPickListProvider ppag = new TordeniaPickListProvider(Connection);
                foreach (int pickListEntry in ppag.GetPickListEntriesForWave(waveKey))
                {
                    Collection<int> pickListEntries = new Collection<int>();
                    pickListEntries.Add(pickListEntry);
                    try
                    {
                        AddStockTransferFromPickList(pickListEntries, reasonInfo, salesDeliveryDocRefs, deliveryHeaderData,overridedestinationLocation);
                    }
                    catch (Exception exc)
                    {
                        // Logs which pick list failed, then rethrows so the wave scope does not
                        // complete.
                        s_log.Error(string.Format("AddStockTransferFromPickList( PLHE {0}, ... ) failed", pickListEntry), exc);
                        throw;
                    }
                }

                tc.Complete();
            }
        }

        private void AddStockTransferFromPickList(Collection<int> pickListEntries, ReasonInfo reasonInfo,
            List<DocumentRef> stockTransferDocRefs, TordeniaDictionary<string, object> deliveryHeaderData,string overridedestinationLocation)
        {
            // The pick-list path always goes through the XML-based builder.
            AddStockTransferFromPickListXml(pickListEntries, reasonInfo, stockTransferDocRefs, deliveryHeaderData, overridedestinationLocation);
        }

        /// <summary>
        /// Reads the shipping lines for the given pick lists and turns them into one or more stock
        /// transfers. A new transfer starts whenever the CardCode changes between rows. Each saved
        /// transfer gets its serial links, pick-list link keys and a transaction notification
        /// before the next one starts.
        /// </summary>
        private void AddStockTransferFromPickListXml(Collection<int> pickListEntries, ReasonInfo reasonInfo,
            List<DocumentRef> stockTransferDocRefs, TordeniaDictionary<string, object> deliveryHeaderData, string overridedestinationLocation)
        {
            // Only a placeholder. The first row always starts a fresh wrapper, because
            // selectedCardCode is still null at that point.
            var xmlWrapper = new TordeniaXmlStockTransfer();
            var boStContainer = xmlWrapper.BO;

            using (var tc = TordeniaDbConnection.GetNewTransactionScope())
            {
                //attach this connection to the current transaction
                Connection.EnlistTransaction(System.Transactions.Transaction.Current);

                var plallp = new TordeniaLinkSalesDeliveryNoteLinePickListLineProvider(SboConnection);
                var itemAllConnectionsProvider = new TordeniaItemAllConnectionsProvider(Connection);
                var serialProv = new TordeniaSerialNumberLinkToDocumentProvider(Connection);
                var serialNumberProvider = new TordeniaSerialNumberProvider(Connection);

                plallp.LoadAllNonInventoryItems(pickListEntries);

                // Pick lists whose reason update and delivery data were already handled. Rows of
                // the same pick list then skip that work.
                var countedPickListsEntries = new Collection<int>();

                var compInfo = new TordeniaOseCompanyProvider(SboConnection).GetCompanyInfo();

                // Filled by AddDocumentLineInfoToBOMBO through ref, keyed by transfer line number.
                // It can only be written as serial links after the transfer is saved and has a
                // DocEntry.
                TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> serialToAdd = null;
                TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>> cataloguingToAdd = null;

                // Serial numbers still available per pick-list line, keyed
                // "TORDENIA_PLHE|entry|line". They are drained as rows consume them, so two rows
                // on the same pick-list line never get the same serial.
                TordeniaDictionary<string, TordeniaDictionary<string, SerialNumberDetails>> collectedSerialNumbers = new TordeniaDictionary<string, TordeniaDictionary<string, SerialNumberDetails>>();


                // The result is read twice: once to collect item codes, then again to build the
                // lines.
                using (TordeniaGetAddSalesDeliveryNoteView table = SboRecordsetHelperCommon.RunQuery<TordeniaGetAddSalesDeliveryNoteView>(s_log,SboCommands.GetQueryGetItemsToAddOnStockTransferForShipping(pickListEntries, Connection.DbTool), Connection))
                {
                    DocumentRef currentBaseDocumentRef = null;
                    var itemCodes = new Collection<string>();

                    // The first pass collects distinct item codes so that item info is loaded in a
                    // single call. MoveFirst then rewinds for the build pass.
                    while (!table.EoF)
                    {
                        if (!itemCodes.Contains(table.ItemCode))
                            itemCodes.Add(table.ItemCode);

                        table.MoveNext();
                    }
                    table.MoveFirst();

                    // Every item code read in the second pass was collected in the first, so the
                    // itemInfo lookups below find their key.
                    var itemInfo = itemAllConnectionsProvider.GetCachedItemInfoInDictionary(itemCodes);

                    // Link records for the lines of the open transfer. They wait until the
                    // transfer's DocEntry is known.
                    var linksTemp = new List<LinkStockTransferPickList>();

                    DocumentRef seDocRef = null;
                    string selectedCardCode = null; // SPECIAL CASE: New S.Transfer will be created for each different CardCode
                    while (!table.EoF)
                    {
                        TordeniaGetAddSalesDeliveryNoteView row = table;

                        // True on the first row, because selectedCardCode is null, and whenever
                        // the row's CardCode differs from the open transfer's.
                        if (currentBaseDocumentRef == null &&
                            boStContainer == null ||
                            selectedCardCode == null ||
                            selectedCardCode != row.CardCode)
                        {
                            // The open transfer is saved only when it has lines and the CardCode
                            // really changed. Example: rows C1, C1, C2. Rows 1 and 2 fill a
                            // transfer for C1; at row 3 it is saved and a new one is started for
                            // C2. The C2 transfer is saved after the loop.
                            if (boStContainer != null
                                && boStContainer.StockTransfer_Lines.Count > 0
                                && selectedCardCode != null
                                && selectedCardCode != row.CardCode)
                            {
                                // Each non-null delivery value is written as a header field under
                                // its key; null values are skipped, so they never overwrite a
                                // header default.
                                if (deliveryHeaderData != null)
                                {
                                    foreach (string curDeliveryHeaderDataKey in deliveryHeaderData.Keys)
                                    {
                                        if (deliveryHeaderData[curDeliveryHeaderDataKey] != null)
                                        {
                                            boStContainer.Head[curDeliveryHeaderDataKey] = deliveryHeaderData[curDeliveryHeaderDataKey];
                                        }
                                    }
                                }

                                // AddBOXml runs the checks, the series choice and the move-order
                                // consumption. It returns the new key as a string, which is
                                // converted to the transfer's DocEntry.
                                var tordeniaStockTransferKey = Convert.ToInt32(AddBOXml(boStContainer.Head, boStContainer.StockTransfer_Lines, (67).ToString(), xmlWrapper.Serialize));
                                seDocRef = new DocumentRef((67).ToString(), tordeniaStockTransferKey);
                                stockTransferDocRefs.Add(seDocRef);

                                // Serial links need the transfer's DocEntry, so they are written
                                // only after the save. Each link records the transfer line and the
                                // serial's internal key.
                                if (serialToAdd != null && serialToAdd.Count > 0)
                                {
                                    Collection<string> uniqueSerialNumbers = new Collection<string>();
                                    foreach (int docLineKey in serialToAdd.Keys)
                                    {
                                        foreach (string serialNum in serialToAdd[docLineKey].Keys)
                                        {
                                            using (var newSerialNumberToprint = serialProv.GetNewBO())
                                            {
                                                newSerialNumberToprint.BaseEntry = tordeniaStockTransferKey;
                                                newSerialNumberToprint.BaseLine = docLineKey;
                                                newSerialNumberToprint.BaseType = SboObjectTypes.StockTransfer;
                                                newSerialNumberToprint.SerialKey = serialToAdd[docLineKey][serialNum].TordeniaInternalKey;
                                                
                                                serialProv.AddBO(newSerialNumberToprint);

                                                if (!uniqueSerialNumbers.Contains(serialNum))
                                                    uniqueSerialNumbers.Add(serialNum);
                                            }
                                        }

                                    }
                                    // A serial appearing on more than one line is reported once,
                                    // through the de-duplicated list.
                                    serialNumberProvider.SerialNumbersAdded(uniqueSerialNumbers, seDocRef);
                                }

                                #region - Link PickList with S.Transfer -

                                // Every link record gets the new transfer's DocEntry. InternalKey
                                // carries the DLPL key, which picks the existing link row to
                                // update.
                                TordeniaLinkSalesDeliveryNoteLinePickListLine[] lines = new TordeniaLinkSalesDeliveryNoteLinePickListLine[linksTemp.Count];
                                for (int i = 0; i < linksTemp.Count; i++)
                                {
                                    lines[i] = new TordeniaLinkSalesDeliveryNoteLinePickListLine();
                                    lines[i].MoveLineDocEntry = linksTemp[i].MoveDocEntry;
                                    lines[i].MoveLineLineNum = linksTemp[i].MoveLineNum;
                                    lines[i].PickListLineDocEntry = linksTemp[i].PickListDocEntry;
                                    lines[i].PickListLineLineNum = linksTemp[i].PickListLineNum;
                                    lines[i].StockTransferDocEntry = tordeniaStockTransferKey;
                                    lines[i].StockTransferLineNum = linksTemp[i].StockTransferLineNum;
                                    lines[i].InternalKey = linksTemp[i].DLPLKey;
                                }
                                plallp.UpdatestockTransferLinkUsingDLPLKey(lines);

                                // Each saved transfer gets its own notification call before the
                                // next CardCode group starts.
                                CallTransactionNotificationForProcessing(tordeniaStockTransferKey);
                                #endregion

                                // Reset for the next group. From here on, delivery data comes only
                                // from pick lists not yet counted, because countedPickListsEntries
                                // is not cleared.
                                deliveryHeaderData = new TordeniaDictionary<string, object>();
                                linksTemp = new List<LinkStockTransferPickList>();
                                seDocRef = null;
                                currentBaseDocumentRef = null;
                            }

                            // Each transfer gets a fresh serial map and wrapper, so serial links
                            // are never carried over between transfers.
                            serialToAdd = new TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>>();
                            xmlWrapper = new TordeniaXmlStockTransfer();
                            boStContainer = xmlWrapper.BO;


                            // The header takes CardCode and both warehouses from the first row of
                            // the group. Later rows set their warehouses only on their own lines.
                            boStContainer.Head.CardCode = row.CardCode;
                            selectedCardCode = row.CardCode;
                            boStContainer.Head.FromWarehouse = row.SboWhsCode;
                            boStContainer.Head.ToWarehouse = row.MoveToSboWarehouse;
                        }

                        // Runs once per pick list, on its first row.
                        if (!countedPickListsEntries.Contains(row.PickListLineDocEntry))
                        {

                            TordeniaPickListProvider pp = new TordeniaPickListProvider(SboConnection);
                            using (TordeniaPickList pickList = pp.GetBO(row.PickListLineDocEntry))
                            {
                                #region - Update Pick List -

                                // The same non-empty rule as the route update applies here. Here
                                // the pick list is the object saved.
                                if (reasonInfo != null)
                                {
                                    bool reasonUpdated = false;
                                    if (!string.IsNullOrEmpty(reasonInfo.ReasonCode))
                                    {
                                        pickList.ReasonCodeNotFullShipping = reasonInfo.ReasonCode;
                                        reasonUpdated = true;
                                    }

                                    if (!string.IsNullOrEmpty(reasonInfo.ReasonFreeText))
                                    {
                                        pickList.ReasonFreeTextNotFullShipping = reasonInfo.ReasonFreeText;
                                        reasonUpdated = true;
                                    }


                                    if (reasonUpdated)
                                    {
                                        pp.UpdateBO(pickList, false);
                                    }

                                }

                                #endregion

                                // Until the first transfer is saved, delivery data is added into
                                // the dictionary the caller passed, if there was one; a null one
                                // is replaced here.
                                if (deliveryHeaderData == null)
                                {
                                    deliveryHeaderData = new TordeniaDictionary<string, object>();
                                }

                                // The first value for a name wins. Example: with the caller's
                                // Comments=X and the pick list's Comments=Y, X is kept.
                                foreach (var deliveryData in pp.GetDeliveryData((int)pickList.DocEntry, true))
                                {
                                    if (!deliveryHeaderData.ContainsKey(deliveryData.Name))
                                    {
                                        deliveryHeaderData.Add(deliveryData.Name, deliveryData.ValueObject);
                                    }
                                }
                            }

                            countedPickListsEntries.Add(row.PickListLineDocEntry);
                        }

                        //document ref without route is used for: RPO,OH + Normal Orders.
                        if (row.SalesDocEntry != null)
                        {
                            // A sales document is preferred. The logistic-carrier document type
                            // and entry are used only when there is no sales entry and both of
                            // those fields are present.
                            currentBaseDocumentRef = new DocumentRef(row.SalesDocType, row.SalesDocEntry.Value);
                        }
                        else if (!string.IsNullOrEmpty(row.SalesDocTypeLogCar))
                        {
                            if (row.SalesDocEntryLogCar.HasValue)
                                currentBaseDocumentRef = new DocumentRef(row.SalesDocTypeLogCar, row.SalesDocEntryLogCar.Value);
                        }

                        if (row.SalesDocEntry != null && seDocRef == null)
                        {
                            seDocRef = new DocumentRef(row.SalesDocType, row.SalesDocEntry.Value);
                        }

                        if (row.SalesDocEntry != null)
                        {
                            seDocRef = new DocumentRef(row.SalesDocType, row.SalesDocEntry.Value);
                        }

                        var dli = new DocumentLineInfo();
                        // The line is only linked to a base document when a sales line number
                        // exists. With no sales doc type it links as an inventory entry, otherwise
                        // to the transfer request.
                        if (row.SalesDocLineNum != null)
                        {
                            // row.SalesDocEntry.Value is read whenever a sales line number exists.
                            dli.BaseTypeForInv = string.IsNullOrEmpty(row.SalesDocType) ? SboInventoryLinkType.InventoryGeneralEntry : SboInventoryLinkType.InventoryTransferRequest;
                            dli.BaseEntry = row.SalesDocEntry.Value;
                            dli.BaseLine = row.SalesDocLineNum.Value;
                        }

                        dli.ItemCode = row.ItemCode;
                        dli.ItemDescription = row.ItemDescription;
                        dli.LogisticUnitIdentKey = row.LogUnitIdentKey;
                        // SSCC is read by column name rather than through a typed view property.
                        dli.SSCC = row.GetTypedValue<string>("SSCC");
                        dli.QualityStatusCode = row.QualityStatusCode;
                        dli.SourceQualityStatus = row.QualityStatusCode;
                        dli.SourceStorageLocationCode = row.StorLocCode;
                        dli.BatchNumber1 = row.BatchNumber1;
                        dli.BatchNumber2 = row.BatchNumber2;
                        dli.BestBeforeDate = row.BestBeforeDate;
                        // The number of decimals depends on the unit: rows with QuantityPerUom
                        // above 1 use the configured quantity decimals, other rows use the item's
                        // UOM decimals. Example: QuantityPerUom 6 with QuantityDecimals 2 passes 2
                        // to RoundSAPDecimal.
                        dli.Quantity = FormattingHelper.RoundSAPDecimal(row.Quantity, row.QuantityPerUom > 1 ? StartUpValues.GetStartUpValues(Connection).QuantityDecimals : itemInfo[dli.ItemCode].UomDecimals);
                        dli.Uom = row.Uom;
                        dli.QuantityPerUom = row.QuantityPerUom;
                        // A non-empty override sends every line to the same location. Otherwise
                        // each row keeps its own move-to location.
                        dli.StorageLocationCode = string.IsNullOrEmpty(overridedestinationLocation) ? row.MoveToLocationCode :overridedestinationLocation ;
                        dli.SourceLogisticUnitIdentificationKey = row.LogUnitIdentKey;
	                    dli.WarehouseCode = row.MoveToSboWarehouse;
                        dli.FromWarehouseCode = row.SboWhsCode;

                        // Catch-weight items also carry a second quantity, and the item's second
                        // UOM.
                        if (itemInfo[dli.ItemCode].IsCatchWeightItem)
                        {
                            dli.QuantityUom2 = row.QuantityUom2;
                            dli.Uom2 = itemInfo[dli.ItemCode].Uom2;
                        }

                        // Items with either kind of serial number take their serials from the
                        // pick-list line they were picked on.
                        if ((itemInfo[dli.ItemCode].HasSerialNumber || itemInfo[dli.ItemCode].HasSAPSerialNumber))
                        {
                            var docRefForAddBOM = string.Format("{0}|{1}|{2}", "TORDENIA_PLHE", row.PickListLineDocEntry, row.PickListLineLineNum);
                            // Linked serials are fetched once per pick-list line and then shared
                            // by all rows of that line.
                            if (!collectedSerialNumbers.ContainsKey(docRefForAddBOM))
                                collectedSerialNumbers.Add(docRefForAddBOM, serialProv.GetSerialNumbersLinkedToDocument("TORDENIA_PLHE", row.PickListLineDocEntry, row.PickListLineLineNum));

                            dli.ListOfSerialNumbers = new TordeniaDictionary<string, SerialNumberDetails>();
                            // One serial is taken per whole unit. Convert.ToInt32 rounds to the
                            // nearest integer, so a quantity of 3 takes three serials. With 5
                            // linked, the other 2 stay for later rows on the same pick-list line.
                            for (int i = 0; i < Convert.ToInt32(dli.Quantity); i++)
                            {
                                string serialKeyString = null;
                                // Takes the first key in the dictionary's enumeration order. The
                                // removal below makes the next pass take a different one.
                                foreach (string key in collectedSerialNumbers[docRefForAddBOM].Keys)
                                {
                                    serialKeyString = key;
                                    break;
                                }

                                dli.ListOfSerialNumbers.Add(serialKeyString, collectedSerialNumbers[docRefForAddBOM][serialKeyString]);
                                collectedSerialNumbers[docRefForAddBOM].Remove(serialKeyString);
                            }


                            #region - Check if manage serials needs to be created or updated -

                            // Only for items with SAP serial numbers that are managed on release
                            // only: serials not yet present in SAP are created here.
                            if (itemInfo[row.ItemCode].HasSAPSerialNumber && itemInfo[row.ItemCode].ManageMethod == SboItemManageMethod.OnReleaseOnly)
                            {
                                List<string> serialsToCreateList = new List<string>(dli.ListOfSerialNumbers.Keys);

                                // Serials already in SAP are removed from the list, so only the
                                // missing ones are left.
                                var query = SboCommands.GetQueryGetExistingSAPSerialNumbers(row.ItemCode, serialsToCreateList, Connection.DbCultureInfo, Connection.DbTool);

                                using (var recs = SboRecordsetHelper.RunQuery(s_log,query, Connection))
                                {
                                    while (!recs.EoF)
                                    {
                                        string distroNumber = recs.GetTypedValue<string>("DistNumber");

                                        if (serialsToCreateList.Contains(distroNumber))
                                            serialsToCreateList.Remove(distroNumber);

                                        recs.MoveNext();
                                    }
                                }

                                var itemAbsEntryList = new List<int>();

                                if (serialsToCreateList.Count > 0)
                                {
                                    // Fetches document references for the item in the source
                                    // warehouse. The number of missing serials is passed with the
                                    // query, and each AbsEntry is kept once.
                                    query = SboCommands.GetQueryGetDocumentReferencesToUpdateSerialNumbers(row.ItemCode, row.SboWhsCode,
                                                                                                      serialsToCreateList.Count,
                                                                                                      Connection.DbCultureInfo,
                                                                                                      Connection.DbTool);

                                    using (var recs = SboRecordsetHelper.RunQuery(s_log,query, Connection))
                                    {
                                        while (!recs.EoF)
                                        {
                                            int absEntry = recs.GetTypedValue<int>("AbsEntry");

                                            if (!itemAbsEntryList.Contains(absEntry))
                                                itemAbsEntryList.Add(absEntry);

                                            recs.MoveNext();
                                        }
                                    }

                                    // The missing serials and the collected references go to the
                                    // serial-number detail provider in one call.
                                    new SboSerialNumberDetailProvider(this.SboConnection).
                                        UpdateSerialNumbers(itemAbsEntryList, serialsToCreateList, true);

                                }

                            }

                            #endregion

                        }

                        // Adds the line to the open transfer and returns it; its LineNum becomes
                        // the link key. The ref maps are filled for serials and cataloguing.
                        var lp = DocumentInfoHelperBase.AddDocumentLineInfoToBOMBO(dli, boStContainer, itemInfo, Connection, ref serialToAdd, ref cataloguingToAdd);

                        // Records which pick-list line, move line and DLPL key this transfer line
                        // came from. The transfer DocEntry is added at save time.
                        linksTemp.Add(new LinkStockTransferPickList((int)lp.LineNum, row.PickListLineDocEntry, row.PickListLineLineNum, row.MoveDocEntry, row.MoveLineNum, row.DLPLKey));

                        table.MoveNext();
                    }

                    //process the last Stock Transfer BO, because it never gets processed in the while loop
                    if (boStContainer != null && boStContainer.StockTransfer_Lines.Count > 0)
                    {
                        // Same save, serial-link, pick-list-link and notification sequence as the
                        // in-loop save, applied to the last CardCode group.
                        if (deliveryHeaderData != null)
                        {
                            foreach (string curDeliveryHeaderDataKey in deliveryHeaderData.Keys)
                            {
                                if (deliveryHeaderData[curDeliveryHeaderDataKey] != null)
                                {
                                    boStContainer.Head[curDeliveryHeaderDataKey] = deliveryHeaderData[curDeliveryHeaderDataKey];
                                }
                            }
                        }

                        // The key returned here is used for every record written below for this
                        // last transfer.
                        var tordeniaStockTransferKey = Convert.ToInt32(AddBOXml(boStContainer.Head, boStContainer.StockTransfer_Lines, (67).ToString(), xmlWrapper.Serialize));
                        var lastDocRef = new DocumentRef((67).ToString(), tordeniaStockTransferKey);
                        stockTransferDocRefs.Add(lastDocRef);

                        if (serialToAdd != null && serialToAdd.Count > 0)
                        {
                            Collection<string> uniqueSerialNumbers = new Collection<string>();
                            foreach (int docLineKey in serialToAdd.Keys)
                            {
                                foreach (string serialNum in serialToAdd[docLineKey].Keys)
                                {
                                    using (var newSerialNumberToprint = serialProv.GetNewBO())
                                    {
                                        newSerialNumberToprint.BaseEntry = tordeniaStockTransferKey;
                                        newSerialNumberToprint.BaseLine = docLineKey;
                                        newSerialNumberToprint.BaseType = SboObjectTypes.StockTransfer;
                                        newSerialNumberToprint.SerialKey = serialToAdd[docLineKey][serialNum].TordeniaInternalKey;

                                        serialProv.AddBO(newSerialNumberToprint);

                                        if (!uniqueSerialNumbers.Contains(serialNum))
                                            uniqueSerialNumbers.Add(serialNum);
                                    }
                                }

                            }

                            // Reported against the last transfer's document reference.
                            serialNumberProvider.SerialNumbersAdded(uniqueSerialNumbers, lastDocRef);
                        }

                        #region - Link PickList with S.Transfer -

                        TordeniaLinkSalesDeliveryNoteLinePickListLine[] lines = new TordeniaLinkSalesDeliveryNoteLinePickListLine[linksTemp.Count];
                        for (int i = 0; i < linksTemp.Count; i++)
                        {
                            lines[i] = new TordeniaLinkSalesDeliveryNoteLinePickListLine();
                            lines[i].MoveLineDocEntry = linksTemp[i].MoveDocEntry;
                            lines[i].MoveLineLineNum = linksTemp[i].MoveLineNum;
                            lines[i].PickListLineDocEntry = linksTemp[i].PickListDocEntry;
                            lines[i].PickListLineLineNum = linksTemp[i].PickListLineNum;
                            lines[i].StockTransferDocEntry = tordeniaStockTransferKey;
                            lines[i].StockTransferLineNum = linksTemp[i].StockTransferLineNum;
                            lines[i].InternalKey = linksTemp[i].DLPLKey;
                        }

                        // Updates the existing link rows found by their DLPL keys.
                        plallp.UpdatestockTransferLinkUsingDLPLKey(lines);

                        CallTransactionNotificationForProcessing(tordeniaStockTransferKey);
                        #endregion
                    }

                }

                // Completed only when every group was saved without an exception.
                tc.Complete();
            }
        }

       
        /// <summary>
        /// Runs the database's transaction-notification procedure for one stock transfer, keyed on
        /// "DocEntry". It tells the procedure whether the connection is direct, and passes the
        /// results to the shared result processor together with the log.
        /// </summary>
        public void CallTransactionNotificationForProcessing(int docEntry)
        {
            SboRecordsetHelperCommon.ProcessTransactionNotificationResults(
                Connection.DbTool.ExecuteTordeniaSP(
                    Connection is TordeniaDbConnectionDirect,
                    SboObjectType.StockTransfer,
                    "P",
                    1,
                    "DocEntry",
                    docEntry.ToString())
                , s_log);
        }

        #endregion


        #region - Methods -

        /// <summary>
        /// Double-checked lock: the property ISBOWT names an extension, and the extension's Type
        /// string is resolved into a type. On a missing extension or an unresolvable type an error
        /// is logged and null is returned. Each successful call returns a new instance.
        /// </summary>
        private static ISboWarehouseTransferInterface GetSboWhsTransferInterface(TordeniaDbConnection conn)
        {
            if (s_sboWhsTransferInterface == null)
            {
                lock (s_log)
                {
                    if (s_sboWhsTransferInterface == null)
                    {
                        TordeniaProperty prop = new TordeniaPropertyProvider(conn).GetBO("ISBOWT");

                        using (TordeniaExtension ext = new TordeniaExtensionProvider(conn).GetBO(prop.ExtensionCode))
                        {
                            if (ext != null)
                            {
                                var typeString = ext.Type;
                                // The false argument makes an unknown type give null here, which
                                // is logged below, instead of an exception.
                                s_sboWhsTransferInterface = TypeResolver.GetType(typeString, false);

                                if (s_sboWhsTransferInterface == null)
                                {
                                    s_log.ErrorFormat("Interfacing extension - The extension of type '{0}' can NOT be found.", typeString);
                                }
                            }
                            else
                            {
                                s_log.ErrorFormat("Interfacing extension - No extension is set");
                            }
                        }
                    }
                }
            }
            // Creates a new interface object on every call from the cached type.
            return s_sboWhsTransferInterface != null ? (ISboWarehouseTransferInterface)Activator.CreateInstance(s_sboWhsTransferInterface) : null;
        }


        /// <summary>
        /// With no interface log entry, a new monitor record is created. With one, the existing
        /// record is loaded and its retry count increased. The file is then written, and the record
        /// is updated, or deleted when nothing was exported.
        /// </summary>
        public void Export(int docEntry, int? intfLogDocEntry, TordeniaDbConnection conn)
        {
            TordeniaInterfaceMonitorProvider intfMonProv = new TordeniaInterfaceMonitorProvider(conn);
            TordeniaInterfaceMonitor intfMon = null;

            // First transaction: intfMon is captured by the later delegates, so they work on the
            // same object.
            conn.InvokeMethodInTransactionWithRetries<bool>(delegate(TordeniaDbConnection c, object[] parameters)
            {
                if (!intfLogDocEntry.HasValue)
                {
                    intfMon = intfMonProv.GetNewBO();
                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.New;
                    intfMon.Direction = TordeniaInterfaceMonitorDirection.Export;
                    intfMon.InterfaceTypeCode = TordeniaInterfaceTypeCodes.WHS_TRANSFER;
                    intfMon.LinkedDocEntry = docEntry;
                    intfMonProv.AddBO(intfMon);
                }
                else
                {
                    intfMon = intfMonProv.GetBO(intfLogDocEntry.Value);
                    intfMon.NumberOfRetries++;
                }
                return true;
            });

            bool doExportDocument = true;
            // Second transaction: exceptions are caught inside the delegate. The retry wrapper
            // therefore sees success, and the error is recorded on the monitor instead.
            conn.InvokeMethodInTransactionWithRetries<bool>(delegate(TordeniaDbConnection connInDelegate, object[] parameters)
            {
                try
                {
                    // The output folder comes from config IM_O_PTH, turned into a string through
                    // that config's convertor.
                    TordeniaConfig configPath = new TordeniaConfigProvider(connInDelegate).GetBO("IM_O_PTH");
                    String path = Convert.ToString(new TordeniaConvertorProvider(connInDelegate).GetConvertor(configPath.ConvertorCode).ConvertStringToObject(configPath.ConfigValue));

                    ISboWarehouseTransferInterface whsTranferInterface = GetSboWhsTransferInterface(connInDelegate);
                    byte[] fileBytes;
                    string fileName;
                    // A missing interface, or an Export that returns false, clears
                    // doExportDocument. The monitor is then deleted instead of saved.
                    if (whsTranferInterface != null && whsTranferInterface.Export(docEntry, out fileBytes, out fileName, connInDelegate))
                    {
                        // fileName of the document has been exported need to be passed
                        if (String.IsNullOrEmpty(intfMon.FileName))
                        {
                            intfMon.FileName = fileName;
                        }
                        else
                        {
                            // On a retry, the stored file name replaces the interface's name, so
                            // the same file is targeted again.
                            fileName = intfMon.FileName;
                        }

                        // write file to desination location
                        Directory.CreateDirectory(path);
                        // A destination that already exists is left as it is. Otherwise the bytes
                        // go to a .tmp file first and are then moved, so the final name only
                        // appears once the file is complete.
                        String destinantion = Path.Combine(path, fileName);
                        if (!File.Exists(destinantion))
                        {
                            File.WriteAllBytes(destinantion + ".tmp", fileBytes);
                            File.Move(destinantion + ".tmp", destinantion);
                        }
                    }
                    else
                    {
                        doExportDocument = false;
                    }

                    // A monitor line with process type New is added after the export attempt. The
                    // whole monitor is later deleted if doExportDocument is false.
                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.New;
                    TordeniaInterfaceMonitorLine intfLine = intfMonProv.GetNewAddedLine(intfMon, true);
                    intfLine.CreateDateTime = DateTime.Now;
                    intfLine.ProcessType = TordeniaInterfaceMonitorProcessType.New;
                }
                catch (Exception e)
                {
                    s_log.Error("", e);

                    // A failure marks the monitor as Error and records the exception message on a
                    // new line. doExportDocument stays true, so the error record is saved.
                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Error;
                    TordeniaInterfaceMonitorLine intfLine = intfMonProv.GetNewAddedLine(intfMon, true);
                    intfLine.CreateDateTime = DateTime.Now;
                    intfLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                    intfLine.Message = e.Message;
                }

                return true;
            });

            // Third transaction: intfMon has been changed in memory by the earlier steps and is
            // written or removed here.
            conn.InvokeMethodInTransactionWithRetries<bool>(delegate(TordeniaDbConnection c, object[] parameters)
            {
                if (doExportDocument)
                {
                    intfMonProv.UpdateBO(intfMon);
                }
                else
                {
                    intfMonProv.DeleteBO(intfMon);
                }
                return true;
            });

        }

        public TordeniaDictionary<string, TordeniaParameterValue> GetParametersReceiveFromWHSController(TordeniaDbConnection dbConn)
        {
            // Returns the parameter values of the "RFWCTRL" group as a dictionary keyed by
            // parameter.
            return new TordeniaParameterValueProvider(dbConn).GetParameterValuesAsDictionary("RFWCTRL", true, true, true,true);
        }

        #endregion

        #region - Sub Classes -

        /// <summary>
        /// Holds one transfer line's origin until the transfer is saved. It is then copied into a
        /// link line together with the transfer's DocEntry.
        /// </summary>
        private class LinkStockTransferPickList
        {
            public int StockTransferLineNum { get; set; }
            public int PickListDocEntry { get; set; }
            public int? PickListLineNum { get; set; }
            public int? MoveDocEntry { get; set; }
            public int? MoveLineNum { get; set; }
            public int DLPLKey { get; set; }

            public LinkStockTransferPickList(int stockTransferLineNum, int pickListDocEntry, int? pickListLineNum, int? moveDocEntry, int? moveLineNum, int dlplKey)
            {
                this.StockTransferLineNum = stockTransferLineNum;
                this.PickListDocEntry = pickListDocEntry;
                this.PickListLineNum = pickListLineNum;
                this.MoveDocEntry = moveDocEntry;
                this.MoveLineNum = moveLineNum;
                this.DLPLKey = dlplKey;
            }
        }
        #endregion
    }
}
