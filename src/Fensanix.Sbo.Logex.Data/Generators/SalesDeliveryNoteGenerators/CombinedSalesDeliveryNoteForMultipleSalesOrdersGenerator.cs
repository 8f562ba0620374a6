/*
 * Builds sales deliveries from three inputs: bulk-ship items drawn from storage locations, the
 * rows of a pick-list query, and all pick lists of a route. Rows are grouped into one delivery per
 * source document or per customer. The choice comes from the SDG-G1D parameter, the business
 * partners' Y/N grouping value and, for pick lists, the shipping types of packed logistic units.
 * Pick-list rows are collected into DocumentInfo objects and flushed through
 * FillAndAddDeliveryNote. That method adds unpicked kit components, corrects kit quantities, lets
 * an optional creation controller change the document, and then writes either a shipping document
 * or an XML delivery. After each write, pick-list links and serial-number links point at the new
 * lines, and the sales orders and invoices that served as sources get the optional return date.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Transactions;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.BusinessObjects.XmlSerializing;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Generators;
using Fensanix.Sbo.Logex.Data.Generators.AdditionalExpensesGenerators;
using Fensanix.Sbo.Logex.Data.Generators.OnSalesDeliveryCreationController;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.Utilities;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using Fensanix.Foundation;
using Fensanix.Foundation.Common;
using Fensanix.Foundation.Data.DbClient;

#endregion

namespace Fensanix.Sbo.Logex.Data.Generators.SalesDeliveryNoteGenerators
{
    /// <summary>
    /// Declares no instance fields. The entry points pass their collections and flags from method
    /// to method as parameters, and the only field is the static controller type below, which all
    /// instances share.
    /// </summary>
    public class CombinedSalesDeliveryNoteForMultipleSalesOrdersGenerator : OneSalesDocumentForMultipleSalesOrderGeneratorBase
    {
        /// <summary>
        /// Cached type of the on-delivery-creation controller, shared by every instance and every
        /// connection. It stays null until GetOnSalesDeliveryCreationController resolves a type.
        /// Once set it is never cleared, so a running process keeps the first type it found even if
        /// the configuration changes.
        /// </summary>
        private static Type s_onSalesDeliveryCreationControllerType;

        #region Constructors

        public CombinedSalesDeliveryNoteForMultipleSalesOrdersGenerator()
        {
        }

        public CombinedSalesDeliveryNoteForMultipleSalesOrdersGenerator(SboConnection conn)
            : base(conn)
        {
        }

        #endregion

        protected override bool AddSalesDeliveryNoteFromWave_OneByOneWithErrorLog
        {
            get { return false; }
        }

        #region Public Methods

        /// <summary>
        /// Bulk-ship entry point. Everything runs in one transaction scope, and deliveries are
        /// added only after all items have been expanded and placed. bulkShipItemInfos is changed
        /// in place: items are rewritten from inventory rows and copies are inserted, so the caller
        /// sees the expanded list afterwards. Every item needs a DocEntry, a BatchInfo and an
        /// ItemInfo. An exception skips the scope's Complete and propagates, so the returned array
        /// only ever comes from a run that reached the end.
        /// </summary>
        public override DocumentRef[] AddSalesDeliveryNoteForBulkShipping(TordeniaDictionary<string, TordeniaParameterValue> parameters, int? docEntry, List<BulkShipItemInfo> bulkShipItemInfos, ReasonInfo reasonInfo, TordeniaDictionary<string, object> deliveryHeaderData, DateTime? returnDate)
        {
            var listOfSalesDeliveryNotes = new List<DocumentRef>();
            // Grouping switch. True keys deliveries by card code and false keys them by sales
            // document entry (see GetDictionaryKey). It defaults to true and may be overridden by
            // the partners' GroupSalesDeliveries values below.
            bool groupOnNewSalesOrders = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "SDG-G1D", true);
            // SDG-CTL copies the source header text lines and SDG-FPI fills packing information.
            // Both default to off and are only handed on to
            // FillHeadAndTextLinesAndPackagesAndAddDeliveryNote for each delivery.
            bool copyHeaderTexts = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "SDG-CTL", false);
            bool fillPackingInfo = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "SDG-FPI", false);

            // Declared outside the try so the finally block can reach it. Inside the placement
            // loop it always points at the delivery of the item being placed.
            TordeniaSalesDeliveryNote delNote = null;

            try
            {
                // Maps each base line reference to the QuantityPerUom of the first bulk item seen
                // for it. It is shared by all deliveries of this run and passed whole to
                // FillSBOPackingInfo for each one.
                var itemLineSalesItemQuantities = new TordeniaDictionary<DocumentLineRef, double>();

                // One scope covers the partner reads, the inventory lookups, every delivery add
                // and the return-date updates. If any step throws, ts.Complete is never reached
                // and the scope is disposed without voting to commit.
                using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
                {
                    // Enlists the connection in the ambient transaction the scope has just
                    // created, so the providers built on Connection below take part in it.
                    Connection.EnlistTransaction(Transaction.Current);

                    TordeniaSalesDeliveryNoteProvider delNoteProv = new TordeniaSalesDeliveryNoteProvider(Connection);
                    TordeniaExtensionProvider genCodeProvider = new TordeniaExtensionProvider(Connection);
                    TordeniaOseCompanyProvider companyProvider = new TordeniaOseCompanyProvider(SboConnection);
                    TordeniaBusinessPartnerProvider busPartnerProvider = new TordeniaBusinessPartnerProvider(SboConnection);
                    TordeniaOseStorageLocationProvider storageLocationProvider = new TordeniaOseStorageLocationProvider(Connection);

                    // Entries of the sales orders and sales invoices that lines are based on, each
                    // stored once. They are used by AddReturnDateToSourceDocuments at the end of
                    // the run.
                    Collection<int> listOfSourceSalesOrders = new Collection<int>();
                    Collection<int> listOfSourceSalesInvoices = new Collection<int>();

                    TordeniaOseCompanyInfo companyInfo = companyProvider.GetCompanyInfo();
                    // Resolves the additional-expenses generator type from the company's
                    // AdditionalExpensesGeneratorCode. When it is null no expenses are generated.
                    // When it is set, a new generator instance is created for every delivery that
                    // has lines.
                    Type expenseType = genCodeProvider.GetTypeForExpense(companyInfo.AdditionalExpensesGeneratorCode);

                    // isPurchaseGroup is set by a partner value "Y" and isSalesGroup by "N". A "Y"
                    // turns grouping on card code on only when no partner has "N".
                    bool isPurchaseGroup = false;
                    bool isSalesGroup = false;

                    // Item info per item code, taken from the bulk items themselves; for a
                    // repeated code, the first item's ItemInfo wins. The cache is passed to line
                    // creation and to the kit quantity correction.
                    TordeniaDictionary<string, TordeniaItemInfo> itemInfosCache = new TordeniaDictionary<string, TordeniaItemInfo>();
                    foreach (BulkShipItemInfo shipItem in bulkShipItemInfos)
                    {
                        if (!itemInfosCache.ContainsKey(shipItem.ItemInfo.ItemCode))
                        {
                            itemInfosCache.Add(shipItem.ItemInfo.ItemCode, shipItem.ItemInfo);
                        }
                    }

                    foreach (var shipItem in bulkShipItemInfos)
                    {
                        // The partner is read once per bulk item, also for repeated card codes,
                        // until both flags are set or the list ends.
                        TordeniaBusinessPartner businessPartner = busPartnerProvider.GetBO(shipItem.CardCode);
                        // Null or empty settings are skipped by the check below, and values other
                        // than "Y" and "N" set neither flag.
                        string str = Convert.ToString(businessPartner.GroupSalesDeliveries);
                            
                        if(!string.IsNullOrEmpty(str))
                        {
                            switch (str)
                            {
                                case "Y":
                                    isPurchaseGroup = true;
                                    break;
                                case "N":
                                    isSalesGroup = true;
                                    break;
                            }

                            // Once both flags are set, the outcome is fixed, so the remaining
                            // partners are not read.
                            if(isPurchaseGroup && isSalesGroup)
                            {
                                break;
                            }
                        }
                    }

                    // Partner grouping settings override the SDG-G1D parameter only when every
                    // partner that has a value agrees. If both "Y" and "N" occur, or no partner
                    // has a value, the parameter value stays.
                    if (isPurchaseGroup != isSalesGroup)
                    {
                        groupOnNewSalesOrders = isPurchaseGroup;
                    }

                    // Holds the new delivery business objects, keyed by GetDictionaryKey: the
                    // sales document entry as text, or the card code when grouping. A delivery is
                    // created the first time its key is met.
                    TordeniaDictionary<string, TordeniaSalesDeliveryNote> allExistingSalesOrders = new TordeniaDictionary<string, TordeniaSalesDeliveryNote>();

                    // An index loop is used because copies are inserted while the list is walked;
                    // a foreach over a List that changes during enumeration would throw.
                    for (int i = 0; i < bulkShipItemInfos.Count; i++)
                    {
                        BulkShipItemInfo shipItem = bulkShipItemInfos[i];

                        // Asks the storage location which logistic units to draw the item from,
                        // for the quantity in inventory units. For example, 4 sales units with
                        // QuantityPerUom 6 requests 24. When no rows come back, the item keeps its
                        // own batch, LUID and quantity.
                        Collection<InventoryItemInfo> itemInfos = storageLocationProvider.GetItemsToConsume(shipItem.SiloTankCode, null, shipItem.ItemInfo.ItemCode, null, null, null, null, (shipItem.Quantity * shipItem.QuantityPerUom), false, out _);
                        if (itemInfos.Count > 0)
                        {
                            // The first inventory row rewrites the original item in place,
                            // including Quantity, which becomes that row's share in sales units
                            // instead of the requested amount.
                            SetShipItemInfoFromInventoryItemInfo(shipItem, itemInfos[0]);
                        }

                        //if the quantity is split on multiple luids, then we need to add a new line into the shipItems list for each extra luid
                        for (int j = 1; j < itemInfos.Count; j++)
                        {
                            // A deep copy is needed so that each extra logistic unit gets its own
                            // BatchInfo. With a shared reference, setting the batch of one line
                            // would change the others.
                            BulkShipItemInfo newShipItem = RuntimeHelper.DeepCopy(shipItem);

                            SetShipItemInfoFromInventoryItemInfo(newShipItem, itemInfos[j]);

                            // The copy is inserted before the current item and i is advanced with
                            // it, so i still points at the original item. The copies are never
                            // passed back through GetItemsToConsume. For example, with 3
                            // consumable rows for item A the list becomes [copy1, copy2, A], and
                            // the outer loop continues after A.
                            bulkShipItemInfos.Insert(i, newShipItem);
                            i++;
                        }
                    }
                    
                    // Second pass over the expanded list. Each item becomes exactly one line on
                    // the delivery for its key.
                    foreach (BulkShipItemInfo addItem in bulkShipItemInfos)
                    {
                        // The key is the sales document entry when not grouping and the card code
                        // when grouping. So one delivery is built per source document or per
                        // customer.
                        if (!allExistingSalesOrders.TryGetValue(GetDictionaryKey(addItem, groupOnNewSalesOrders), out delNote))
                        {
                            // New deliveries are only held in memory here. They are added to the
                            // database in the loop after all lines are placed, and only if they
                            // received lines.
                            delNote = delNoteProv.GetNewBO();
                            allExistingSalesOrders.Add(GetDictionaryKey(addItem, groupOnNewSalesOrders), delNote);
                        }

                        // The line description is built from the bulk item. BatchInfo must not be
                        // null, and BestBeforeDate is passed only when the batch has one.
                        DocumentLineInfo docLineInfo = new DocumentLineInfo()
                        {
                            BaseType = addItem.BaseType,
                            BaseEntry = addItem.DocEntry,
                            BaseLine = addItem.LineNr,
                            ItemCode = addItem.ItemInfo.ItemCode,
                            ItemDescription = addItem.ItemInfo.Description,
                            WarehouseCode = addItem.SboWarehouseCode,
                            StorageLocationCode = addItem.SiloTankCode,
                            Quantity = addItem.Quantity,
                            QualityStatusCode = addItem.QualityStatusCode,
                            ItemTransactionalInfoKey = addItem.BatchInfo.ItriKey,
                            BatchNumber1 = addItem.BatchInfo.BatchNumber,
                            BatchNumber2 = addItem.BatchInfo.BatchNumber2,
                            BestBeforeDate = addItem.BatchInfo.HasBestBeforeDate ? (DateTime?)addItem.BatchInfo.BestBeforeDate : null,
                            QuantityPerUom = addItem.QuantityPerUom,
                            LogisticUnitIdentKey = addItem.LUID,
                            QuantityUom2 = addItem.QuantityUom2
                        };

                        // Header data is reapplied to the shared delivery for every added line.
                        // Later values for the same key overwrite earlier ones.
                        AddDeliveryHeadInfo(deliveryHeaderData, delNote);

                        // After the first line, the local variable is never null, so the header
                        // step before each add always gets a dictionary. The caller's own
                        // reference is not changed.
                        if (deliveryHeaderData == null)
                        {
                            deliveryHeaderData = new TordeniaDictionary<string, object>();
                        }

                        // Created fresh for each item, so it holds only the line just added and
                        // its component quantity.
                        TordeniaDictionary<string, KeyValuePair<TordeniaSalesDeliveryNoteLine, double>> currentSalesItemComponentToAdd = new TordeniaDictionary<string, KeyValuePair<TordeniaSalesDeliveryNoteLine, double>>();
                        // Set on every added line. In a delivery keyed by document entry, the card
                        // code of the last item placed on it remains.
                        delNote.CardCode = addItem.CardCode;

                        // Creates the line on delNote through the provider, filled from
                        // docLineInfo and the cached item info. Its base type and entry are
                        // overwritten just below.
                        TordeniaSalesDeliveryNoteLine newLine = DocumentInfoHelper.AddDocumentLineInfoToBO<TordeniaSalesDeliveryNote, TordeniaSalesDeliveryNoteLine>(docLineInfo, delNote, delNoteProv, itemInfosCache);

                        // A base type of -1 means no source type was given, and the line is then
                        // linked as a sales order. Line 209 uses "17" for the same case so the key
                        // matches.
                        newLine.BaseType = ((int)addItem.BaseType) == (int)SboLinkDocumentType.NoLink ? SboLinkDocumentType.SalesOrder : addItem.BaseType;
                        // DocEntry.Value throws for an item without an entry. When grouping is on,
                        // this is the first place that reads it, so such an item ends the whole
                        // run here.
                        newLine.BaseEntry = addItem.DocEntry.Value;

                        // Only sales-order and sales-invoice bases are collected for the
                        // return-date update, and each entry appears once however many lines use
                        // it.
                        if (newLine.BaseType == SboLinkDocumentType.SalesOrder && !listOfSourceSalesOrders.Contains(addItem.DocEntry.Value))
                        {
                            listOfSourceSalesOrders.Add(addItem.DocEntry.Value);
                        }

                        if (newLine.BaseType == SboLinkDocumentType.SalesInvoice && !listOfSourceSalesInvoices.Contains(addItem.DocEntry.Value))
                        {
                            listOfSourceSalesInvoices.Add(addItem.DocEntry.Value);
                        }

                        // The reference uses the sales order object type string when no base type
                        // was given, and the numeric base type as text otherwise. It uses -1 when
                        // the item has no line number.
                        DocumentLineRef currentLineRef = new DocumentLineRef(((int)addItem.BaseType == (int)SboLinkDocumentType.NoLink ? SboObjectTypes.SalesOrder : ((int)addItem.BaseType).ToString()), addItem.DocEntry.Value, addItem.LineNr.HasValue ? addItem.LineNr.Value : -1);
                        
                        // Only the first QuantityPerUom seen for a base line is kept; later lines
                        // with the same reference do not change it.
                        if (!itemLineSalesItemQuantities.ContainsKey(currentLineRef))
                        {
                            itemLineSalesItemQuantities.Add(currentLineRef, addItem.QuantityPerUom);
                        }

                        string salesDocInfoForKey = string.Format("{0}/{1}/{2}", newLine.BaseEntry, newLine.BaseLine, ((int)newLine.BaseType).ToString());
                        // Starts as the bulk item's quantity and is replaced by the converted
                        // quantity of the created line just below.
                        double itemComponentQuantity = addItem.Quantity;

                        if (newLine != null)
                        {
                            // This converts the line quantity to a component quantity. For
                            // example, quantity 10 with 2 items per sales unit and a default
                            // production quantity of 4 gives 5.
                            itemComponentQuantity = newLine.Quantity * addItem.ItemInfo.NumberOfItemsPerSalesUnit / addItem.ItemInfo.DefaultProductionQuantity;
                        }

                        currentSalesItemComponentToAdd.Add(salesDocInfoForKey, new KeyValuePair<TordeniaSalesDeliveryNoteLine, double>(newLine, itemComponentQuantity));

                        // The dictionary is created per item, so the correction applies only to
                        // the line just added.
                        SetCorrectSalesItemQuantity(currentSalesItemComponentToAdd, itemInfosCache);
                    }

                    // Lines have been added, filling other fields & add deliveries...
                    foreach (TordeniaSalesDeliveryNote delNoteBO in allExistingSalesOrders.Values)
                    {
                        // Deliveries without lines are skipped and never added.
                        if (delNoteBO.Lines.Count > 0)
                        {
                            int newDocEntry;
                            DocumentRef docRef;

                            // A fresh additional-expenses generator is created for each delivery
                            // and given the base connection. It runs before the delivery's header,
                            // text lines and packing are finished.
                            if(expenseType != null)
                            {
                                IAdditionalExpensesGenerator additionalExpensesGenerator = (IAdditionalExpensesGenerator)Activator.CreateInstance(expenseType);
                                additionalExpensesGenerator.Connection = base.Connection;
                                additionalExpensesGenerator.GenerateAdditionalExpenses(delNoteBO);
                            }

                            // Applies header data, optional text lines and packing info, then adds
                            // the delivery and appends its reference to listOfSalesDeliveryNotes.
                            FillHeadAndTextLinesAndPackagesAndAddDeliveryNote(listOfSalesDeliveryNotes, deliveryHeaderData, copyHeaderTexts, delNoteBO, delNoteProv, itemInfosCache, fillPackingInfo, itemLineSalesItemQuantities, out newDocEntry, out docRef);
                        }
                    }

                    // Runs once, after every delivery is added and inside the same scope, for all
                    // source orders and invoices collected from all deliveries.
                    AddReturnDateToSourceDocuments(returnDate, listOfSourceSalesOrders, listOfSourceSalesInvoices);
                    
                    ts.Complete();
                }
            }
            finally
            {
                // Only the delivery business object last assigned is disposed here. Earlier ones
                // in allExistingSalesOrders are not disposed here.
                delNote?.Dispose();
            }

            // The references are in the order the deliveries were added, which follows the
            // enumeration of allExistingSalesOrders.
            return listOfSalesDeliveryNotes.ToArray();
        }

        /// <summary>
        /// Copies logistic unit, batch data, quality status and quantity from one inventory row
        /// onto a bulk item. BatchInfo is changed in place, not replaced, so each item must own its
        /// BatchInfo; that is why extra rows are applied to deep copies.
        /// </summary>
        private static void SetShipItemInfoFromInventoryItemInfo(BulkShipItemInfo item, InventoryItemInfo itemInfo)
        {
            item.LUID = itemInfo.LogisticUnitIdentKey;
            item.BatchInfo.BatchNumber = itemInfo.BatchNumber;
            item.BatchInfo.BatchNumber2 = itemInfo.SecondBatchNumber;
            item.BatchInfo.BestBeforeDate = itemInfo.BestBeforeDate;
            item.BatchInfo.ItriKey = itemInfo.ItemTransactionalInfoKey;
            item.QualityStatusCode = itemInfo.QualityStatusCode;
            // Quantity is stored in sales units. For example, 24 in inventory units with
            // QuantityPerUom 6 gives 4.
            item.Quantity = itemInfo.Quantity / item.QuantityPerUom;
            item.QuantityUom2 = itemInfo.QuantityUom2;
        }

        /// <summary>
        /// This delivery generator is for the "Combine on 1 Delivery" variant.
        /// </summary>
        /// <param name="parameters"></param>
        /// <param name="pickListEntries"></param>
        /// <param name="reasonInfo"></param>
        /// <param name="salesDeliveryDocRefs"></param>
        /// <param name="listOfErrors"></param>
        protected override void AddSalesDeliveryNoteFromPickList(TordeniaDictionary<string, TordeniaParameterValue> parameters,
                                                                 Collection<int> pickListEntries, ReasonInfo reasonInfo,
                                                                 List<DocumentRef> salesDeliveryDocRefs,
                                                                 TordeniaDictionary<string, object> deliveryHeaderData,
                                                                 DateTime? returnDate,
                                                                 bool throwException, ref List<Exception> listOfErrors)
        {
            // Pick-list entry point; parameters come first. SDG-G1D (group per customer, default
            // true) may later be overridden by partner values or by several shipping types under
            // packing control.
            bool groupOnNewSalesOrders = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "SDG-G1D", true);
            bool copyHeaderTexts = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "SDG-CTL", false);
            // SDG-GFC is a comma-separated list of grouping columns with an optional "$" prefix.
            // SDG-JC is a join condition added to the grouping query.
            string filter = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "SDG-GFC", string.Empty);
            string joinCondition = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "SDG-JC", string.Empty);
            bool fillPackingInfo = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "SDG-FPI", false);
            // SDG-UPSH chooses the shipping-document path instead of the XML delivery path in
            // FillAndAddDeliveryNote.
            bool useTordeniaSalesShipping = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "SDG-UPSH", false);
            // SDG-AQNI lets non-inventory items count. A non-inventory kit line takes the picked
            // row's quantity, and non-inventory components not on the pick list contribute their
            // ordered quantity.
            bool addNonInventoryItemsOnPickList = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "SDG-AQNI", false);
            // SDG-GFOB and SDG-GFHL are only handed to the grouping query. Packing control, when
            // it applies, replaces both.
            string filterForceOnGrouping = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "SDG-GFOB", string.Empty);
            bool groupingFromHeader = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "SDG-GFHL", true);

            TordeniaPackingProvider packingProv = new TordeniaPackingProvider(Connection);
            // PAC-CSTL is read from the packing controller's parameters, not from this
            // generator's. It can switch grouping to the logistic unit shipping type.
            bool isPackingCtrlEnabled = TordeniaParameterValueProvider.GetParameterValue<bool>(packingProv.GetParametersPackingController(), "PAC-CSTL", false);

            // A filter starting with "$" marks the grouping columns as an additional filter, and
            // the marker is stripped before splitting. An empty filter gives a single empty column
            // name.
            bool additionalFilter = !string.IsNullOrEmpty(filter) && filter.StartsWith("$");
            if (additionalFilter)
            {
                filter = filter.Substring(1);
            }
            
            // For example, "$A,B" gives additionalFilter true and the columns A and B, while "A,B"
            // gives the same columns with additionalFilter false.
            List<string> groupingColNames = new List<string>(filter.Split(','));
            bool hasCatchWeightItemWithNetPriceCalcMethod = false;
            // The delivery being built from consecutive rows. It lives outside the loop because
            // rows are added across passes and flushed only when a group changes.
            DocumentInfo delNote = null;

            // Load missing items quickly for the whole range at the beginning...
            using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                Connection.EnlistTransaction(Transaction.Current);

                // Loads the non-inventory items for all pick lists in a scope of its own, which
                // completes before the delivery scope is opened.
                TordeniaLinkSalesDeliveryNoteLinePickListLineProvider lineLinkProv = new TordeniaLinkSalesDeliveryNoteLinePickListLineProvider(SboConnection);
                lineLinkProv.LoadAllNonInventoryItems(pickListEntries);

                ts.Complete();
            }

            // Company info and the expenses generator type are read once, between the two scopes,
            // and reused for every delivery of this call.
            TordeniaOseCompanyProvider companyProvider = new TordeniaOseCompanyProvider(SboConnection);
            TordeniaOseCompanyInfo companyInfo = companyProvider.GetCompanyInfo();
            TordeniaExtensionProvider genCodeProvider = new TordeniaExtensionProvider(Connection);
            Type expenseType = genCodeProvider.GetTypeForExpense(companyInfo.AdditionalExpensesGeneratorCode);

            List<DocumentRef> listOfSalesDeliveryNotes = new List<DocumentRef>();

            // Main scope for this call. Pick list updates, serial-number updates and every
            // delivery flushed through FillAndAddDeliveryNote happen before its Complete, and an
            // exception anywhere skips it.
            using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                Connection.EnlistTransaction(Transaction.Current);

                TordeniaItemAllConnectionsProvider itemInfoProv = new TordeniaItemAllConnectionsProvider(Connection);

                TordeniaSerialNumberLinkToDocumentProvider seldProv = new TordeniaSerialNumberLinkToDocumentProvider(Connection);

                Collection<int> listOfSourceSalesOrders = new Collection<int>();
                Collection<int> listOfSourceSalesInvoices = new Collection<int>();

                TordeniaDictionary<string, double> usedUIDs = new TordeniaDictionary<string, double>();
                // Components of the current kit still waiting for a delivery line, keyed
                // "ItemCode|LineNum" from the sales component query. An entry leaves when its
                // picked row arrives or when it is added as an unpicked line.
                TordeniaDictionary<string, DocumentLineRef> currentSalesItemComponentToAdd = new TordeniaDictionary<string, DocumentLineRef>();

                // Component the current rows belong to. While consecutive rows carry the same
                // ItemCode|SalesDocLineNum, the pending scan is skipped. A default pair with a
                // null key means none.
                KeyValuePair<string, DocumentLineRef> currentSalesItemLastComponent = new KeyValuePair<string, DocumentLineRef>();

                // Pick lists whose reason codes and delivery data have already been applied in
                // this call.
                Collection<int> listOfPickListEntriesDoneExtraStuff = new Collection<int>();

                // Serial numbers per pick list line, loaded once and then consumed across all
                // deliveries of this call, so one number is handed out only once.
                TordeniaDictionary<string, TordeniaDictionary<string, SerialNumberDetails>> listOfSerialNumbersMappedByPickListAndSalesOrder = new TordeniaDictionary<string, TordeniaDictionary<string, SerialNumberDetails>>();

                TordeniaDictionary<DocumentLineRef, double> listOfQuantityPerUomByBaseRef = new TordeniaDictionary<DocumentLineRef, double>();

                // Despite its name, this tracks packing control with more than one shipping type.
                // It is weighed together with the partner values after the first pass.
                bool specialItemsWithBatchManageMethodIsSet = false;

                if (isPackingCtrlEnabled)
                {
                    // Reads the shipping types of the packed logistic units on these pick lists.
                    // The result decides whether packing control really applies to this run.
                    using (var tt = SboRecordsetHelper.RunQuery(s_log, SboCommands.GetQueryGetShippingTypesOfPackedLuids(pickListEntries, Connection.DbTool), Connection))
                    {
                        // Packing control is switched off when no packed logistic units exist, or
                        // when the only shipping type is empty or "0". In that case the
                        // parameter-based grouping is used.
                        if (tt.EoF || tt.RecordCount == 0 || ((tt.RecordCount == 1) && (string.IsNullOrEmpty(tt[0].ToString()) || tt[0].ToString() == "0")))
                        {
                            isPackingCtrlEnabled = false;
                        }
                        else
                        {
                            // With packing control on, grouping is forced onto the logistic unit
                            // shipping type, which replaces the configured columns, join, forced
                            // filter and header setting.
                            groupingColNames.Clear();

                            // The shipping type column of the logistic unit table becomes the only
                            // grouping column, so each delivery holds a single shipping type.
                            groupingColNames.Add(Connection.DbTool.GetQueryBuilder().EscTableColumnName("TORDENIA_LUID", "ShippingType").ToString());
                            // The join ties each grouped row to its logistic unit through
                            // LogUnitIdentKey = InternalKey, so the shipping type can be read per
                            // row.
                            joinCondition = Connection.DbTool.GetQueryBuilder().LeftJoin.EscTableName("TORDENIA_LUID").On.EscTableColumnName("TORDENIA_LUID", "InternalKey").Eq.EscTableColumnName("GROUPED_TABLE", "LogUnitIdentKey").ToString();
                            filterForceOnGrouping = string.Empty;
                            additionalFilter = true;
                            groupingFromHeader = true;

                            // More than one shipping type forces one delivery per source document
                            // (see line 441).
                            if (tt.RecordCount > 1)
                            {
                                specialItemsWithBatchManageMethodIsSet = true;
                            }
                        }
                    }
                }

                // The break logic below compares each row only with the previous one, so rows of
                // one delivery must come out of this query next to each other.
                var queryBuilder = SboCommands.GetQueryGetItemsToAddOnSalesDeliveryNote(pickListEntries, additionalFilter, groupingColNames, joinCondition, filterForceOnGrouping, groupingFromHeader, Connection.DbTool);
                using (TordeniaGetAddSalesDeliveryNoteView resView = SboRecordsetHelper.RunQuery<TordeniaGetAddSalesDeliveryNoteView>(s_log, queryBuilder, Connection))
                {
                    // Source document of the previous row; it is null at the start and after each
                    // flush.
                    DocumentRef sourceDoc = null;
                    bool checkForPurchaseGroup = false;
                    bool checkForSalesGroup = false;
                    // Item codes met in the first pass, each stored once, used to load all item
                    // infos in one call.
                    Collection<string> itemCodes = new Collection<string>();

                    // The first pass only collects item codes and the partner grouping flags. The
                    // view is rewound at line 437 for the real pass.
                    while (!resView.EoF)
                    {
                        string itmCode = resView.ItemCode;

                        if (!itemCodes.Contains(itmCode))
                        {
                            itemCodes.Add(itmCode);
                        }

                        if (!usedUIDs.ContainsKey(itmCode))
                        {
                            usedUIDs.Add(itmCode, resView.QuantityPerUom);
                        }
                        if(resView.SalesItemTreeType != null && resView.SalesItemTreeType == SboItemTreeType.Ingredient)
                        {
                            string salesItemCode = resView.SalesItemItemCode;
                            if (!usedUIDs.ContainsKey(salesItemCode))
                            {
                                // For kit components this stores the component ratio. For example,
                                // sales quantity 2 and component quantity 6 give about 0.333.
                                usedUIDs.Add(salesItemCode, resView.SalesItemQuantity / resView.ComponentQuantity);
                            }

                        }

                        // Rows stop updating the partner values once both have been seen, and rows
                        // without a sales document entry are never checked.
                        if (!(checkForPurchaseGroup && checkForSalesGroup))
                        {
                            if (resView.SalesDocEntry != null)
                            {
                                string isInCorrectGroup;

                                // The partner setting comes straight from the row's
                                // U_TORDENIA_GSDL column. Null or empty values are skipped.
                                isInCorrectGroup = Convert.ToString(resView["U_TORDENIA_GSDL"]);
                                if (!string.IsNullOrEmpty(isInCorrectGroup))
                                {
                                    switch (isInCorrectGroup)
                                    {
                                        case "Y":
                                            checkForPurchaseGroup = true;
                                            break;
                                        case "N":
                                            checkForSalesGroup = true;
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }
                        }
                        
                        resView.MoveNext();
                    }

                    resView.MoveFirst();

                    // Item infos for all collected codes are loaded in one call. Codes that show
                    // up later and are missing are fetched one at a time with a warning.
                    TordeniaDictionary<string, TordeniaItemInfo> itemInfosCache = itemInfoProv.GetCachedItemInfoInDictionary(itemCodes);

                    // Precedence runs in this order: a partner with "N" or several shipping types
                    // forces separate deliveries. Otherwise a partner with "Y" forces grouping.
                    // Otherwise the SDG-G1D parameter is kept.
                    if (checkForSalesGroup || specialItemsWithBatchManageMethodIsSet)
                    {
                        groupOnNewSalesOrders = false;
                    }
                    else
                    {
                        if (checkForPurchaseGroup)
                        {
                            groupOnNewSalesOrders = true;
                        }
                    }

                    // Grouping value of the delivery being built. It stays null until an inventory
                    // item starts a group.
                    string currentFilterValue = null;
                    List<LinkDeliveryPickList> listOfLinkDeliveryLinePickListLine = new List<LinkDeliveryPickList>();
                    // Kit lines already inserted in the current delivery, keyed "type/entry/kit
                    // line". A component row finds its kit line here instead of adding a second
                    // one.
                    TordeniaDictionary<string, DocumentLineInfo> listOfInsertedItemInfoByPickListLineRef = new TordeniaDictionary<string, DocumentLineInfo>();
                    // Kit quantities of the current delivery, keyed "entry/line/type" of the base
                    // line and paired with the kit's DocumentLineInfo. SetCorrectSalesItemQuantity
                    // reads it when the delivery is flushed.
                    TordeniaDictionary<string, KeyValuePair<DocumentLineInfo, double>> itemLineSalesItemQuantities = new TordeniaDictionary<string, KeyValuePair<DocumentLineInfo, double>>();
                    // Unit price per base unit for each base line of the current delivery. It is
                    // used for catch-weight pricing in the XML path.
                    TordeniaDictionary<DocumentLineRef, double> listOfUnitPriceByBaseRef = new TordeniaDictionary<DocumentLineRef, double>();
                    string currentCardCode = null;
                    // Warehouse of the last processed row. Unpicked components added at a flush
                    // get this warehouse.
                    string currentWarehouseCode = null;

                    while (!resView.EoF)
                    {
                        // The grouping value is compared as text with the current group's value,
                        // and null and empty count as equal.
                        string groupingFilterValue = GetGroupingFilterValue(resView, groupingColNames);
                        string newCardCode = resView.CardCode;

                        // This throws if the item code is missing from the cache, which was filled
                        // from the codes collected in the first pass.
                        bool isInventoryItem = itemInfosCache[resView.ItemCode].IsInventoryItem;

                        bool sameGroup = false;
                        // Both are null only for the first row, which therefore starts a group.
                        // For example, with grouping on, a row of order 101 after order 100 of the
                        // same type, customer and grouping value stays in the group; with grouping
                        // off, the entry change starts a new delivery.
                        if (sourceDoc != null || delNote != null)
                        {
                            // a new source document starts when the document type or (for non sales grouping) the document entry changes
                            bool newSourceDocument = sourceDoc != null &&
                                ((sourceDoc.DocType != resView.SalesDocTypeLogCar && resView.SalesDocTypeLogCar != "99999999") ||
                                 (resView.SalesDocEntryLogCar.HasValue && sourceDoc.DocEntry != resView.SalesDocEntryLogCar.Value &&
                                  resView.SalesDocEntryLogCar.Value != 99999999 && !groupOnNewSalesOrders));

                            // Rows stay on the current delivery only when they belong to the same
                            // source document, the same customer and the same grouping value. Rows
                            // with log-car type 99999999 pass the customer test whatever their
                            // card code.
                            sameGroup = !newSourceDocument && currentCardCode != null &&
                                        (currentCardCode == newCardCode || resView.SalesDocTypeLogCar == "99999999") &&
                                        (groupingFilterValue ?? string.Empty) == (currentFilterValue ?? string.Empty);
                        }

                        if (!sameGroup)
                        {
                            // The current delivery is flushed only when it has lines and one of
                            // these changed: the source document (when not grouping), the customer
                            // or the grouping value. Otherwise delNote is reused and only its card
                            // code changes.
                            if (delNote != null && delNote.DocumentLines.Count > 0 &&
                                ((!groupOnNewSalesOrders && sourceDoc != null) ||
                                 (currentCardCode != null && currentCardCode != newCardCode) ||
                                 (groupingFilterValue ?? string.Empty) != (currentFilterValue ?? string.Empty)))
                            {
                                // Flushes the finished delivery with its own link, kit-quantity
                                // and price collections. The pending component dictionary is
                                // shared with this loop and is emptied by the flush.
                                FillAndAddDeliveryNote(listOfSalesDeliveryNotes, deliveryHeaderData, copyHeaderTexts, delNote, currentSalesItemComponentToAdd, ref currentSalesItemLastComponent,
                                                       expenseType, currentWarehouseCode, itemInfosCache,
                                                       listOfLinkDeliveryLinePickListLine, itemLineSalesItemQuantities,
                                                       listOfUnitPriceByBaseRef, fillPackingInfo, returnDate, listOfSourceSalesOrders, listOfSourceSalesInvoices,
                                                       useTordeniaSalesShipping);

                                // Ensures a non-null dictionary after a flush; the next delivery
                                // reuses this same dictionary.
                                if (deliveryHeaderData == null)
                                {
                                    deliveryHeaderData = new TordeniaDictionary<string, object>();
                                }

                                // These collections belong to the flushed delivery. They must be
                                // new instances so its link and quantity data are not mixed into
                                // the next one.
                                listOfLinkDeliveryLinePickListLine = new List<LinkDeliveryPickList>();
                                listOfInsertedItemInfoByPickListLineRef = new TordeniaDictionary<string, DocumentLineInfo>();
                                itemLineSalesItemQuantities = new TordeniaDictionary<string, KeyValuePair<DocumentLineInfo, double>>();
                                listOfUnitPriceByBaseRef = new TordeniaDictionary<DocumentLineRef, double>();

                                // Both are cleared so the next row creates a new DocumentInfo and
                                // no stale source document enters its break test.
                                sourceDoc = null;
                                delNote = null;
                            }

                            if (delNote == null)
                            {
                                delNote = new DocumentInfo();
                            }

                            delNote.CardCode = newCardCode;
                            currentCardCode = newCardCode;

                            // The grouping value and transport code are taken only from inventory
                            // items. A group that starts with a non-inventory item keeps the
                            // previous filter value.
                            if (isInventoryItem)
                            {
                                currentFilterValue = groupingFilterValue;

                                if (isPackingCtrlEnabled)
                                {
                                    // The grouping value is wrapped in '|' characters. An empty or
                                    // "0" shipping type clears the transport code; anything else
                                    // must parse as an integer.
                                    string strTransportCode = currentFilterValue.Trim('|');
                                    if (string.IsNullOrEmpty(strTransportCode) || strTransportCode == "0")
                                    {
                                        delNote.TrnspCode = null;
                                    }
                                    else
                                    {
                                        delNote.TrnspCode = Convert.ToInt32(strTransportCode);
                                    }
                                }
                            }
                        }

                        // Reason codes and pick list delivery data are handled once per pick list,
                        // not once per row.
                        if (!listOfPickListEntriesDoneExtraStuff.Contains(resView.PickListLineDocEntry))
                        {
                            // A provider is created for each pick list seen for the first time,
                            // and the loaded business object is disposed when the using block
                            // ends.
                            TordeniaPickListProvider pickListProv = new TordeniaPickListProvider(SboConnection);
                            
                            using (var pickList = pickListProv.GetBO(resView.PickListLineDocEntry))
                            {
                                // With reasonInfo null, as on the route path, the pick list is
                                // left unchanged. Otherwise it is saved once, even when both the
                                // code and the text are set.
                                if (reasonInfo != null)
                                {
                                    bool pickListUpdated = false;

                                    // Code and free text are copied independently, and an empty
                                    // value leaves the pick list's field as it was.
                                    if (!string.IsNullOrEmpty(reasonInfo.ReasonCode))
                                    {
                                        pickList.ReasonCodeNotFullShipping = reasonInfo.ReasonCode;

                                        pickListUpdated = true;
                                    }

                                    if (!string.IsNullOrEmpty(reasonInfo.ReasonFreeText))
                                    {
                                        pickList.ReasonFreeTextNotFullShipping = reasonInfo.ReasonFreeText;

                                        pickListUpdated = true;
                                    }

                                    if (pickListUpdated)
                                    {
                                        pickListProv.UpdateBO(pickList, true, false);
                                    }
                                }

                                // Delivery data collected here stays in the dictionary for every
                                // later delivery of this call, not just the delivery that contains
                                // this pick list.
                                if (deliveryHeaderData == null)
                                {
                                    deliveryHeaderData = new TordeniaDictionary<string, object>();
                                }

                                foreach (TordeniaPickListDeliveryData deliveryData in pickListProv.GetDeliveryData(pickList.DocEntry.Value, true))
                                {
                                    // When several pick lists give the same delivery data name,
                                    // the first value wins. Values passed in by the caller are
                                    // never overwritten.
                                    if (!deliveryHeaderData.ContainsKey(deliveryData.Name))
                                    {
                                        deliveryHeaderData.Add(deliveryData.Name, deliveryData.ValueObject);
                                    }
                                }
                            }

                            // The pick list is marked as handled even when nothing was written to
                            // it.
                            listOfPickListEntriesDoneExtraStuff.Add(resView.PickListLineDocEntry);
                        }

                        // Remembers this row's source document for the next row's break test. A
                        // row with neither a sales entry nor a log-car type and entry keeps the
                        // previous value.
                        if (resView.SalesDocEntry.HasValue)
                        {
                            sourceDoc = new DocumentRef(resView.SalesDocType, resView.SalesDocEntry.Value);
                        }
                        else if (!string.IsNullOrEmpty(resView.SalesDocTypeLogCar) && resView.SalesDocEntryLogCar.HasValue)
                        {
                            sourceDoc = new DocumentRef(resView.SalesDocTypeLogCar, resView.SalesDocEntryLogCar.Value);
                        }

                        // Key of sales document type, sales entry and kit line number, separated
                        // by "/". All component rows that belong to one kit line share it.
                        string docInfoForKey = string.Format("{0}/{1}/{2}", resView.SalesDocType, resView.SalesDocEntry, resView.SalesItemLineNum);
                        // A new sales line key means any pending components of the previous kit
                        // are added to the delivery before this row.
                        if (!listOfInsertedItemInfoByPickListLineRef.ContainsKey(docInfoForKey))
                        {
                            AddDeliveryLinesForNotPickedComponents(delNote, currentSalesItemComponentToAdd, ref currentSalesItemLastComponent, currentWarehouseCode,
                                itemInfosCache);
                        }

                        // Stays null unless this row is a kit component. When set, the row's
                        // quantity is also counted toward that kit line.
                        DocumentLineInfo itemToInsert = null;
                        // A row whose sales item tree type is Ingredient is a component. Its kit
                        // (sales item) sits on SalesItemLineNum of the same sales document.
                        if (resView.SalesItemTreeType != null
                            && resView.SalesItemTreeType == SboItemTreeType.Ingredient)
                        {
                            if (s_log.IsDebugEnabled)
                                s_log.DebugFormat("The item '{0}' on sales line '{1}' is an ingredient of a sales item. Checking if the sales item '{2}' for sales line '{3}' is already added to this delivery.",
                                    resView.ItemCode, resView.SalesDocLineNum, resView.SalesItemItemCode, resView.SalesItemLineNum);
                            // When the kit line is already in this delivery it is reused, so all
                            // components of one kit feed the same line.
                            if (!listOfInsertedItemInfoByPickListLineRef.TryGetValue(docInfoForKey, out itemToInsert))
                            {
                                // This is the kit quantity implied by this component row. For
                                // example, 6 picked with sales quantity 2 and component quantity 3
                                // gives 4.
                                double itemComponentToInsertQuantity = resView.Quantity * resView.SalesItemQuantity / resView.ComponentQuantity;

                                if (s_log.IsDebugEnabled)
                                    s_log.DebugFormat("Adding new delivery line for the sales item '{0}' for sales line num '{2}' with quantity '{1}'. So we don't change anything to the quanity of this line.",
                                        resView.SalesItemItemCode, itemComponentToInsertQuantity, resView.SalesItemLineNum);

                                // The kit line takes its code, description, UoM and base line from
                                // the sales item columns. Its base type comes from SalesDocType,
                                // with -1 when that is empty.
                                itemToInsert = new DocumentLineInfo
                                {
                                    ItemCode = resView.SalesItemItemCode,
                                    ItemDescription = resView.SalesItemItemDescription,
                                    Uom = resView.SalesItemUom,
                                    QuantityPerUom = resView.QuantityPerUom,
                                    BaseType = (SboLinkDocumentType)(string.IsNullOrEmpty(resView.SalesDocType) ? -1 : Convert.ToInt32(resView.SalesDocType)),
                                    BaseEntry = resView.SalesDocEntry.Value,
                                    BaseLine = resView.SalesItemLineNum,
                                };

                                DocumentLineRef currentDocumentLineRef = new DocumentLineRef(((int)itemToInsert.BaseType).ToString(), itemToInsert.BaseEntry ?? -1, itemToInsert.BaseLine ?? -1);
                                if (!listOfQuantityPerUomByBaseRef.ContainsKey(currentDocumentLineRef))
                                {
                                    // The kit line is stored with QuantityPerUom 1 for its base
                                    // reference, before the component rows can add their own.
                                    listOfQuantityPerUomByBaseRef.Add(currentDocumentLineRef, 1);
                                }

                                // The kit line's warehouse comes from the sales item row, not from
                                // the picked component.
                                itemToInsert.WarehouseCode = resView.SalesItemSboWhsCode;

                                if (!itemInfosCache.ContainsKey(itemToInsert.ItemCode))
                                {
                                    s_log.WarnFormat("Sales delivery creation: Item with code {0} was not in the item info dictionary ...", itemToInsert.ItemCode);
                                    itemInfosCache.Add(itemToInsert.ItemCode, itemInfoProv.GetCachedItemInfo(itemToInsert.ItemCode));
                                }

                                // -1 marks a kit quantity that is not known yet.
                                // SetCorrectSalesItemQuantity replaces it when the delivery is
                                // filled, unless it returns double.MaxValue.
                                itemToInsert.Quantity = addNonInventoryItemsOnPickList && !itemInfosCache[itemToInsert.ItemCode].IsInventoryItem ? resView.Quantity : -1;

                                // LUID, master LUID and SSCC are those of the first component row
                                // that created the kit line.
                                itemToInsert.LogisticUnitIdentKey = resView.LogUnitIdentKey;
                                itemToInsert.MasterLUID = resView.MasterLUID;
                                itemToInsert.SSCC = resView.GetTypedValue<string>("SSCC");
                                // Always true at this point, since this branch runs only for
                                // ingredient rows.
                                itemToInsert.IsSalesItem = resView.SalesItemTreeType != null
                                           && resView.SalesItemTreeType == SboItemTreeType.Ingredient;

                                // The kit line is added before the component row that triggered
                                // it, so it precedes its picked components in DocumentLines.
                                delNote.DocumentLines.Add(itemToInsert);

                                listOfInsertedItemInfoByPickListLineRef.Add(docInfoForKey, itemToInsert);

                                //if I still have something stored in the component list here, it means that the special item is at the bin location
                                // before the items, so the combo items came before the non combo items
                                // there by I have to add the things that are stored in the component list to the delnote.
                                if (currentSalesItemComponentToAdd.Count > 0)
                                {
                                    s_log.Warn("currentSalesItemComponentToAdd should've been empty at this point");
                                }
                                // Pending components from an earlier kit are dropped here without
                                // being added. The warning above records that this state was not
                                // expected.
                                currentSalesItemComponentToAdd.Clear();

                                // The new kit's component list starts empty, and no component is
                                // current until a component row matches.
                                currentSalesItemLastComponent = new KeyValuePair<string, DocumentLineRef>();

                                // Get linked components that were in the pick list so we can get info on them later when setting next documentLines...
                                if (itemToInsert.BaseEntry != null && itemToInsert.BaseLine != null)
                                {
                                    // Lists the components of this kit line in the sales document,
                                    // formatting values with the database culture.
                                    string sqlGetSalesComponents = SboCommands.GetQueryGetSalesComponents(itemToInsert.BaseEntry.Value, resView.SalesDocType, itemToInsert.BaseLine.Value, Connection.DbCultureInfo);

                                    using (ISboRecordset tt = SboRecordsetHelper.RunQuery(s_log, sqlGetSalesComponents, Connection))
                                    {
                                        while (!tt.EoF)
                                        {
                                            // Each component reference shares the kit's document
                                            // type and entry and takes its own LineNum from the
                                            // query.
                                            DocumentLineRef itemToInsertComponentRef = new DocumentLineRef(resView.SalesDocType, itemToInsert.BaseEntry.Value, tt.GetTypedValue<int>("LineNum"));

                                            string itemCode = tt.GetTypedValue<string>("ItemCode");

                                            //checking if the item info is in the item info cache, if not add it
                                            if (!itemInfosCache.ContainsKey(itemCode))
                                            {
                                                s_log.WarnFormat("Sales delivery creation: Item with code {0} was not in the item info dictionary ...", itemCode);
                                                itemInfosCache.Add(itemCode, itemInfoProv.GetCachedItemInfo(itemCode));
                                            }

                                            // Non-inventory components that are not on the pick
                                            // list get their ordered quantity added to the kit's
                                            // quantity entry, so they count even though they are
                                            // never picked.
                                            if (addNonInventoryItemsOnPickList && !itemInfosCache[itemCode].IsInventoryItem && !itemInfosCache[itemCode].AddNonInventoryItemOnPickList)
                                            {
                                                // The ordered quantity stored on the reference is
                                                // what AddNewDeliveryLine later uses as the quantity
                                                // of the unpicked component line.
                                                itemToInsertComponentRef.InventoryQuantity = tt.GetTypedValue<double>("Quantity");
                                                string key = string.Format("{0}/{1}/{2}", itemToInsertComponentRef.DocEntry, itemToInsertComponentRef.LineNum, itemToInsertComponentRef.DocType);
                                                double curItemQuantity = itemToInsertComponentRef.InventoryQuantity.GetValueOrDefault();

                                                KeyValuePair<DocumentLineInfo, double> existingInfo;
                                                // A first entry for this component line is seeded
                                                // with the kit's sales quantity. A later entry for
                                                // the same key adds the component's ordered quantity
                                                // to it.
                                                if (itemLineSalesItemQuantities.TryGetValue(key, out existingInfo))
                                                {
                                                    itemLineSalesItemQuantities[key] = new KeyValuePair<DocumentLineInfo, double>(itemToInsert, existingInfo.Value + curItemQuantity);
                                                }
                                                else
                                                {
                                                    itemLineSalesItemQuantities.Add(key, new KeyValuePair<DocumentLineInfo, double>(itemToInsert, resView.SalesItemQuantity));
                                                }
                                            }

                                            // The key is ItemCode|LineNum, the same form that
                                            // lines 711 and 723 build from the view, so picked
                                            // components can be matched.
                                            currentSalesItemComponentToAdd.Add(tt.GetTypedValue<string>("ItemCode") + "|" + tt.GetTypedValue<int>("LineNum"), itemToInsertComponentRef);

                                            tt.MoveNext();
                                        }
                                    }
                                }
                            }
                        }


                        // Check if the new item can be added up (only items on the same line of the sales item exactly ...)
                        if (currentSalesItemLastComponent.Key == null || currentSalesItemLastComponent.Key != resView.ItemCode + "|" + resView.SalesDocLineNum)
                        {
                            if (currentSalesItemComponentToAdd.Count > 0)
                            {
                                currentSalesItemLastComponent = new KeyValuePair<string, DocumentLineRef>();

                                Collection<string> itemsToDelete = new Collection<string>();

                                // Pending components are handled in dictionary order up to the
                                // current row's component. Those before it are added as unpicked
                                // lines, it becomes the last component, and all handled keys are
                                // removed after the loop, because the dictionary cannot change
                                // during enumeration.
                                foreach (KeyValuePair<string, DocumentLineRef> kv in currentSalesItemComponentToAdd)
                                {
                                    itemsToDelete.Add(kv.Key);

                                    if (kv.Key == resView.ItemCode + "|" + resView.SalesDocLineNum)
                                    {
                                        currentSalesItemLastComponent = kv;
                                        break;
                                    }
                                    else
                                    {
                                        // Components before the current one get the current row's
                                        // warehouse here, while a flush gives them the last row's
                                        // warehouse.
                                        AddLineIfNotInDelivery(delNote, resView.SboWhsCode, itemInfosCache, kv);
                                    }
                                }

                                foreach (string itemToDelete in itemsToDelete)
                                {
                                    currentSalesItemComponentToAdd.Remove(itemToDelete);
                                }
                            }
                        }

                        // One delivery line per query row, also for kit components whose kit line
                        // was handled above.
                        DocumentLineInfo addDelNoteLine = new DocumentLineInfo();

                        // A row without a sales line number keeps the default base type and no
                        // base entry or line. Its link key then uses -1 for both.
                        if (resView.SalesDocLineNum != null)
                        {
                            // The base type is taken from the sales document type text, or -1 when
                            // it is empty. The entry must then have a value, since .Value throws
                            // otherwise.
                            addDelNoteLine.BaseType = (SboLinkDocumentType)(string.IsNullOrEmpty(resView.SalesDocType) ? -1 : Convert.ToInt32(resView.SalesDocType));
                            addDelNoteLine.BaseEntry = resView.SalesDocEntry.Value;
                            addDelNoteLine.BaseLine = resView.SalesDocLineNum.Value;

                            // Orders and invoices are collected once each across all deliveries of
                            // this call.
                            if (addDelNoteLine.BaseType == SboLinkDocumentType.SalesOrder)
                            {
                                if (addDelNoteLine.BaseEntry != null && !listOfSourceSalesOrders.Contains(addDelNoteLine.BaseEntry.Value))
                                {
                                    listOfSourceSalesOrders.Add(addDelNoteLine.BaseEntry.Value);
                                }
                            }

                            if (addDelNoteLine.BaseType == SboLinkDocumentType.SalesInvoice)
                            {
                                if (addDelNoteLine.BaseEntry != null && !listOfSourceSalesInvoices.Contains(addDelNoteLine.BaseEntry.Value))
                                {
                                    listOfSourceSalesInvoices.Add(addDelNoteLine.BaseEntry.Value);
                                }
                            }
                        }

                        var docLineKey = new DocumentLineRef(((int)addDelNoteLine.BaseType).ToString(), addDelNoteLine.BaseEntry ?? -1, addDelNoteLine.BaseLine ?? -1);
                        // Only the first QuantityPerUom per base line is kept.
                        if (!listOfQuantityPerUomByBaseRef.ContainsKey(docLineKey))
                        {
                            listOfQuantityPerUomByBaseRef.Add(docLineKey, resView.QuantityPerUom);
                        }

                        // The line is filled from the row as it comes. Quantity and Uom are in the
                        // row's unit, and QuantityPerUom relates them to inventory units.
                        addDelNoteLine.ItemCode = resView.ItemCode;
                        addDelNoteLine.ItemDescription = resView.ItemDescription;
                        addDelNoteLine.LogisticUnitIdentKey = resView.LogUnitIdentKey;
                        addDelNoteLine.MasterLUID = resView.MasterLUID;
                        addDelNoteLine.SSCC = resView.GetTypedValue<string>("SSCC");
                        addDelNoteLine.QualityStatusCode = resView.QualityStatusCode;
                        addDelNoteLine.StorageLocationCode = resView.StorLocCode;
                        addDelNoteLine.WarehouseCode = resView.SboWhsCode;
                        addDelNoteLine.BatchNumber1 = resView.BatchNumber1;
                        addDelNoteLine.BatchNumber2 = resView.BatchNumber2;
                        addDelNoteLine.BestBeforeDate = resView.BestBeforeDate;
                        addDelNoteLine.Quantity = resView.Quantity;
                        addDelNoteLine.Uom = resView.Uom;
                        addDelNoteLine.QuantityPerUom = resView.QuantityPerUom;

                        // Lines copy the transport code of their delivery only under packing
                        // control.
                        if (isPackingCtrlEnabled && delNote.TrnspCode != null)
                        {
                            addDelNoteLine.TrnsCode = delNote.TrnspCode;
                        }

                        // Missing items are fetched and cached with a warning, so the cache
                        // lookups below always find an entry.
                        if (!itemInfosCache.ContainsKey(addDelNoteLine.ItemCode))
                        {
                            s_log.WarnFormat("Sales delivery creation: Item with code {0} was not in the item info dictionary ...", addDelNoteLine.ItemCode);
                            itemInfosCache.Add(addDelNoteLine.ItemCode, itemInfoProv.GetCachedItemInfo(addDelNoteLine.ItemCode));
                        }

                        // Catch-weight items also carry the row's second-unit quantity and the
                        // item's second UoM.
                        if (itemInfosCache[addDelNoteLine.ItemCode].IsCatchWeightItem)
                        {
                            addDelNoteLine.QuantityUom2 = resView.QuantityUom2;
                            addDelNoteLine.Uom2 = itemInfosCache[addDelNoteLine.ItemCode].Uom2;
                        }

                        // One catch-weight item priced by item weight is enough to set the flag
                        // for the rest of the run.
                        if (!hasCatchWeightItemWithNetPriceCalcMethod && itemInfosCache[addDelNoteLine.ItemCode].IsCatchWeightItem &&
                            itemInfosCache[addDelNoteLine.ItemCode].CatchWeightPriceCalculationForSales == TordeniaCatchWeightPriceCalculation.PriceByWeight)
                        {
                            hasCatchWeightItemWithNetPriceCalcMethod = true;
                        }

                        if (itemInfosCache[addDelNoteLine.ItemCode].HasSerialNumber || itemInfosCache[addDelNoteLine.ItemCode].HasSAPSerialNumber)
                        {
                            // Serial numbers are loaded once per pick list line and consumed from
                            // that shared set. Several delivery rows from the same pick list line
                            // take different numbers.
                            string key = string.Format("{0}|{1}|{2}", "TORDENIA_PLHE", resView.PickListLineDocEntry, resView.PickListLineLineNum);

                            if (!listOfSerialNumbersMappedByPickListAndSalesOrder.ContainsKey(key))
                            {
                                // The pool for this pick list line is read once, by document and
                                // line, and reused for every delivery row from that line.
                                listOfSerialNumbersMappedByPickListAndSalesOrder.Add(key, seldProv.GetSerialNumbersLinkedToDocument("TORDENIA_PLHE", resView.PickListLineDocEntry, resView.PickListLineLineNum, null));
                            }

                            addDelNoteLine.ListOfSerialNumbers = new TordeniaDictionary<string, SerialNumberDetails>();

                            // There must be at least as many linked serial numbers as the
                            // whole-number inventory quantity. For example, quantity 2.7 converts
                            // to 3 and needs 3 numbers.
                            if (listOfSerialNumbersMappedByPickListAndSalesOrder[key].Count < Convert.ToInt32(addDelNoteLine.InventoryQuantity))
                            {
                                // The exception propagates out of the main scope before its
                                // Complete is reached.
                                throw new FensanixException(FensanixErrors.SerialNumberQuantityDoesNotMatch(s_log, addDelNoteLine.ItemCode,
                                    addDelNoteLine.InventoryQuantity, listOfSerialNumbersMappedByPickListAndSalesOrder[key].Count, null));
                            }

                            // Convert.ToInt32 rounds to the nearest whole number, with halves
                            // going to the even one, so 2.5 takes two numbers and 3.5 takes four.
                            for (int i = 0; i < Convert.ToInt32(addDelNoteLine.InventoryQuantity); i++)
                            {
                                string tempKey = null;
                                // This takes the first remaining key and removes it after copying,
                                // so the same serial number is never given to two lines.
                                foreach (string k in listOfSerialNumbersMappedByPickListAndSalesOrder[key].Keys)
                                {
                                    tempKey = k;
                                    break;
                                }

                                // The count check above guarantees that a key is found on every
                                // pass, so tempKey is not null here.
                                addDelNoteLine.ListOfSerialNumbers.Add(tempKey, listOfSerialNumbersMappedByPickListAndSalesOrder[key][tempKey]);
                                listOfSerialNumbersMappedByPickListAndSalesOrder[key].Remove(tempKey);
                            }

                            // For items with system serial numbers managed on release only, the
                            // chosen numbers are checked against those already recorded for the
                            // item.
                            if (itemInfosCache[addDelNoteLine.ItemCode].HasSAPSerialNumber && itemInfosCache[addDelNoteLine.ItemCode].ManageMethod == SboItemManageMethod.OnReleaseOnly)
                            {
                                List<string> systemSerialNumbers = new List<string>(addDelNoteLine.ListOfSerialNumbers.Keys);

                                string sqlGetSAPSystemSerialNumber = SboCommands.GetQueryGetExistingSAPSerialNumbers(addDelNoteLine.ItemCode, systemSerialNumbers, Connection.DbCultureInfo, Connection.DbTool);

                                using (ISboRecordset tt = SboRecordsetHelper.RunQuery(s_log, sqlGetSAPSystemSerialNumber, Connection))
                                {
                                    while (!tt.EoF)
                                    {
                                        string distNumber = tt.GetTypedValue<string>("DistNumber");
                                        // After this loop, systemSerialNumbers holds only the
                                        // numbers with no matching DistNumber for the item.
                                        if (systemSerialNumbers.Contains(distNumber))
                                        {
                                            systemSerialNumbers.Remove(distNumber);
                                        }
                                        tt.MoveNext();
                                    }
                                }

                                List<int> entryNumbers = new List<int>();
                                // Unmatched numbers are written through
                                // SboSerialNumberDetailProvider. UpdateSerialNumbers receives the
                                // distinct AbsEntry values found for the item and warehouse,
                                // together with the unmatched numbers.
                                if (systemSerialNumbers.Count > 0)
                                {
                                    // The query is asked for as many document references as there
                                    // are unmatched numbers, and duplicate AbsEntry values are
                                    // ignored.
                                    sqlGetSAPSystemSerialNumber = SboCommands.GetQueryGetDocumentReferencesToUpdateSerialNumbers(addDelNoteLine.ItemCode, addDelNoteLine.WarehouseCode, systemSerialNumbers.Count, Connection.DbCultureInfo, Connection.DbTool);

                                    using (ISboRecordset tt = SboRecordsetHelper.RunQuery(s_log, sqlGetSAPSystemSerialNumber, Connection))
                                    {
                                        while (!tt.EoF)
                                        {
                                            int tmpAbsEntryOfDeliveryDocumentLine = tt.GetTypedValue<int>("AbsEntry");

                                            if (!entryNumbers.Contains(tmpAbsEntryOfDeliveryDocumentLine))
                                            {
                                                entryNumbers.Add(tmpAbsEntryOfDeliveryDocumentLine);
                                            }

                                            tt.MoveNext();
                                        }
                                    }

                                    SboSerialNumberDetailProvider serProv = new SboSerialNumberDetailProvider(SboConnection);
                                    serProv.UpdateSerialNumbers(entryNumbers, systemSerialNumbers, true);
                                }
                            }
                        }

                        // The line is added before the link below, so Count - 1 at line 910 is
                        // this line's index.
                        delNote.DocumentLines.Add(addDelNoteLine);

                        // The base type as an integer, with -1 for a missing entry or line, builds
                        // the reference used for both the price and the link.
                        int sourceDepth = (int)addDelNoteLine.BaseType;
                        DocumentLineRef newDocumentLineRef = new DocumentLineRef(sourceDepth.ToString(), addDelNoteLine.BaseEntry ?? -1, addDelNoteLine.BaseLine ?? -1);
                        if (!listOfUnitPriceByBaseRef.ContainsKey(newDocumentLineRef))
                        {
                            // The unit price is stored per base unit, once per base line. For
                            // example, 12 per box of 6 gives 2. This map resets when the
                            // delivery is flushed.
                            listOfUnitPriceByBaseRef.Add(newDocumentLineRef, resView.UnitPrice / resView.QuantityPerUom);
                        }

                        if (itemToInsert != null)
                        {
                            // Key "entry/line/type" of this component's base line. It has the same
                            // form as the one built for unpicked non-inventory components, so both
                            // add to the same entry.
                            string docInfoForLastKey = string.Format("{0}/{1}/{2}", newDocumentLineRef.DocEntry, newDocumentLineRef.LineNum, newDocumentLineRef.DocType);
                            // The picked component quantity is converted to kit quantity and
                            // summed per base line across rows.
                            double itemComponentQuantity = addDelNoteLine.Quantity * resView.SalesItemQuantity / resView.ComponentQuantity;

                            KeyValuePair<DocumentLineInfo, double> existingInfo;
                            if (itemLineSalesItemQuantities.TryGetValue(docInfoForLastKey, out existingInfo))
                            {
                                itemLineSalesItemQuantities[docInfoForLastKey] = new KeyValuePair<DocumentLineInfo, double>(itemToInsert, existingInfo.Value + itemComponentQuantity);
                            }
                            else
                            {
                                itemLineSalesItemQuantities.Add(docInfoForLastKey, new KeyValuePair<DocumentLineInfo, double>(itemToInsert, itemComponentQuantity));
                            }
                        }

                        // The row's index in DocumentLines is recorded here. The XML path later
                        // sets the created line number on the link, and the shipping path uses the
                        // index as it is.
                        listOfLinkDeliveryLinePickListLine.Add(new LinkDeliveryPickList(resView.PickListLineDocEntry, resView.PickListLineLineNum, resView.MoveDocEntry, resView.MoveLineNum, null, delNote.DocumentLines.Count - 1, resView.DLPLKey, newDocumentLineRef));

                        // Kept for the flush, which gives unpicked components the warehouse of the
                        // group's last row.
                        currentWarehouseCode = resView.SboWhsCode;

                        resView.MoveNext();
                    }

                    // The last group is never flushed inside the loop, so it is added here with
                    // the warehouse of the last row.
                    if (delNote != null && delNote.DocumentLines.Count > 0)
                    {
                        FillAndAddDeliveryNote(listOfSalesDeliveryNotes, deliveryHeaderData, copyHeaderTexts, delNote, currentSalesItemComponentToAdd, ref currentSalesItemLastComponent,
                                               expenseType, currentWarehouseCode, itemInfosCache,
                                               listOfLinkDeliveryLinePickListLine, itemLineSalesItemQuantities, 
                                               listOfUnitPriceByBaseRef, fillPackingInfo, returnDate, listOfSourceSalesOrders, listOfSourceSalesInvoices,
                                               useTordeniaSalesShipping);
                    }
                }

                // Completes only after the last delivery of this call has been added.
                ts.Complete();
            }

            // The list is created on line 327 and never set to null afterwards.
            if (listOfSalesDeliveryNotes != null)
            {
                // References are appended only after the scope completed, so a failed call,
                // including an attempt that is retried, adds nothing to the caller's list.
                salesDeliveryDocRefs.AddRange(listOfSalesDeliveryNotes);
            }
        }

        /// <summary>
        /// Writes returnDate onto each collected sales order and sales invoice, loading and saving
        /// them one by one. A null returnDate skips everything. Orders are read through
        /// SboConnection and invoices through Connection.
        /// </summary>
        private void AddReturnDateToSourceDocuments(DateTime? returnDate, Collection<int> listOfSourceSalesOrders, Collection<int> listOfSourceSalesInvoices)
        {
            if (returnDate != null)
            {
                TordeniaSalesOrderProvider salPro = new TordeniaSalesOrderProvider(SboConnection);
                foreach (int soEntry in listOfSourceSalesOrders)
                {
                    using (TordeniaSalesOrder so = salPro.GetBO(soEntry))
                    {
                        so.ReturnDate = returnDate.Value;
                        salPro.UpdateBO(so, false, false);
                    }
                }

                TordeniaSalesInvoiceProvider siProv = new TordeniaSalesInvoiceProvider(Connection);
                foreach (int siEntry in listOfSourceSalesInvoices)
                {
                    using (TordeniaSalesInvoice si = siProv.GetBO(siEntry))
                    {
                        si.ReturnDate = returnDate.Value;
                        siProv.UpdateBO(si, false, false);
                    }
                }
            }
        }

        /// <summary>
        /// Finishes and writes one pick-list delivery in its own scope. Pending kit components are
        /// added, kit quantities corrected and the optional controller applied; then the shipping
        /// or XML path writes the document and its links. Its collections come from the caller,
        /// which replaces them after the flush.
        /// </summary>
        private void FillAndAddDeliveryNote(List<DocumentRef> salesDeliveryDocRefs, TordeniaDictionary<string, object> deliveryHeaderData, bool copyTextLines,
                                            DocumentInfo delNoteDocumentInfo, TordeniaDictionary<string, DocumentLineRef> currentSalesItemComponentToAdd, ref KeyValuePair<string, DocumentLineRef> currentSalesItemLastComponent,
                                            Type expenseType, string warehouseCode, TordeniaDictionary<string, TordeniaItemInfo> itemInfosCache, 
                                            List<LinkDeliveryPickList> linkDeliveryLinePickListLineList,
                                            TordeniaDictionary<string, KeyValuePair<DocumentLineInfo, double>> itemLineSalesItemQuantities,
                                            TordeniaDictionary<DocumentLineRef, double> listOfUnitPriceByBaseRef, bool fillPackingInfo,
                                            DateTime? returnDate, Collection<int> listOfSourceSalesOrders, Collection<int> listOfSourceSalesInvoices,
                                            bool useTordeniaSalesShipping)
        {
            // The controller is resolved outside the transaction. Its type is cached statically
            // across all generators.
            IOnSalesDeliveryCreationController onSalesDeliveryCreationController = GetOnSalesDeliveryCreationController(SboConnection);

            // Opened while the caller's scope is active. If anything throws, Complete is skipped
            // and the exception reaches AddSalesDeliveryNoteFromPickList.
            using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                Connection.EnlistTransaction(Transaction.Current);

                // Pending kit components must be added before the kit quantities are corrected and
                // the document is converted.
                AddDeliveryLinesForNotPickedComponents(delNoteDocumentInfo, currentSalesItemComponentToAdd, ref currentSalesItemLastComponent,
                    warehouseCode, itemInfosCache);

                // Runs after the pending components are in the document, so every kit line is
                // present when its quantity is set from itemLineSalesItemQuantities.
                SetCorrectSalesItemQuantity(itemLineSalesItemQuantities, itemInfosCache);

                if (onSalesDeliveryCreationController != null)
                {
                    // This gives each pick list entry once, in the order first seen.
                    List<int> pickListEntries = linkDeliveryLinePickListLineList.GroupBy(x => x.PickListDocEntry).Select(g => g.First()).Select(x => x.PickListDocEntry).ToList();
                    // The controller may return a different DocumentInfo, and everything after
                    // this uses the returned one.
                    delNoteDocumentInfo = onSalesDeliveryCreationController.PerformActions(pickListEntries, itemInfosCache, delNoteDocumentInfo);
                }

                // SDG-UPSH decides the target: a shipping document with type TORDENIA_SSHH, or an
                // XML sales delivery.
                if (useTordeniaSalesShipping)
                {
                    AddTordeniaSalesDelivery(salesDeliveryDocRefs, delNoteDocumentInfo, itemInfosCache,
                        linkDeliveryLinePickListLineList, deliveryHeaderData);
                }
                else
                {
                    AddSapSalesDelivery(salesDeliveryDocRefs, delNoteDocumentInfo, itemInfosCache,
                        linkDeliveryLinePickListLineList, expenseType, copyTextLines, listOfUnitPriceByBaseRef, deliveryHeaderData,
                        fillPackingInfo);
                }

                // The lists of source orders and invoices are never cleared between deliveries, so
                // each later delivery updates the earlier source documents again.
                AddReturnDateToSourceDocuments(returnDate, listOfSourceSalesOrders, listOfSourceSalesInvoices);

                ts.Complete();
            }
        }

        /// <summary>
        /// Returns a new controller instance, or null when none is configured. The type comes from
        /// property SDCTRL: its ExtensionCode names an extension, and the extension's Type text is
        /// resolved to a type that is then cached in the static field.
        /// </summary>
        private IOnSalesDeliveryCreationController GetOnSalesDeliveryCreationController(SboConnection sboConn)
        {
            // The lookup is double-checked under a lock. A failed lookup leaves the type null, so
            // the lookup is retried on the next call.
            if (s_onSalesDeliveryCreationControllerType == null)
            {
                // The lock is the instance, so two generator instances can both run the lookup.
                // The last assignment wins.
                lock (this)
                {
                    //Check again, because: After a thread acquires the lock, it might no longer be true...
                    if (s_onSalesDeliveryCreationControllerType == null)
                    {
                        TordeniaPropertyProvider propertyProvider = new TordeniaPropertyProvider(Connection);
                        // A missing SDCTRL property is logged as an error, and the lookup runs
                        // again on the next delivery.
                        TordeniaProperty property = propertyProvider.GetBO("SDCTRL");
                        if (property != null)
                        {
                            TordeniaExtensionProvider extensionProvider = new TordeniaExtensionProvider(Connection);
                            using (TordeniaExtension extension = extensionProvider.GetBO(property.ExtensionCode))
                            {
                                if (extension != null)
                                {
                                    string extensionTypeValue = extension.Type;
                                    // A null result is logged as an error and leaves the cache
                                    // empty, so the next delivery repeats the lookup.
                                    s_onSalesDeliveryCreationControllerType = TypeResolver.GetType(extensionTypeValue, false);
                                    if (s_onSalesDeliveryCreationControllerType == null)
                                    {
                                        s_log.ErrorFormat("On sales delivery creation controller - The on sales delivery creation controller of type '{0}' can NOT be found.", extensionTypeValue);
                                    }
                                }
                                else
                                {
                                    s_log.InfoFormat("On sales delivery creation controller - No on sales delivery creation controller is set.");
                                }
                            }
                        }
                        else
                        {
                            s_log.Error("On sales delivery creation controller not found");
                        }
                    }
                }
            }

            if (s_onSalesDeliveryCreationControllerType != null)
            {
                // A new controller instance is created for every delivery.
                IOnSalesDeliveryCreationController onDelCreationController = (IOnSalesDeliveryCreationController)Activator.CreateInstance(s_onSalesDeliveryCreationControllerType);
                onDelCreationController.Connection = sboConn;
                return onDelCreationController;
            }

            return null;
        }

        /// <summary>
        /// Writes the delivery as a shipping document: header data, card code and one shipping line
        /// per DocumentInfo line. It then links serial numbers and pick list lines to it and
        /// updates pick list status. Everything runs in the scope opened by FillAndAddDeliveryNote.
        /// </summary>
        private void AddTordeniaSalesDelivery(List<DocumentRef> salesDeliveryDocRefs, DocumentInfo delNoteDocumentInfo, TordeniaDictionary<string, TordeniaItemInfo> itemInfosCache, List<LinkDeliveryPickList> linkDeliveryLinePickListLineList, TordeniaDictionary<string, object> deliveryHeaderData)
        {
            TordeniaSalesShippingProvider delNoteProv = new TordeniaSalesShippingProvider(Connection);

            TordeniaLinkSalesDeliveryNoteLinePickListLineProvider linkProv = new TordeniaLinkSalesDeliveryNoteLinePickListLineProvider(SboConnection);

            TordeniaSerialNumberLinkToDocumentProvider seldProv = new TordeniaSerialNumberLinkToDocumentProvider(Connection);
            TordeniaSerialNumberProvider senuProv = new TordeniaSerialNumberProvider(Connection);

            TordeniaItemTransactionalInfoProviderBase itriProv = new TordeniaItemTransactionalInfoProviderBase(Connection);

            // Filled by SetSerialNumbers per shipping line number. It stays null when no line
            // carries serial numbers, and AddSerialNumberLinks then does nothing.
            TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> listOfSerialNumbersMappedByPickListAndSalesOrder = null;

            using (TordeniaSalesShipping delNote = delNoteProv.GetNewBO())
            {
                AddDeliveryHeadInfo(deliveryHeaderData, delNote);

                delNote.CardCode = delNoteDocumentInfo.CardCode;

                foreach (LinkDeliveryPickList linkDeliveryLinePickListLine in linkDeliveryLinePickListLineList)
                {
                    // In this path the shipping line number is assumed to equal the index given
                    // when the line was collected (line 910).
                    linkDeliveryLinePickListLine.TordeniaDeliveryLineNum = linkDeliveryLinePickListLine.SboDeliveryLineNum;
                }

                // Each pick list entry appears once, for the status update after the add.
                var distinctPickListLines = linkDeliveryLinePickListLineList.Select(s => s.PickListDocEntry).Distinct().ToList();

                foreach (DocumentLineInfo docInfLine in delNoteDocumentInfo.DocumentLines)
                {
                    // Adds a new line to the shipping document. Its LineNum, when set, is used to
                    // key the line's serial numbers.
                    TordeniaSalesShippingLine newLine = delNoteProv.GetNewAddedLine(delNote, true);

                    SetSerialNumbers(docInfLine, newLine, ref listOfSerialNumbersMappedByPickListAndSalesOrder);

                    newLine.BaseEntry = docInfLine.BaseEntry;
                    newLine.BaseLine = docInfLine.BaseLine;
                    // The base type is stored as the text of its number.
                    newLine.BaseType = ((int)docInfLine.BaseType).ToString();
                    newLine.ItemCode = docInfLine.ItemCode;
                    newLine.ItemDescription = docInfLine.ItemDescription;
                    newLine.ItriKey = docInfLine.ItemTransactionalInfoKey;
                    // For batch or best-before items without a transactional key, a key is looked
                    // up or created from the batch numbers and date.
                    if ((itemInfosCache[docInfLine.ItemCode].HasBatchnumber ||
                         itemInfosCache[docInfLine.ItemCode].HasSecondBatchNumber ||
                         itemInfosCache[docInfLine.ItemCode].HasBestBeforeDate))
                    {
                        if (docInfLine.ItemTransactionalInfoKey == null)
                        {
                            newLine.ItriKey = itriProv.GetCreateItemTransactionalInfoKey(newLine.ItemCode,
                                docInfLine.BatchNumber1, docInfLine.BatchNumber2, docInfLine.BestBeforeDate, null);
                        }
                    }

                    newLine.LogisticUnitIdentKey = docInfLine.LogisticUnitIdentKey;
                    newLine.QualityStatusCode = docInfLine.QualityStatusCode;
                    newLine.Quantity = docInfLine.Quantity;
                    newLine.QuantityPerUom = docInfLine.QuantityPerUom;
                    newLine.QuantityUom2 = docInfLine.QuantityUom2;
                    newLine.StorageLocationCode = docInfLine.StorageLocationCode;
                    newLine.UnitPrice = docInfLine.UnitPrice;
                    newLine.Uom = docInfLine.Uom;
                    newLine.Uom2 = docInfLine.Uom2;
                }

                // Shipping, serial links, pick list links and status updates all run inside the
                // caller's transaction scope.
                int newDocEntry = Convert.ToInt32(delNoteProv.AddBO(delNote, itemInfosCache));
                // The document type string TORDENIA_SSHH is what
                // UpdateLinksBetweenDeliveryLinesAndPickListLines checks before writing the
                // shipping columns.
                var docRef = new DocumentRef("TORDENIA_SSHH", newDocEntry);

                salesDeliveryDocRefs.Add(docRef);

                AddSerialNumberLinks(seldProv, senuProv, listOfSerialNumbersMappedByPickListAndSalesOrder, newDocEntry, docRef);

                UpdateLinksBetweenDeliveryLinesAndPickListLines(linkProv, linkDeliveryLinePickListLineList, docRef);

                // No pick list status update runs when the link list is empty.
                if (distinctPickListLines.Count > 0)
                {
                    TordeniaPickListProvider plProv = new TordeniaPickListProvider(Connection);

                    foreach (var distinctPickListEntry in distinctPickListLines)
                    {
                        // Each pick list is checked once, and the provider decides whether its
                        // status becomes shipped.
                        plProv.UpdatePickListStatusToShippedWhenNeeded(distinctPickListEntry);
                    }
                }
            }
        }

        /// <summary>
        /// Copies a line's serial numbers into a per-line-number map for AddSerialNumberLinks,
        /// creating the map through ref on first use. Lines that share a line number share one
        /// inner dictionary.
        /// </summary>
        private static void SetSerialNumbers(DocumentLineInfo lineInfo, TordeniaSalesShippingLine currentDocumentLine,
            ref TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> listOfSerialNumbersByLineNum)
        {
            if (lineInfo.ListOfSerialNumbers != null && lineInfo.ListOfSerialNumbers.Count > 0)
            {
                // Serial numbers are only kept for lines that already have a LineNum. Otherwise
                // they are dropped here.
                if (currentDocumentLine.LineNum.HasValue)
                {
                    if (listOfSerialNumbersByLineNum == null)
                    {
                        listOfSerialNumbersByLineNum =
                            new TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>>();
                    }

                    TordeniaDictionary<string, SerialNumberDetails> listOfSerialNumbersByLine;
                    if (!listOfSerialNumbersByLineNum.TryGetValue(currentDocumentLine.LineNum.Value,
                            out listOfSerialNumbersByLine))
                    {
                        listOfSerialNumbersByLineNum.Add(currentDocumentLine.LineNum.Value,
                            listOfSerialNumbersByLine = new TordeniaDictionary<string, SerialNumberDetails>());
                    }

                    foreach (KeyValuePair<string, SerialNumberDetails> serialNumberDetail in
                             lineInfo.ListOfSerialNumbers)
                    {
                        // This throws if the same serial number is given twice for one line
                        // number.
                        listOfSerialNumbersByLine.Add(serialNumberDetail.Key, serialNumberDetail.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the delivery through the XML structure. It converts the DocumentInfo, adds each
        /// line with its batch and serial rows and sets link line numbers. It then adds expenses,
        /// catch-weight prices, header, address, text, packing, returnables and sales employees,
        /// and finishes with the XML add, the serial and pick list links and the transaction
        /// notification.
        /// </summary>
        private void AddSapSalesDelivery(List<DocumentRef> salesDeliveryDocRefs, DocumentInfo delNoteDocumentInfo, TordeniaDictionary<string, TordeniaItemInfo> itemInfosCache, List<LinkDeliveryPickList> linkDeliveryLinePickListLineList, Type expenseType, bool copyTextLines, TordeniaDictionary<DocumentLineRef, double> listOfUnitPriceByBaseRef, TordeniaDictionary<string, object> deliveryHeaderData, bool fillPackingInfo)
        {
            TordeniaSalesDeliveryNoteProvider delNoteProv = new TordeniaSalesDeliveryNoteProvider(Connection);

            TordeniaLinkSalesDeliveryNoteLinePickListLineProvider linkProv = new TordeniaLinkSalesDeliveryNoteLinePickListLineProvider(SboConnection);

            TordeniaSerialNumberLinkToDocumentProvider seldProv = new TordeniaSerialNumberLinkToDocumentProvider(Connection);
            TordeniaSerialNumberProvider senuProv = new TordeniaSerialNumberProvider(Connection);

            TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>> listOfReasonCodes = null;
            TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> listOfSerialNumbersMappedByPickListAndSalesOrder = null;

            // Despite its name, this holds catch-weight lines priced by weight, keyed by their
            // delivery line number, for SetCatchWeightPrice.
            TordeniaDictionary<int, TordeniaBOMBODocumentLinesRow> kitBomLinesDict = new TordeniaDictionary<int, TordeniaBOMBODocumentLinesRow>();

            // QuantityPerUom and UoM entry per base line, handed to FillSBOPackingInfo.
            TordeniaDictionary<DocumentLineRef, double> listOfReferencedOriginalQuantities = new TordeniaDictionary<DocumentLineRef, double>();
            TordeniaDictionary<DocumentLineRef, long> listOfUoMEntries = new TordeniaDictionary<DocumentLineRef, long>();

            TordeniaDictionary<string, TordeniaBOMBODocumentLinesRow> kitBomLinesInfo = null;

            TordeniaXmlSalesDeliveryNote salesDeliveryNotes = new TordeniaXmlSalesDeliveryNote();
            // Adds the header row to the XML container. Lines, batches, serials, expenses and
            // packages go into its BO lists.
            var delNote = salesDeliveryNotes.GetNewAddedDocument();

            // Serial numbers and reason codes come from this conversion.
            // AddDocumentLineInfoToBOMBO then updates both through ref.
            DocumentInfoHelper.ConvertDocumentInfoToNewStructure(delNoteDocumentInfo, delNote, salesDeliveryNotes.BO.Document_Lines,
                salesDeliveryNotes.BO.BatchNumbers, salesDeliveryNotes.BO.SerialNumbers, Connection, itemInfosCache,
                true, salesDeliveryNotes.BO.AdmInfo.Object, out listOfSerialNumbersMappedByPickListAndSalesOrder,
                out listOfReasonCodes);

            // The provider takes an SboConnection, so Connection is cast to it through object. The
            // cast throws when Connection is not one.
            SboUomProvider uomProv = new SboUomProvider((SboConnection)(object)Connection);
                
            foreach (DocumentLineInfo lineInfo in delNoteDocumentInfo.DocumentLines)
            {
                DocumentLineInfo currentLineInfo = lineInfo;
                
                // The line info is passed by ref, so the provider may replace it, and the rest of
                // the loop uses currentLineInfo.
                delNoteProv.SetEmptySerialNumbers(itemInfosCache, ref currentLineInfo);

                int baseDocType = (int)currentLineInfo.BaseType;
                DocumentLineRef newDocumentLineRef = new DocumentLineRef(baseDocType.ToString(),
                    currentLineInfo.BaseEntry ?? -1, currentLineInfo.BaseLine ?? -1);

                // Only the first QuantityPerUom per base line is used for packing.
                if (!listOfReferencedOriginalQuantities.ContainsKey(newDocumentLineRef))
                {
                    listOfReferencedOriginalQuantities.Add(newDocumentLineRef, currentLineInfo.QuantityPerUom);
                }

                // A UoM entry is looked up only for items with a UoM group. -1 means none.
                if (itemInfosCache[currentLineInfo.ItemCode].UomGroupEntry != -1
                        && !listOfUoMEntries.ContainsKey(newDocumentLineRef))
                    listOfUoMEntries.Add(newDocumentLineRef, uomProv.GetUomEntryOfUomCode(currentLineInfo.Uom));

                // Adds the line to the XML line list with its batch and serial rows, updating the
                // serial, reason-code and kit dictionaries through ref. The returned row carries
                // the delivery line number.
                var newLine = DocumentInfoHelper.AddDocumentLineInfoToBOMBO(currentLineInfo,
                    15, 
                    salesDeliveryNotes.BO.Document_Lines,
                    salesDeliveryNotes.BO.BatchNumbers, 
                    salesDeliveryNotes.BO.SerialNumbers,
                    delNoteProv.Connection, itemInfosCache,
                    ref listOfSerialNumbersMappedByPickListAndSalesOrder, ref listOfReasonCodes, ref kitBomLinesInfo, true);

                // Link rows are matched to this line by base type, entry and line, with -1 for a
                // missing entry or line, the same way they were keyed when collected.
                var sourceDocWeAreTaking = linkDeliveryLinePickListLineList.Where(w =>
                        w.BaseLineRef.DocType == ((int)currentLineInfo.BaseType).ToString()
                        && w.BaseLineRef.DocEntry == (currentLineInfo.BaseEntry ?? -1)
                        && w.BaseLineRef.LineNum == (currentLineInfo.BaseLine ?? -1))
                    .ToList();

                // All link rows for this base line get the created line number. This assumes one
                // delivery line per base line reference.
                foreach (LinkDeliveryPickList sourceDocument in sourceDocWeAreTaking)
                {
                    sourceDocument.SboDeliveryLineNum = (int)newLine.LineNum;
                }

                // Only catch-weight lines priced by item weight get their price recalculated, and
                // each line number is taken once.
                if (itemInfosCache[currentLineInfo.ItemCode].IsCatchWeightItem && itemInfosCache[currentLineInfo.ItemCode].CatchWeightPriceCalculationForSales == TordeniaCatchWeightPriceCalculation.PriceByWeight && !kitBomLinesDict.ContainsKey((int)newLine.LineNum))
                {
                    // Each line number is added once. The dictionary holds the XML row itself, so
                    // the recalculated price is written straight into the document.
                    kitBomLinesDict.Add((int)newLine.LineNum, newLine);
                }
            }

            if (expenseType != null)
            {
                IAdditionalExpensesGenerator additionalExpensesGenerator = (IAdditionalExpensesGenerator)Activator.CreateInstance(expenseType);
                additionalExpensesGenerator.Connection = base.Connection;
                // Expenses are generated on the XML lists: header expenses and per-line expenses
                // derived from the delivery lines.
                additionalExpensesGenerator.GenerateAdditionalExpensesForSalesDelivery(salesDeliveryNotes.BO.Document_Lines, salesDeliveryNotes.BO.DocumentsAdditionalExpenses, salesDeliveryNotes.BO.Document_LinesAdditionalExpenses);
            }

            // Prices are recalculated after additional expenses and before header, packing and
            // returnables are filled.
            if (kitBomLinesDict.Count > 0)
            {
                SetCatchWeightPrice(kitBomLinesDict, listOfUnitPriceByBaseRef, itemInfosCache);
            }

            FillHeadAndTextLinesAndPackages(deliveryHeaderData, copyTextLines, delNote, salesDeliveryNotes.BO.Document_Lines,
                salesDeliveryNotes.BO.Document_SpecialLines, salesDeliveryNotes.BO.DocumentPackages,
                salesDeliveryNotes.BO.DocumentPackageItems,
                salesDeliveryNotes.BO.AddressExtension,
                delNoteProv, itemInfosCache, fillPackingInfo, listOfReferencedOriginalQuantities, listOfUoMEntries);

            var authorisationGetter = SboConnection;
            SboDocumentHelper.AddReturnableItemsToDocument<TordeniaSalesDeliveryNote>(authorisationGetter, delNote, salesDeliveryNotes.BO.Document_Lines, itemInfosCache);

            delNoteProv.FillSalesEmployeeInDeliveryLines(salesDeliveryNotes.BO.Document_Lines,
                salesDeliveryNotes.BO.Document_SpecialLines);

            int newDocEntry;
            DocumentRef docRef;

            // Adds the XML document and appends its reference. newDocEntry and docRef feed the
            // link writes below.
            AddSalesDeliveryNote(salesDeliveryDocRefs, salesDeliveryNotes, delNoteProv, out newDocEntry, out docRef);

            AddSerialNumberLinks(seldProv, senuProv, listOfSerialNumbersMappedByPickListAndSalesOrder, newDocEntry, docRef);

            // Link records get the delivery entry and the line numbers set in the loop above.
            UpdateLinksBetweenDeliveryLinesAndPickListLines(linkProv, linkDeliveryLinePickListLineList, docRef);
            // The transaction notification is called after the links are written, for the new
            // document entry.
            delNoteProv.CallTransactionNotificationForProcessing(newDocEntry);
        }

        /// <summary>
        /// Adds the XML delivery and returns its entry and reference through out parameters, also
        /// appending the reference to the caller's list.
        /// </summary>
        private static void AddSalesDeliveryNote(List<DocumentRef> salesDeliveryDocRefs, TordeniaXmlSalesDeliveryNote delNote,
                                                 TordeniaSalesDeliveryNoteProvider delNoteProv, out int newDocEntry, out DocumentRef docRef)
        {
            // "15" is used both as the document type for the XML add and in the returned
            // reference. It is also passed as the target type at line 1215.
            string docType = SboObjectTypes.SalesDelivery;
            // AddBOXml gets the header, the lines, the document type and the container's Serialize
            // method, and returns the new entry as text.
            string deliveryNoteEntry = delNoteProv.AddBOXml(delNote.BO.Head, delNote.BO.Document_Lines, docType, 
                                                            delNote.Serialize);

            // Convert.ToInt32 throws FormatException when the returned entry is not a number.
            newDocEntry = Convert.ToInt32(deliveryNoteEntry);
            docRef = new DocumentRef(docType, newDocEntry);

            salesDeliveryDocRefs.Add(docRef);
        }

        /// <summary>
        /// Fills an XML delivery before it is added. Header data and address info are always
        /// applied; text lines and packing info only when switched on. Packing uses the
        /// QuantityPerUom and UoM entries per base line.
        /// </summary>
        private static void FillHeadAndTextLinesAndPackages(TordeniaDictionary<string, object> deliveryHeaderData, bool copyTextLines, 
                                                            TordeniaBOMBODocumentRow delNote,
                                                            List<TordeniaBOMBODocumentLinesRow> delNoteLines,
                                                            List<TordeniaBOMBODocumentSpecialLinesRow> delNoteSpecialLines,
                                                            List<TordeniaBOMBODocumentPackagesRow> delNotePackages,
                                                            List<TordeniaBOMBODocumentPackageItemsRow> delNotePackageItems,
                                                            List<TordeniaBOMBODocumentAddressExtensionsRow> delNoteAddresses,
                                                            TordeniaSalesDeliveryNoteProvider delNoteProv, 
                                                            TordeniaDictionary<string, TordeniaItemInfo> itemInfosCache,
                                                            bool fillPackingInfo,
                                                            TordeniaDictionary<DocumentLineRef, double> listOfQuantityPerUom,
                                                            TordeniaDictionary<DocumentLineRef, long> listOfUoMEntry)
        {
            AddDeliveryHeadInfo(deliveryHeaderData, delNote);

            delNoteProv.FillSBOAddressInfo(delNote, delNoteLines, delNoteAddresses);

            if (copyTextLines)
            {
                delNoteProv.AddTextLinesToDocument(delNote, delNoteLines, delNoteSpecialLines);
            }

            if (fillPackingInfo)
            {
                delNoteProv.FillSBOPackingInfo(delNote, delNoteLines, delNotePackages, delNotePackageItems, 
                    listOfQuantityPerUom, listOfUoMEntry, itemInfosCache);
            }
        }

        /// <summary>
        /// Bulk-path counterpart working on a business object: header data, optional text lines and
        /// packing info, then AddBO and the reference appended to the caller's list.
        /// </summary>
        private static void FillHeadAndTextLinesAndPackagesAndAddDeliveryNote(List<DocumentRef> salesDeliveryDocRefs, TordeniaDictionary<string, object> deliveryHeaderData, bool copyTextLines,
                                                            TordeniaSalesDeliveryNote delNote, TordeniaSalesDeliveryNoteProvider delNoteProv,
                                                            TordeniaDictionary<string, TordeniaItemInfo> itemInfosCache, bool fillPackingInfo, TordeniaDictionary<DocumentLineRef, double> listOfQuantityPerUom,
                                                            out int newDocEntry, out DocumentRef docRef)
        {
            // Header data was already applied for every placed line; this applies it once more
            // right before the add.
            AddDeliveryHeadInfo(deliveryHeaderData, delNote);

            if (copyTextLines)
            {
                delNoteProv.AddTextLinesToDocument(delNote);
            }

            if (fillPackingInfo)
            {
                delNoteProv.FillSBOPackingInfo(delNote, listOfQuantityPerUom);
            }

            // AddBO returns the new entry, which is converted to int for the out parameter and the
            // reference.
            newDocEntry = Convert.ToInt32(delNoteProv.AddBO(delNote, itemInfosCache));
            docRef = new DocumentRef(SboObjectTypes.SalesDelivery, newDocEntry);

            salesDeliveryDocRefs.Add(docRef);
        }

        /// <summary>
        /// Shipping-document overload, used by AddTordeniaSalesDelivery. A null dictionary leaves
        /// the document unchanged.
        /// </summary>
        private static void AddDeliveryHeadInfo(TordeniaDictionary<string, object> deliveryHeaderData, TordeniaSalesShipping delNote)
        {
            if (deliveryHeaderData != null)
            {
                object val;
                // Only these four keys are used for a shipping document. Other header data is
                // ignored here, and null values are skipped as on a delivery.
                if (deliveryHeaderData.TryGetValue("TrackNo", out val) && val != null)
                {
                    delNote.TrackNo = val.ToString();
                }

                if (deliveryHeaderData.TryGetValue("U_TORDENIA_LIPL", out val) && val != null)
                {
                    delNote.LicensePlate = val.ToString();
                }

                if (deliveryHeaderData.TryGetValue("U_TORDENIA_DRNA", out val) && val != null)
                {
                    delNote.DriverName = val.ToString();
                }

                if (deliveryHeaderData.TryGetValue("U_TORDENIA_TRNR", out val) && val != null)
                {
                    delNote.TrailerNumber = val.ToString();
                }
            }
        }

        /// <summary>
        /// XML header overload, used by FillHeadAndTextLinesAndPackages. A null dictionary leaves
        /// the header unchanged.
        /// </summary>
        private static void AddDeliveryHeadInfo(TordeniaDictionary<string, object> deliveryHeaderData, TordeniaBOMBODocumentRow delNote)
        {
            if (deliveryHeaderData != null)
            {
                foreach (KeyValuePair<string, object> item in deliveryHeaderData)
                {
                    if (item.Value != null)
                    {
                        // TrackNo is mapped to the TrackingNumber property. Every other key is
                        // written as a field of the same name, so keys must be valid field names.
                        if (item.Key == "TrackNo")
                        {
                            delNote.TrackingNumber = Convert.ToString(item.Value);
                        }
                        else
                        {
                            delNote[item.Key] = item.Value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Business-object overload used by the bulk path, called once per placed line and once
        /// before the add.
        /// </summary>
        private static void AddDeliveryHeadInfo(TordeniaDictionary<string, object> deliveryHeaderData, TordeniaSalesDeliveryNote delNote)
        {
            if (deliveryHeaderData != null)
            {
                foreach (KeyValuePair<string, object> item in deliveryHeaderData)
                {
                    if (item.Value != null)
                    {
                        // Every key with a value is written as a field of the same name. Null
                        // values are skipped and leave the field unchanged.
                        delNote[item.Key] = item.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Adds every pending component as an unpicked line unless its base line is already in the
        /// delivery, then empties the pending set and resets the last component. It is called when
        /// a new sales line key starts and when a delivery is flushed.
        /// </summary>
        private void AddDeliveryLinesForNotPickedComponents(DocumentInfo delNote, TordeniaDictionary<string, DocumentLineRef> currentSalesItemComponentToAdd,
                                                            ref KeyValuePair<string, DocumentLineRef> currentSalesItemLastComponent, string warehouseCode, 
                                                            TordeniaDictionary<string, TordeniaItemInfo> itemInfosCache)
        {
            if (currentSalesItemComponentToAdd.Count > 0)
            {
                foreach (KeyValuePair<string, DocumentLineRef> kv in currentSalesItemComponentToAdd)
                {
                    AddLineIfNotInDelivery(delNote, warehouseCode, itemInfosCache, kv);
                }

                currentSalesItemComponentToAdd.Clear();
                currentSalesItemLastComponent = new KeyValuePair<string, DocumentLineRef>();
            }
        }

        /// <summary>
        /// Adds the component only when no line in the delivery has the same base reference, so a
        /// line with another item code on that base line also counts as present.
        /// </summary>
        private void AddLineIfNotInDelivery(DocumentInfo delNote, string warehouseCode, TordeniaDictionary<string, TordeniaItemInfo> itemInfosCache,
                                            KeyValuePair<string, DocumentLineRef> kv)
        {
            bool alreadyAdded = false;
            foreach (DocumentLineInfo line in delNote.DocumentLines)
            {
                // A pending component counts as present when any line has the same base type,
                // entry and line. Its item and quantity are not compared.
                if (((int)line.BaseType) == (string.IsNullOrEmpty(kv.Value.DocType) ? -1 : Convert.ToInt32(kv.Value.DocType)) &&
                    line.BaseEntry == kv.Value.DocEntry &&
                    line.BaseLine == kv.Value.LineNum)
                {
                    alreadyAdded = true;
                    break;
                }
            }

            if (!alreadyAdded)
            {
                AddNewDeliveryLine(delNote, warehouseCode, itemInfosCache, kv);
            }
        }

        /// <summary>
        /// Builds an unpicked component line from the pending entry: base reference, item code from
        /// the key, the given warehouse and the item's inventory UoM.
        /// </summary>
        private void AddNewDeliveryLine(DocumentInfo delNote, string warehouseCode, TordeniaDictionary<string, TordeniaItemInfo> itemInfosCache,
                                        KeyValuePair<string, DocumentLineRef> kv)
        {
            var delNoteLineComponent = new DocumentLineInfo();

            delNoteLineComponent.BaseType = (SboLinkDocumentType)(string.IsNullOrEmpty(kv.Value.DocType) ? -1 : Convert.ToInt32(kv.Value.DocType));
            delNoteLineComponent.BaseEntry = kv.Value.DocEntry;
            delNoteLineComponent.BaseLine = kv.Value.LineNum;

            // The item code is the part of the key before '|'.
            delNoteLineComponent.ItemCode = kv.Key.Split('|')[0];
            delNoteLineComponent.WarehouseCode = warehouseCode;
            // Unpicked components without a stored quantity are added with quantity 0 and
            // QuantityPerUom 1.
            delNoteLineComponent.Quantity = kv.Value.InventoryQuantity.HasValue ? Convert.ToDouble(kv.Value.InventoryQuantity) : 0;
            delNoteLineComponent.QuantityPerUom = 1;
            if (!itemInfosCache.ContainsKey(delNoteLineComponent.ItemCode))
            {
                TordeniaItemAllConnectionsProvider itemInfoProv = new TordeniaItemAllConnectionsProvider(Connection);
                s_log.WarnFormat("Sales delivery creation: Item with code {0} was not in the item info dictionary ...", delNoteLineComponent.ItemCode);
                itemInfosCache.Add(delNoteLineComponent.ItemCode, itemInfoProv.GetCachedItemInfo(delNoteLineComponent.ItemCode));
            }
            // This throws if no cache entry has a matching ItemCode, because Value is then null.
            delNoteLineComponent.Uom = itemInfosCache.FirstOrDefault(kvp => kvp.Value.ItemCode == delNoteLineComponent.ItemCode).Value.InventoryUom;

            delNote.DocumentLines.Add(delNoteLineComponent);
        }

        /// <summary>
        /// Writes one link record per serial number and line number to the new document, then
        /// reports all distinct serial numbers in one SerialNumbersAdded call. A null or empty map
        /// does nothing.
        /// </summary>
        public static void AddSerialNumberLinks(TordeniaSerialNumberLinkToDocumentProvider seldProv, TordeniaSerialNumberProvider senuProv,
                                                TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> listOfSerialNumbersByLineNums, 
                                                int newDocEntry, DocumentRef docRef)
        {
            if (listOfSerialNumbersByLineNums != null && listOfSerialNumbersByLineNums.Count > 0)
            {
                Collection<string> allSerialNumbers = new Collection<string>();
                foreach (KeyValuePair<int, TordeniaDictionary<string, SerialNumberDetails>> keyValuePair in listOfSerialNumbersByLineNums)
                {
                    foreach (KeyValuePair<string, SerialNumberDetails> kv in keyValuePair.Value)
                    {
                        // Each link record is a new business object that is disposed after AddBO.
                        using (TordeniaSerialNumberLinkToDocument sndToDoc = seldProv.GetNewBO())
                        {
                            sndToDoc.BaseEntry = newDocEntry;
                            sndToDoc.BaseLine = keyValuePair.Key;
                            sndToDoc.BaseType = docRef.DocType;

                            sndToDoc.SerialKey = kv.Value.TordeniaInternalKey;

                            seldProv.AddBO(sndToDoc);

                            // Each serial number is reported once even when it is linked to
                            // several lines.
                            if (!allSerialNumbers.Contains(kv.Key))
                            {
                                allSerialNumbers.Add(kv.Key);
                            }
                        }
                    }
                }

                senuProv.SerialNumbersAdded(allSerialNumbers, docRef);
            }
        }

        /// <summary>
        /// Builds one link object per collected row and sends them all in a single update call. The
        /// document type decides which pair of columns gets the entry and line number: shipping
        /// columns for TORDENIA_SSHH, delivery columns otherwise.
        /// </summary>
        private static void UpdateLinksBetweenDeliveryLinesAndPickListLines(TordeniaLinkSalesDeliveryNoteLinePickListLineProvider linkProv, List<LinkDeliveryPickList> linkDeliveryLinePickListLineList, DocumentRef docRef)
        {
            // There is one link per collected row. Each one updates an existing link record by its
            // DLPLKey.
            TordeniaLinkSalesDeliveryNoteLinePickListLine[] links = new TordeniaLinkSalesDeliveryNoteLinePickListLine[linkDeliveryLinePickListLineList.Count];
            for (int i = 0; i < linkDeliveryLinePickListLineList.Count; i++)
            {
                links[i] = new TordeniaLinkSalesDeliveryNoteLinePickListLine();

                links[i].PickListLineDocEntry = linkDeliveryLinePickListLineList[i].PickListDocEntry;
                links[i].PickListLineLineNum = linkDeliveryLinePickListLineList[i].PickListLineNum;

                links[i].MoveLineDocEntry = linkDeliveryLinePickListLineList[i].MoveDocEntry;
                links[i].MoveLineLineNum = linkDeliveryLinePickListLineList[i].MoveLineNum;

                if (docRef.DocType == "TORDENIA_SSHH")
                {
                    links[i].TordeniaSalesShippingDocEntry = docRef.DocEntry;
                    links[i].TordeniaSalesShippingLineNum = linkDeliveryLinePickListLineList[i].TordeniaDeliveryLineNum;
                }
                else
                {
                    links[i].SalesDeliveryNoteLineDocEntry = docRef.DocEntry;
                    links[i].SalesDeliveryNoteLineLineNum = linkDeliveryLinePickListLineList[i].SboDeliveryLineNum;
                }

                // InternalKey is set to the row's DLPLKey, which identifies the existing link
                // record that gets updated.
                links[i].InternalKey = linkDeliveryLinePickListLineList[i].DLPLKey;
            }

            if (docRef.DocType == "TORDENIA_SSHH")
            {
                linkProv.UpdateSalesShippingLinkUsingDLPLKey(links);
            }
            else
            {
                linkProv.UpdateSalesDeliveryLinkUsingDLPLKey(links);
            }
        }

        /// <summary>
        /// Recalculates unit prices of catch-weight lines priced by weight. It uses the stored
        /// source unit price, the item's default weight per piece and the summed second-UoM
        /// quantities.
        /// </summary>
        private static void SetCatchWeightPrice(TordeniaDictionary<int, TordeniaBOMBODocumentLinesRow> listOfLines, TordeniaDictionary<DocumentLineRef, double> listOfUnitPriceByBaseLineRef, TordeniaDictionary<string, TordeniaItemInfo> itemInfosCache)
        {
            foreach (TordeniaBOMBODocumentLinesRow lines in listOfLines.Values)
            {
                // Only sales-order-based lines with second-UoM quantities are repriced. Those
                // quantities are '|'-separated and parsed with invariant culture.
                if (!string.IsNullOrEmpty(lines.TordeniaQuantityUOM2) && lines.BaseType == (int)SboLinkDocumentType.SalesOrder)
                {
                    // For example, "1.4|1.6" sums to 3.0. A part that is not a number, including
                    // an empty one, throws FormatException.
                    string[] uom2s = lines.TordeniaQuantityUOM2.Split('|');

                    double sumOfUom2s = 0;
                    foreach (string uom2 in uom2s)
                    {
                        sumOfUom2s += Convert.ToDouble(uom2, CultureInfo.InvariantCulture);
                    }

                    int sourceDepth = (int)lines.BaseType;
                    // The key must match the one used when prices were stored: numeric base type,
                    // entry and line.
                    DocumentLineRef newDocumentLineRef = new DocumentLineRef(sourceDepth.ToString(), (int)lines.BaseEntry, (int)lines.BaseLine);
                    // This throws if no unit price was stored for the base line.
                    double sourceUnitPrice = listOfUnitPriceByBaseLineRef[newDocumentLineRef];

                    // The price is the source price per piece converted to price per weight, times
                    // the total weight, divided by the quantity. For example, 10 / 0.5 × 3.0 / 2 =
                    // 30. A quantity of 0 or a default weight of 0 gives an infinite or NaN price.
                    lines.UnitPrice = (sourceUnitPrice / itemInfosCache[lines.ItemCode].DefaultWeightForPiece * sumOfUom2s) / lines.Quantity;
                }
            }
        }

        /// <summary>
        /// Pick-list overload. It copies the accumulated quantities into a plain key-to-quantity
        /// map, then asks GetCorrectSalesItemQuantity once per distinct kit line, passing its base
        /// entry, line, type and item code.
        /// </summary>
        private void SetCorrectSalesItemQuantity(TordeniaDictionary<string, KeyValuePair<DocumentLineInfo, double>> itemLineSalesItemQuantities,
            TordeniaDictionary<string, TordeniaItemInfo> itemInfosCache)
        {
            TordeniaDictionary<string, double> keyQuantityPairs = new TordeniaDictionary<string, double>();
            // keyQuantityPairs gets exactly the input's keys, so Add cannot meet a duplicate.
            itemLineSalesItemQuantities.ToList().ForEach(item => keyQuantityPairs.Add(item.Key, item.Value.Value));

            // The HashSet removes duplicate lines, so each kit line is corrected once even when
            // several keys point at it.
            var itemsFromItemLineSalesItemQuantities = new HashSet<DocumentLineInfo>(
                itemLineSalesItemQuantities.Values
                    .ToList() // Convert to List<KeyValuePair<DocumentLineInfo, double>>
                    .Select(salesItemQuantity => salesItemQuantity.Key)
            );

            foreach (DocumentLineInfo item in itemsFromItemLineSalesItemQuantities)
            {
                var setQuantity = GetCorrectSalesItemQuantity(keyQuantityPairs, itemInfosCache,
                    item.BaseEntry ?? -1, item.BaseLine ?? -1, ((int)item.BaseType).ToString(), item.ItemCode);

                // double.MaxValue means no correct quantity was found, and the line keeps its
                // current value.
                if (setQuantity != double.MaxValue)
                {
                    item.Quantity = setQuantity;
                }
            }
        }

        /// <summary>
        /// Bulk-path overload with the same steps, working on delivery business object lines
        /// instead of DocumentInfo lines.
        /// </summary>
        private void SetCorrectSalesItemQuantity(TordeniaDictionary<string, KeyValuePair<TordeniaSalesDeliveryNoteLine, double>> itemLineSalesItemQuantities,
            TordeniaDictionary<string, TordeniaItemInfo> itemInfosCache)
        {
            TordeniaDictionary<string, double> keyQuantityPairs = new TordeniaDictionary<string, double>();
            itemLineSalesItemQuantities.ToList().ForEach(item => keyQuantityPairs.Add(item.Key, item.Value.Value));

            var itemsFromItemLineSalesItemQuantities = new HashSet<TordeniaSalesDeliveryNoteLine>(
                itemLineSalesItemQuantities.Values
                    .ToList() // Convert to List<KeyValuePair<TordeniaSalesDeliveryNoteLine, double>>
                    .Select(salesItemQuantity => salesItemQuantity.Key)
            );

            foreach (TordeniaSalesDeliveryNoteLine item in itemsFromItemLineSalesItemQuantities)
            {
                var setQuantity = GetCorrectSalesItemQuantity(keyQuantityPairs, itemInfosCache,
                    item.BaseEntry, item.BaseLine, ((int)item.BaseType).ToString(), item.ItemCode);

                if (setQuantity != double.MaxValue)
                {
                    item.Quantity = setQuantity;
                    // TordeniaQuantity is cleared so it does not disagree with the corrected Quantity.
                    item.TordeniaQuantity = "";
                }
            }
        }

        /// <summary>
        /// Chooses the key that decides which items share a delivery: the document entry as text
        /// when not grouping, and the card code otherwise.
        /// </summary>
        private static string GetDictionaryKey(BulkShipItemInfo addItem, bool groupSalesOrderOn1Delivery)
        {
            if (!groupSalesOrderOn1Delivery)
            {
                // This throws if DocEntry is null.
                return addItem.DocEntry.Value.ToString();
            }
            else
            {
                return addItem.CardCode;
            }
        }

        /// <summary>
        /// Route entry point. When the proof-of-delivery query returns any row, only the route is
        /// updated and queued, and its reference is returned. Otherwise all pick lists of the route
        /// go through the pick-list path, retried on deadlock or timeout, and the route is updated
        /// afterwards.
        /// </summary>
        protected override void AddSalesDeliveryNoteFromRoute(TordeniaDictionary<string, TordeniaParameterValue> parameters, int routeEntry,
            ReasonInfo reasonInfo, List<DocumentRef> salesDeliveryDocRefs,
            TordeniaDictionary<string, object> deliveryHeaderData, DateTime? returnDate,
            bool throwException, ref List<Exception> listOfErrors)
        {
            bool hasAtLeastOnePickListLineBeingUsedElsewhere = false;
            TordeniaRouteProvider routeProv = new TordeniaRouteProvider(Connection);

            // Despite the variable's name, the query asks for proof-of-delivery pending data of
            // this route.
            string sqlGetNewGoodsReceives = SboCommands.GetQueryGetPODPendingRoute(routeEntry, Connection.DbTool);

            using (ISboRecordset recSet = SboRecordsetHelper.RunQuery(s_log, sqlGetNewGoodsReceives, Connection))
            {
                // If any row is returned, no deliveries are created. The route is only updated and
                // queued for proof-of-delivery processing.
                if (!recSet.EoF)
                {
                    hasAtLeastOnePickListLineBeingUsedElsewhere = true;
                }
            }

            if (!hasAtLeastOnePickListLineBeingUsedElsewhere)
            {
                // The pick list entries are copied once into a new collection, which every retry
                // passes again.
                Collection<int> listOfPickListEntriesOfRouteWeNeedToBePickedUp = new Collection<int>(routeProv.GetPickListEntriesForRoute(routeEntry));

                int i = 0;
                while (true)
                {
                    try
                    {
                        // reasonInfo is passed as null, so the pick lists get no reason codes; the
                        // route receives them in UpdateRoute instead.
                        AddSalesDeliveryNoteFromPickList(parameters, listOfPickListEntriesOfRouteWeNeedToBePickedUp, null, salesDeliveryDocRefs, deliveryHeaderData, returnDate, throwException, ref listOfErrors);
                        break;
                    }
                    catch (Exception updateRouteException)
                    {
                        // Deadlocks and timeouts are retried up to 3 times, so 4 attempts in all.
                        // Each attempt repeats the whole pick list run.
                        if (ExceptionsHelper.IsErrorDeadlockOrTimeout(updateRouteException) && i < 3)
                        {
                            i++;
                            continue;
                        }
                        else
                        {
                            // The log message names the first pick list entry, or 0 when the route
                            // has none.
                            s_log.Error(string.Format("AddSalesDeliveryNoteFromRoute( PLHE {0}, ... ) failed", listOfPickListEntriesOfRouteWeNeedToBePickedUp.Count > 0 ? listOfPickListEntriesOfRouteWeNeedToBePickedUp[0] : 0), updateRouteException);

                            if (throwException)
                            {
                                // Rethrows with the original stack trace, and the route is then
                                // not updated.
                                throw;
                            }
                            else
                            {
                                if (listOfErrors == null)
                                {
                                    listOfErrors = new List<Exception>();
                                }

                                listOfErrors.Add(updateRouteException);
                            }
                            // Leaves the retry loop after recording the error. The route update
                            // below is then skipped because listOfErrors is no longer empty.
                            break;
                        }
                    }
                }
                // The route is not updated when listOfErrors already held errors from the caller,
                // even if this route succeeded.
                if (listOfErrors == null || listOfErrors.Count == 0)
                {
                    // The route update runs in a scope of its own, after the pick-list call's
                    // scopes have completed.
                    using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        Connection.EnlistTransaction(Transaction.Current);

                        UpdateRoute(routeProv, routeEntry, reasonInfo);

                        ts.Complete();
                    }
                }
            }
            else
            {
                using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
                {
                    Connection.EnlistTransaction(Transaction.Current);

                    UpdateRoute(routeProv, routeEntry, reasonInfo);

                    // The route's reference is returned in place of delivery references.
                    var docRef = new DocumentRef("TORDENIA_RTHE", routeEntry);
                    salesDeliveryDocRefs.Add(docRef);

                    TordeniaNotificationQueueProvider NotQProv = new TordeniaNotificationQueueProvider(Connection);

                    // Queues the route for the POD_RTHE notification with action Add, keyed by the
                    // route entry as text.
                    NotQProv.Enqueue(TordeniaNotificationQueueAction.Add, "POD_RTHE", docRef.DocEntry.ToString(), TordeniaNotificationQueueSource.BusinessObjectProvider, "");

                    ts.Complete();
                }
            }
        }

        /// <summary>
        /// Loads the route and saves it once, when a reason was given or when a pending
        /// proof-of-delivery route is closed. A missing route is skipped.
        /// </summary>
        private static void UpdateRoute(TordeniaRouteProvider routeProv, int routeEntry, ReasonInfo reasonInfo)
        {
            using (TordeniaRoute route = routeProv.GetBO(routeEntry, true))
            {
                if (route != null)
                {
                    bool routeUpdated = false;

                    if (reasonInfo != null)
                    {
                        if (!string.IsNullOrEmpty(reasonInfo.ReasonCode))
                        {
                            route.ReasonCodeNotFullShipping = reasonInfo.ReasonCode;
                            routeUpdated = true;
                        }

                        if (!string.IsNullOrEmpty(reasonInfo.ReasonFreeText))
                        {
                            route.ReasonFreeTextNotFullShipping = reasonInfo.ReasonFreeText;
                            routeUpdated = true;
                        }
                    }

                    // A proof-of-delivery route with some goods received is marked as all goods
                    // received.
                    if (route.RouteStatus == TordeniaRouteStatus.PODPending && route.IsPOD)
                    {
                        route.RouteStatus = TordeniaRouteStatus.Closed;
                        routeUpdated = true;
                    }

                    if (routeUpdated)
                    {
                        routeProv.UpdateBO(route, true, false);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Nested IDs type derived from the base generator's IDsBase, with only a public
        /// parameterless constructor.
        /// </summary>
        public class IDs : Fensanix.Sbo.Logex.Data.Common.Generators.SalesDeliveryNoteGenerators.CombinedSalesDeliveryNoteForMultipleSalesOrdersGeneratorBase.IDsBase
        {
            #region Constructors

            public IDs() { }

            #endregion
        }

        /// <summary>
        /// String constants General, Shipping and Grouping, reachable through this nested static
        /// class.
        /// </summary>
        public static class Grouping {
            public const string GENERAL = "General";
            public const string SHIPPING = "Shipping";
            public const string GROUPING = "Grouping";
        }
    }
}
