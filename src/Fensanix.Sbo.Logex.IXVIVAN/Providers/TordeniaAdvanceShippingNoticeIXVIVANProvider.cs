/*
 * Creates purchase delivery notes from received logistic units and manages advance shipping notice
 * (ASN) lines, on top of the generic internal-key provider for
 * TordeniaAdvanceShippingNoticeIXVIVAN. AddPurchaseDeliveryNoteListOfLogisticUnits runs the whole
 * receipt inside one transaction scope. It resolves or creates a logistic unit key per unit, gets
 * or creates item transactional info keys and serial number keys per item, and groups lines into
 * one document per business partner. It then saves each note and links its serials.
 * AddPurchaseDeliveryNoteListOfLogisticUnitsForASNReception wraps that path and closes the
 * matching open ASN lines once at least one note exists. Both return the saved note references
 * paired with the distinct logistic unit keys.
 */
namespace Fensanix.Sbo.Logex.IXVIVAN.Providers
{
    #region Imports

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    using Fensanix.Foundation;
    using Fensanix.Foundation.Collections;
    using Fensanix.Foundation.Data.Sbo;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
    using Fensanix.Foundation.Data.Sbo.DataObjects;
    using Fensanix.Foundation.Data.Sbo.Providers;
    using Fensanix.Foundation.Data.Sbo.Providers.Generics;
    using Fensanix.Foundation.Data.Sbo.Utilities;
    using Fensanix.Foundation.Data.SqlClient;
    using Fensanix.Foundation.Diagnostics;
    using Fensanix.Sbo.Logex.IXVIVAN.BusinessObjects.Definitions;
    using Fensanix.Sbo.Logex.IXVIVAN.DataObjects;
    using Fensanix.Sbo.Logex.Data;
    using Fensanix.Sbo.Logex.Data.BusinessObjects;
    using Fensanix.Sbo.Logex.Data.DataObjects;
    using Fensanix.Sbo.Logex.Data.Providers;
    using Fensanix.Sbo.Logex.Data.Utilities;
    using FensanixErrors = Fensanix.Sbo.Logex.Data.FensanixErrors;

 
    #endregion

    /// <summary>
    /// Maps TordeniaAdvanceShippingNoticeIXVIVAN
    /// </summary>
    public class TordeniaAdvanceShippingNoticeIXVIVANProvider : TordeniaDataInternalKeyProvider<TordeniaAdvanceShippingNoticeIXVIVAN>
    {
        /// <summary>
        /// Object type code used in three places: as the document type for serial number
        /// validation, in the DocumentRef of each saved note, and as BaseType on serial link
        /// records.
        /// </summary>
        private const string PurchaseDeliveryNoteObjectType = "20";

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public TordeniaAdvanceShippingNoticeIXVIVANProvider()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="conn"></param>
        public TordeniaAdvanceShippingNoticeIXVIVANProvider(TordeniaDbConnection conn)
        {
            // The parameterless constructor leaves Connection to the base class; this one sets it
            // so every provider created below shares the caller's connection.
            Connection = conn;
        }

        #endregion

        #region TordeniaDataDocKeyProvider<TordeniaAdvanceShippingNoticeIXVIVAN> members

        /// <summary>
        /// Returns new BO
        /// </summary>
        /// <returns></returns>
        public override TordeniaAdvanceShippingNoticeIXVIVAN GetNewBO()
        {
            // The base creates the object; only LineStatus is defaulted here, so every new ASN
            // line starts as Open.
            TordeniaAdvanceShippingNoticeIXVIVAN asn = base.GetNewBO();

            // default values
            asn.LineStatus = TordeniaDocumentLineStatus.Open;
            return asn;
        }



        /// <summary>
        /// Calls normal functional, on top of that runs event "after commit" for all transaction in which object is used
        /// </summary>
        /// <param name="bo"></param>
        public override string AddBO(TordeniaAdvanceShippingNoticeIXVIVAN bo)
        {
            string result;
            // Both the base add and the notification run inside one scope. If either throws,
            // Complete is never reached and the scope ends without being completed.
            using (var tr = TordeniaDbConnection.GetNewTransactionScope())
            {
                result = base.AddBO(bo);
                // Runs after the base add so the notification sees the record inside the same
                // transaction.
                RunTransactionNotification(bo, SboTransactionType.Add);
                tr.Complete();
            }

            // Returns whatever key string the base add produced.
            return result;
        }
        #endregion TordeniaDataDocKeyProvider<TordeniaAdvanceShippingNoticeIXVIVAN> members

        /// <summary>
        /// Receives logistic units against ASN lines for one supplier and group. The notes are
        /// created with reserveInvoicesAreAllowed false, and the ASN lines are closed only when at
        /// least one note was created. This method opens no scope of its own, so the inner method's
        /// scope has already completed before the close query runs.
        /// </summary>
        public KeyValuePair<Collection<DocumentRef>, Collection<int>> AddPurchaseDeliveryNoteListOfLogisticUnitsForASNReception(
            string cardCode,
            string locationCode,
            int groupById,
            Collection<LogisticUnitGoodsReceiptIXVIVAN> purchaseDeliveryNoteList)
        {
            KeyValuePair<Collection<DocumentRef>, Collection<int>> result = new KeyValuePair<Collection<DocumentRef>, Collection<int>>();
            // Built from SboConnection, while the ASN query and close below use this provider's
            // Connection.
            TordeniaPurchaseDeliveryNoteProvider purchaseDeliveryNoteProvider = new TordeniaPurchaseDeliveryNoteProvider(SboConnection);

            // Gets the ASNLines from groupById and cardCode
            List<TordeniaAdvanceShippingNoticeIXVIVAN> asn = new List<TordeniaAdvanceShippingNoticeIXVIVAN>();
            // Selects ASN lines whose UF2 column equals cardCode, whose GroupBy equals groupById
            // and whose LineStatus is "O", and which have a received quantity recorded. Each value
            // is escaped and formatted with the connection's culture before it is embedded in the
            // SQL text.
            string whereClause =
                $"{SqlCommandHelper.EscapeTableColumnName("TORDENIA_ASND", "UF2")} = {SqlCommandHelper.FormatAndEscapeColumnValue(cardCode, this.Connection.DbCultureInfo)} AND "
                + $"{SqlCommandHelper.EscapeTableColumnName("TORDENIA_ASND", "GroupBy")} = {SqlCommandHelper.FormatAndEscapeColumnValue(groupById, this.Connection.DbCultureInfo)} AND "
                + $"{SqlCommandHelper.EscapeTableColumnName("TORDENIA_ASND", "LineStatus")} = {SqlCommandHelper.FormatAndEscapeColumnValue("O", this.Connection.DbCultureInfo)} AND "
                + $"{SqlCommandHelper.EscapeTableColumnName("TORDENIA_ASND", "IXVIVAN_ReceivedQty")} is not null";
            // Matching ASN objects are appended to the asn list; an empty result leaves it empty
            // and nothing is closed later.
            this.GetBOsByWhereClause(typeof(TordeniaAdvanceShippingNoticeIXVIVAN), whereClause, "", false, asn);

            //Prepare Purchase delivery data
            result = this.AddPurchaseDeliveryNoteListOfLogisticUnits(cardCode, locationCode, purchaseDeliveryNoteList, false);

            // A null or empty note list means nothing was received, so the ASN lines stay open.
            // For example, an empty cardCode with no business partner grouping yields no documents
            // and skips the close.
            if (result.Key != null && result.Key.Count > 0)
            {
                if (asn.Count > 0)
                {
                    // The close command is built from the internal keys of all lines loaded above,
                    // together with the connection's SBO user key and database tool. It is then
                    // executed as a statement with no result set.
                    var closeASN = IXVIVAN.SboCommands.CloseASN(asn.Select(s => s.InternalKey).ToList(), Connection.InternalKeySboUser, Connection.DbTool);
                    SboRecordsetHelper.RunQueryNoReturn(s_log, closeASN, Connection);
                }
            }
            // The pair from the inner call is returned unchanged: Key holds the note references
            // and Value holds the logistic unit keys.
            return result;
        }

        /// <summary>
        /// Turns a list of logistic units into purchase delivery notes inside a single transaction
        /// scope, one note per business partner key. Logistic units, item transactional info
        /// records and serial numbers are created as needed. The result pairs the references of the
        /// saved notes with the distinct logistic unit keys that were used or created.
        /// </summary>
        public KeyValuePair<Collection<DocumentRef>, Collection<int>> AddPurchaseDeliveryNoteListOfLogisticUnits(string cardCode, string storageLocationCode, Collection<LogisticUnitGoodsReceiptIXVIVAN> logisticUnits, bool reserveInvoicesAreAllowed)
        {
            // The storage location is required because it is the default destination of every line
            // and the key for the warehouse lookup below.
            Foundation.Validate.IsNotNull(storageLocationCode, "StorageLocationCode");
            Collection<DocumentRef> purchaseDeliveryNoteDocRefs = new Collection<DocumentRef>();
            // Holds the key of the note most recently saved, so serial link records can point at
            // it.
            int alreadySavedPurchaseDeliveryNoteId = -1;
            // Distinct logistic unit keys, in first-seen order, returned as the Value of the
            // result pair.
            Collection<int> newLogisticUnitIDKeys = new Collection<int>();
            // Maps SSCC to logistic unit key, so later units in the same call that carry the same
            // SSCC reuse the key created for the first one.
            Dictionary<string, int> cacheAlreadyCreatedLogisticUnitIds = new Dictionary<string, int>();
            // Maps "item|batch1|batch2|yyyyMMdd" to an item transactional info key, so identical
            // item and batch combinations resolve to one record per call.
            Dictionary<string, int> cacheAlreadyCreatedItemTransInfo = new Dictionary<string, int>();
            Dictionary<string, double> itemInitialQuantitiesInOpenOrders = new Dictionary<string, double>();
            Dictionary<string, double?> cachedSerialNumberKeys = new Dictionary<string, double?>();

            // All records and notes below are written inside this scope. Complete is called only
            // after every note has been saved, so an exception part way through leaves the scope
            // uncompleted.
            using (var tr = TordeniaDbConnection.GetNewTransactionScope())
            {
                // Company settings decide below whether logistic carriers are redirected to a
                // dedicated storage location.
                TordeniaOseCompanyInfo companyInfo = new TordeniaOseCompanyProvider(SboConnection).GetCompanyInfo();
                var extensionProvider = new TordeniaExtensionProvider(Connection);
                var expensesCodeType = extensionProvider.GetTypeForExpense(companyInfo.AdditionalExpensesGeneratorCode);

                var tordeniaConvertorProvider = new TordeniaConvertorProvider(this.Connection);
                var purchaseDeliveryNoteProvider = new TordeniaPurchaseDeliveryNoteProvider(SboConnection);

                // The warehouse info for the storage location supplies the SBO warehouse code, the
                // internal warehouse code used for serials, and the carrier storage location.
                TordeniaOseWarehouseInfo tordeniaWarehouseInfo = new TordeniaOseProvider(Connection).GetTordeniaWarehouseInfo(storageLocationCode);
                TordeniaItemTransactionalPackagingTypeProvider tordeniaItemTransPackageTypeProvider = new TordeniaItemTransactionalPackagingTypeProvider(this.Connection);
                TordeniaItemTransactionalBatchAttributeProvider tordeniaItemTransBatchAttributeProvider = new TordeniaItemTransactionalBatchAttributeProvider(this.Connection);
                TordeniaItemTransactionalInfoProvider tordeniaItemTransInfoProvider = new TordeniaItemTransactionalInfoProvider(this.Connection);
                TordeniaSerialNumberProvider tordeniaSerialNumberProvider = new TordeniaSerialNumberProvider(this.Connection);
                TordeniaSerialNumberLinkToDocumentProvider tordeniaSerialNumberLinkToDocumentProvider = new TordeniaSerialNumberLinkToDocumentProvider(this.Connection);
  
                var itemProvider = new TordeniaItemAllConnectionsProvider(this.Connection);

                // One document per business partner key; lines from different logistic units for
                // the same partner accumulate in the same document.
                var tordeniaDocumentsWithWarehouseExport = new Dictionary<KeyValuePair<string, SboObjectType>, DocumentInfoIXVIVAN>();
                // Maps logistic unit key to SSCC, so GetSSCCByLUID runs at most once per key in
                // this call.
                var cacheLuIds = new Dictionary<int, string>();
                if (!string.IsNullOrEmpty(cardCode))
                {
                    var newDoc = new DocumentInfo();
                    newDoc.CardCode = cardCode;
                }
                string qualityStatusCode = null;
                var itemCodes = new Collection<string>();
                // Collects each item code once across all units, so item info is fetched in a
                // single batched call.
                foreach (LogisticUnitGoodsReceiptIXVIVAN lu in logisticUnits)
                {
                    foreach (var item in lu.ItemsOnLogisticUnit)
                    {
                        if (itemCodes.Contains(item.ItemCode))
                            continue;

                        itemCodes.Add(item.ItemCode);
                    }
                }

                // Every item code on every unit is in this lookup, so the indexer in the line loop
                // finds an entry for each item.
                var cachedItemInfos = itemProvider.GetCachedItemInfoInDictionary(itemCodes);


                var cachedItemChildNumberInInventoryUoms = new Dictionary<DocumentLineRef, double>();
                foreach (LogisticUnitGoodsReceiptIXVIVAN luInfo in logisticUnits)
                {
                    // A unit without its own ID but with an SSCC seen earlier in this call takes
                    // that earlier key. The key is written back onto the input object.
                    if (!string.IsNullOrEmpty(luInfo.SSCC) && cacheAlreadyCreatedLogisticUnitIds.ContainsKey(luInfo.SSCC))
                    {
                        luInfo.LogisticUnitId = cacheAlreadyCreatedLogisticUnitIds[luInfo.SSCC];
                    }

                    var tordeniaLogisticUnitIdentificationProvider = new TordeniaLogisticUnitIDProvider(Connection);
                    int? luKey = null;
                    // An existing ID is used as is and no new unit is created.
                    if (luInfo.LogisticUnitId != null)
                    {
                        luKey = luInfo.LogisticUnitId.Value;
                    }
                    else
                    {
                        // A new unit is created unless reception without an ID is allowed and
                        // neither an SSCC nor a supplier pallet number is given. For example,
                        // AllowReceptionWithoutLUID true with both empty leaves luKey null, and
                        // the items are received without a logistic unit.
                        if (luInfo.AllowReceptionWithoutLUID == false || !string.IsNullOrEmpty(luInfo.SSCC) || !string.IsNullOrEmpty(luInfo.SupplierPalletNumber))
                        {
                            // Without an SSCC the unit is generated from the supplier pallet
                            // number alone; with one, the SSCC is registered with it.
                            if (string.IsNullOrEmpty(luInfo.SSCC))
                            {
                                luKey = tordeniaLogisticUnitIdentificationProvider.GenerateNewLogisticUnit(luInfo.SupplierPalletNumber);
                            }
                            else
                            {
                                luKey = tordeniaLogisticUnitIdentificationProvider.NewLogisticUnitID(luInfo.SSCC, luInfo.SupplierPalletNumber);
                            }
                        }
                        // Only newly created units that have an SSCC are cached, because the cache
                        // is keyed by SSCC.
                        if (luKey != null && !string.IsNullOrEmpty(luInfo.SSCC) && cacheAlreadyCreatedLogisticUnitIds.ContainsKey(luInfo.SSCC) == false)
                        {
                            cacheAlreadyCreatedLogisticUnitIds.Add(luInfo.SSCC, luKey.Value);
                        }
                    }
                    if (luKey != null)
                    {
                        // Deduplicates the keys: two units sharing one SSCC add a single key.
                        if (newLogisticUnitIDKeys.Contains(luKey.Value) == false)
                            newLogisticUnitIDKeys.Add(luKey.Value);
                    }

                    string businessPartnerCode = null;

                    // fill Purchase Delivery Note document lines
                    foreach (LogisticUnitItemGoodReceiptIXVIVAN itemOnLogisticUnit in luInfo.ItemsOnLogisticUnit)
                    {
                        TordeniaItemInfo itemInfo = cachedItemInfos[itemOnLogisticUnit.ItemCode];

                        // Quality status is resolved per item and batch for this supplier, and
                        // itemInfo is passed by ref so the call may replace the local reference.
                        // The value is kept in qualityStatusCode and copied to the line below.
                        qualityStatusCode = itemProvider.GetQualityStatusCodeReception(itemOnLogisticUnit.ItemCode, itemOnLogisticUnit.BatchNumber1, cardCode, ref itemInfo);
                        // Destination precedence is the item's override location first, then the
                        // unit's specific location, then the storage location argument.
                        string locationCodeAndImplicitDestination = string.IsNullOrEmpty(itemOnLogisticUnit.OverrideLocationCode) ?
                            (string.IsNullOrEmpty(luInfo.SpecificLocationCode) ? storageLocationCode : luInfo.SpecificLocationCode) :
                            itemOnLogisticUnit.OverrideLocationCode;
                        // By default each line is received onto the unit's logistic unit key,
                        // which may be null.
                        int? implicitLogisticUnitDestination = luKey;
                        // A line is redirected in two cases, and both require carriers to be
                        // stored on one location. Either all carriers are moved there on reception
                        // and this item is a carrier, or the unit already targets the carrier
                        // location. The line then goes to the carrier location with no logistic
                        // unit and is not flagged as a carrier for the unit.
                        if ((companyInfo.MoveAllLogisticCarriersToStorLocOnReception && companyInfo.AreLogisticCarriersStoredOnOneLocation && itemOnLogisticUnit.IsLogisticCarrier) ||
                            (luInfo.SpecificLocationCode == tordeniaWarehouseInfo.StorageLocationCodeLogisticCarriers && companyInfo.AreLogisticCarriersStoredOnOneLocation))
                        {
                            // !!!
                            // HACK: if document should be moved to different location. 
                            // LU doesnt depend on location it is defined only on warehouse.
                            // So we need to create location independent LU and on location where we should move items we need to have LU of type LogisticCarrier assigned. 
                            locationCodeAndImplicitDestination = tordeniaWarehouseInfo.StorageLocationCodeLogisticCarriers;
                            implicitLogisticUnitDestination = null;
                            itemOnLogisticUnit.IsLogisticCarrierForLogisticUnit = false;
                        }

                        string sscc = null;
                        // An SSCC is attached only when the line has a destination unit, fetched
                        // once per key through cacheLuIds.
                        if (implicitLogisticUnitDestination != null)
                        {
                            if (cacheLuIds.ContainsKey(implicitLogisticUnitDestination.Value) == false)
                            {
                                cacheLuIds.Add(implicitLogisticUnitDestination.Value, tordeniaLogisticUnitIdentificationProvider.GetSSCCByLUID(implicitLogisticUnitDestination.Value));
                            }
                            sscc = cacheLuIds[implicitLogisticUnitDestination.Value];
                        }

                        // Starts from any transactional info key already carried on the input
                        // item. The blocks below only fill it when it is still null or when a
                        // cache hit replaces it.
                        int? itemTransInfoKey = itemOnLogisticUnit.ItriKey;

                        // when Item has batch attribute or is defined by packaging types -> we need ITRI info
                        if (itemOnLogisticUnit.ListOfPackagingTypes.Count > 0)
                        {
                            // Transactional info is needed only for items that track a batch
                            // number, a second batch number or a best-before date.
                            if (itemInfo.HasBatchnumber || itemInfo.HasSecondBatchNumber || itemInfo.HasBestBeforeDate)
                            {
                                // Cache key built from item, both batch numbers and date; a null
                                // batch or missing date becomes empty text. For example, item A1
                                // with batch B7 and no second batch or date gives "A1|B7||".
                                string cachedItemTransInfo = string.Format("{0}|{1}|{2}|{3}", itemOnLogisticUnit.ItemCode, itemOnLogisticUnit.BatchNumber1, itemOnLogisticUnit.BatchNumber2,
                                    itemOnLogisticUnit.BestBeforeDate.HasValue ? itemOnLogisticUnit.BestBeforeDate.Value.ToString("yyyyMMdd") : "");
                                // A record resolved earlier in this call for the same combination
                                // takes precedence over the key on the input item.
                                if (cacheAlreadyCreatedItemTransInfo.ContainsKey(cachedItemTransInfo))
                                {
                                    itemTransInfoKey = cacheAlreadyCreatedItemTransInfo[cachedItemTransInfo];
                                }
                                // Looks for an existing record before creating one, and caches it
                                // when found.
                                if (itemTransInfoKey == null) // if it was serial number then item trans info already exists. If serial number was not exists Item trans info was created in ValidateSerialNumber
                                {
                                    itemTransInfoKey = tordeniaItemTransInfoProvider.GetItemTransactionalInfoKey(itemOnLogisticUnit.ItemCode, itemOnLogisticUnit.BatchNumber1, itemOnLogisticUnit.BatchNumber2, itemOnLogisticUnit.BestBeforeDate);
                                    if (itemTransInfoKey != null)
                                    {
                                        cacheAlreadyCreatedItemTransInfo.Add(cachedItemTransInfo, itemTransInfoKey.Value);
                                    }
                                }
                                // Packaging type rows are written only when the record is created
                                // here; an existing record found above gets none added.
                                if (itemTransInfoKey == null) // madatory batch(or second batch, or bestbefore) and no serials and no item trans info -> we need to create it
                                {
                                    itemTransInfoKey = tordeniaItemTransInfoProvider.GetCreateItemTransactionalInfoKey(itemOnLogisticUnit.ItemCode, itemOnLogisticUnit.BatchNumber1, itemOnLogisticUnit.BatchNumber2, itemOnLogisticUnit.BestBeforeDate);
                                    if (itemTransInfoKey != null)
                                    {
                                        foreach (ItemTransactionalPackagingTypeInfo packagingTypeInfo in itemOnLogisticUnit.ListOfPackagingTypes)
                                        {
                                            using (var tordeniaItemTransPackageType = tordeniaItemTransPackageTypeProvider.GetNewBO())
                                            {
                                                tordeniaItemTransPackageType.ItemTransactionalInfoKey = itemTransInfoKey.Value;
                                                tordeniaItemTransPackageType.PackagingTypeCode = packagingTypeInfo.PackagingTypeCode;
                                                tordeniaItemTransPackageType.Quantity = packagingTypeInfo.Quantity;

                                                tordeniaItemTransPackageTypeProvider.AddBO(tordeniaItemTransPackageType);
                                            }
                                        }
                                        // Caching the new key lets later lines with the same
                                        // combination reuse it instead of creating another record.
                                        cacheAlreadyCreatedItemTransInfo.Add(cachedItemTransInfo, itemTransInfoKey.Value);
                                    }
                                }
                            }
                        }

                        // Same resolution order as the packaging block, for batch attributes. This
                        // block runs second, so when the packaging block has already cached a key
                        // for this combination it is taken from the cache here.
                        if (itemOnLogisticUnit.ListOfBatchAttributes.Count > 0)
                        {
                            if (itemInfo.HasBatchnumber || itemInfo.HasSecondBatchNumber || itemInfo.HasBestBeforeDate)
                            {
                                // Same cache key format as in the packaging block, so both blocks
                                // share entries.
                                string cachedItemTransInfo = string.Format("{0}|{1}|{2}|{3}", itemOnLogisticUnit.ItemCode, itemOnLogisticUnit.BatchNumber1, itemOnLogisticUnit.BatchNumber2,
                                    itemOnLogisticUnit.BestBeforeDate.HasValue ? itemOnLogisticUnit.BestBeforeDate.Value.ToString("yyyyMMdd") : "");
                                if (cacheAlreadyCreatedItemTransInfo.ContainsKey(cachedItemTransInfo))
                                {
                                    itemTransInfoKey = cacheAlreadyCreatedItemTransInfo[cachedItemTransInfo];
                                }
                                if (itemTransInfoKey == null) // if it was serial number then item trans info already exists. If serial number was not exists Item trans info was created in ValidateSerialNumber
                                {
                                    itemTransInfoKey = tordeniaItemTransInfoProvider.GetItemTransactionalInfoKey(itemOnLogisticUnit.ItemCode, itemOnLogisticUnit.BatchNumber1, itemOnLogisticUnit.BatchNumber2, itemOnLogisticUnit.BestBeforeDate);
                                    if (itemTransInfoKey != null)
                                    {
                                        cacheAlreadyCreatedItemTransInfo.Add(cachedItemTransInfo, itemTransInfoKey.Value);
                                    }
                                }
                                // Batch attributes are added or updated only when this block
                                // itself creates the record.
                                if (itemTransInfoKey == null) // madatory batch(or second batch, or bestbefore) and no serials and no item trans info -> we need to create it
                                {
                                    itemTransInfoKey = tordeniaItemTransInfoProvider.GetCreateItemTransactionalInfoKey(itemOnLogisticUnit.ItemCode, itemOnLogisticUnit.BatchNumber1, itemOnLogisticUnit.BatchNumber2, itemOnLogisticUnit.BestBeforeDate);
                                    if (itemTransInfoKey != null)
                                    {
                                        tordeniaItemTransBatchAttributeProvider.AddUpdateBatchAttributes(itemOnLogisticUnit.ListOfBatchAttributes, itemTransInfoKey.Value);
                                        // Caches the new key after the attributes are stored, so
                                        // later lines with the same combination reuse it.
                                        cacheAlreadyCreatedItemTransInfo.Add(cachedItemTransInfo, itemTransInfoKey.Value);
                                    }
                                }
                            }
                        }

                        // mandatory batch or serial for item but only one batchnumber entered
                        if (itemTransInfoKey == null)
                        {
                            // Fallback for tracked items that had no packaging types or
                            // attributes: the record is fetched or created with no extra rows.
                            if (itemInfo.HasBatchnumber || itemInfo.HasSecondBatchNumber || itemInfo.HasBestBeforeDate)
                            {
                                itemTransInfoKey = tordeniaItemTransInfoProvider.GetCreateItemTransactionalInfoKey(itemOnLogisticUnit.ItemCode, itemOnLogisticUnit.BatchNumber1, itemOnLogisticUnit.BatchNumber2, itemOnLogisticUnit.BestBeforeDate);
                                string cachedItemTransInfo = string.Format("{0}|{1}|{2}|{3}", itemOnLogisticUnit.ItemCode, itemOnLogisticUnit.BatchNumber1, itemOnLogisticUnit.BatchNumber2,
                                    itemOnLogisticUnit.BestBeforeDate.HasValue ? itemOnLogisticUnit.BestBeforeDate.Value.ToString("yyyyMMdd") : "");
                                // Caches only a key that exists and is not already cached, so the
                                // cache never receives a duplicate entry.
                                if (cacheAlreadyCreatedItemTransInfo.ContainsKey(cachedItemTransInfo) == false && itemTransInfoKey.HasValue)
                                {
                                    cacheAlreadyCreatedItemTransInfo.Add(cachedItemTransInfo, itemTransInfoKey.Value);
                                }
                            }
                        }

                        // Serial numbers are checked and keyed only when the item carries a serial
                        // list.
                        Collection<string> serialNumberCache = itemOnLogisticUnit.ListOfSerialNumbers;
                        TordeniaDictionary<string, SerialNumberDetails> serialKeyCache = null;
                        if (serialNumberCache != null)
                        {
                            // Validates the serials for a receipt of this document type into the
                            // warehouse, storage location and destination unit. Any non-null
                            // result aborts the whole receipt, and with it the scope.
                            var serialErrors = tordeniaSerialNumberProvider.IsSerialNumberAllowed(PurchaseDeliveryNoteObjectType, null, null, serialNumberCache, itemTransInfoKey, true, tordeniaWarehouseInfo.TordeniaWarehouseCode, null, storageLocationCode, null, null, null, itemOnLogisticUnit.ItemCode, implicitLogisticUnitDestination, null, null);
                            if (serialErrors != null)
                            {
                                throw new FensanixException(FensanixErrors.SerialNumberAlreadyInStock(s_log, null, serialErrors));
                            }

                            // There may be no more serials than units received. For example,
                            // quantity 2 at 5 per UoM allows up to 10 serials, and 11 throws;
                            // fewer serials than units pass this check.
                            if (itemOnLogisticUnit.Quantity * itemOnLogisticUnit.QuantityPerUom < serialNumberCache.Count)
                            {
                                throw new FensanixException(FensanixErrors.SerialNumberQuantityDoesNotMatch(s_log, itemOnLogisticUnit.ItemCode, itemOnLogisticUnit.Quantity, serialNumberCache.Count, serialErrors));
                            }

                            // Gets or creates keys for the serials. The destination unit is passed
                            // only when the item tracks serial numbers by location, and the result
                            // is attached to the document line below.
                            serialKeyCache = tordeniaSerialNumberProvider.GetCreateSerialNumberKeyList(itemOnLogisticUnit.ItemCode, serialNumberCache, itemTransInfoKey, true, true, itemInfo.TrackLocationSerialNumber ? implicitLogisticUnitDestination : null, tordeniaWarehouseInfo.TordeniaWarehouseCode);
                        }

                        // N:B userInput on logistic unit could be messed up (it cannot be at the same time Freight Line and some other line for example)
                        DocumentInfoIXVIVAN newDocInfo = null;
                        // Grouping key: with a cardCode every line goes to that partner's single
                        // document; without one, lines are grouped by businessPartnerCode, which
                        // is set to null at the start of each unit.
                        if (string.IsNullOrEmpty(cardCode))
                        {
                            if (string.IsNullOrEmpty(businessPartnerCode) == false)
                            {
                                var key = new KeyValuePair<string, SboObjectType>(businessPartnerCode, SboObjectType.BusinessPartner);
                                if (tordeniaDocumentsWithWarehouseExport.ContainsKey(key) == false)
                                {
                                    var newDoc = new DocumentInfoIXVIVAN();
                                    newDoc.CardCode = businessPartnerCode;
                                    tordeniaDocumentsWithWarehouseExport.Add(key, newDoc);
                                }
                                newDocInfo = tordeniaDocumentsWithWarehouseExport[key];
                            }
                        }
                        else
                        {
                            var key = new KeyValuePair<string, SboObjectType>(cardCode, SboObjectType.BusinessPartner);
                            if (tordeniaDocumentsWithWarehouseExport.ContainsKey(key) == false)
                            {
                                var newDoc = new DocumentInfoIXVIVAN();
                                newDoc.CardCode = cardCode;
                                tordeniaDocumentsWithWarehouseExport.Add(key, newDoc);
                            }
                            newDocInfo = tordeniaDocumentsWithWarehouseExport[key];
                        }

                        // A line is built only when a document was chosen; otherwise the item
                        // contributes no note line.
                        if (newDocInfo != null)
                        {
                            var docLineInfo = new DocumentLineInfoIXVIVAN();
                            // The line is added before its fields are set; because it is added by
                            // reference, the document still sees every field set afterwards.
                            newDocInfo.DocumentLines.Add(docLineInfo);
                            docLineInfo.ItemCode = itemOnLogisticUnit.ItemCode;
                            docLineInfo.Quantity = itemOnLogisticUnit.Quantity;
                            docLineInfo.StorageLocationCode = locationCodeAndImplicitDestination;
                            docLineInfo.LogisticUnitIdentKey = implicitLogisticUnitDestination;
                            docLineInfo.SSCC = sscc;
                            docLineInfo.ContainerIXVIVAN = luInfo.ContainerIXVIVAN;
                            // The collo number user field receives the same SSCC as the line's
                            // SSCC.
                            docLineInfo.ColliNumberIXVIVAN = sscc;
                            docLineInfo.InvoiceIXVIVAN = luInfo.InvoiceIXVIVAN;
                            docLineInfo.IsLogisticCarrier = itemOnLogisticUnit.IsLogisticCarrierForLogisticUnit;
                            docLineInfo.WarehouseCode = tordeniaWarehouseInfo.SboWarehouseCode;
                            docLineInfo.QualityStatusCode = qualityStatusCode;
                            docLineInfo.QuantityPerUom = itemOnLogisticUnit.QuantityPerUom;
                            if (itemOnLogisticUnit.QuantityUom2 != null)
                                docLineInfo.QuantityUom2 = itemOnLogisticUnit.QuantityUom2.Value;
                            if (!string.IsNullOrEmpty(itemOnLogisticUnit.Uom2))
                                docLineInfo.Uom2 = itemOnLogisticUnit.Uom2;
                            docLineInfo.BestBeforeDate = itemOnLogisticUnit.BestBeforeDate;
                            docLineInfo.BatchNumber1 = itemOnLogisticUnit.BatchNumber1;
                            docLineInfo.BatchNumber2 = itemOnLogisticUnit.BatchNumber2;
                            docLineInfo.Usage = itemOnLogisticUnit.Usage;
                            docLineInfo.UnitPrice = itemOnLogisticUnit.UnitPrice;
                            // An item-level reason takes precedence; without one the unit's reason
                            // applies.
                            if (itemOnLogisticUnit.ReasonInfo == null)
                            {
                                docLineInfo.ReasonInfo = luInfo.Reason;
                            }
                            else
                            {
                                docLineInfo.ReasonInfo = itemOnLogisticUnit.ReasonInfo;
                            }
                            docLineInfo.ListOfReasonsByZoneTypes = itemOnLogisticUnit.ListOfReasonsByZoneType;
                            // The purchase UoM is used when set, then the inventory UoM, otherwise
                            // the line has no UoM.
                            docLineInfo.Uom = string.IsNullOrEmpty(itemInfo.PurchaseUom) ? (string.IsNullOrEmpty(itemInfo.InventoryUom) ? null : itemInfo.InventoryUom) : itemInfo.PurchaseUom;
                            docLineInfo.ListOfSerialNumbers = serialKeyCache;
                        }
                    }
                }

                // Each grouped document becomes one saved purchase delivery note.
                foreach (DocumentInfoIXVIVAN docInfo in (tordeniaDocumentsWithWarehouseExport.Values))
                {
                    // created serial number keys per document line
                    var cachedItemSerials = new TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>>();
                    var cachedByBatchNumbers = new TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>>();

                    // Both caches start as null and are passed by ref to AddDocumentLineInfoToBO,
                    // which may create and fill them while converting lines.
                    cachedItemSerials = null;
                    cachedByBatchNumbers = null;

                    TordeniaDictionary<string, TordeniaPurchaseDeliveryNoteLine> cachedLInesForBulkUoms = null;
                    // The note object is disposed after it has been saved and its serials linked.
                    using (TordeniaPurchaseDeliveryNote bo = purchaseDeliveryNoteProvider.GetNewBO())
                    {
                        if (!string.IsNullOrEmpty(docInfo.CardCode))
                        {
                            bo.CardCode = docInfo.CardCode;
                        }

                        // User header fields are written only when the document info has a value
                        // for them.
                        if (!string.IsNullOrEmpty(docInfo.LicensePlate))
                        {
                            bo["U_TORDENIA_LIPL"] = docInfo.LicensePlate;
                        }

                        if (!string.IsNullOrEmpty(docInfo.DriverName))
                        {
                            bo["U_TORDENIA_DRNA"] = docInfo.DriverName;
                        }

                        if (!string.IsNullOrEmpty(docInfo.TrailerNumber))
                        {
                            bo["U_TORDENIA_TRNR"] = docInfo.TrailerNumber;
                        }

                        if (docInfo.DocRate != null)
                        {
                            bo.DocRate = docInfo.DocRate.Value;
                        }

                        foreach (DocumentLineInfoIXVIVAN docLine in docInfo.DocumentLines)
                        {
                            TordeniaPurchaseDeliveryNoteLine boLine = new TordeniaPurchaseDeliveryNoteLine();
                            // Converts the line info into a note line on bo using the cached item
                            // info. Serials per line number are collected in cachedItemSerials and
                            // batch reasons in cachedByBatchNumbers.
                            boLine = DocumentInfoHelper.AddDocumentLineInfoToBO<TordeniaPurchaseDeliveryNote, TordeniaPurchaseDeliveryNoteLine>(docLine, bo, purchaseDeliveryNoteProvider, cachedItemInfos, ref cachedItemSerials, ref cachedByBatchNumbers, ref cachedLInesForBulkUoms, true);
                            // The extra line user fields are set after conversion, only when a
                            // value is present.
                            if (!string.IsNullOrEmpty(docLine.ContainerIXVIVAN))
                            {
                                boLine["U_container"] = docLine.ContainerIXVIVAN;
                            }
                            if (!string.IsNullOrEmpty(docLine.ColliNumberIXVIVAN))
                            {
                                boLine["U_collinumber"] = docLine.ColliNumberIXVIVAN;
                            }
                            if (!string.IsNullOrEmpty(docLine.InvoiceIXVIVAN))
                            {
                                boLine["U_Invoice"] = docLine.InvoiceIXVIVAN;
                            }
                        }

                        // Empty caches are reset to null so the serial link step below is skipped.
                        if (cachedItemSerials != null && cachedItemSerials.Count == 0)
                        {
                            cachedItemSerials = null;
                        }
                        if (cachedByBatchNumbers != null && cachedByBatchNumbers.Count == 0)
                        {
                            cachedByBatchNumbers = null;
                        }

                        // The key string returned by the add is parsed as an integer; a
                        // non-numeric key makes Convert.ToInt32 throw inside the scope.
                        alreadySavedPurchaseDeliveryNoteId = Convert.ToInt32(purchaseDeliveryNoteProvider.AddBO(bo));

                        // The reference pairs the note's object type with its saved key and is
                        // returned in the Key of the result.
                        var addedPurchaseDeliveryNote = new DocumentRef(PurchaseDeliveryNoteObjectType, alreadySavedPurchaseDeliveryNoteId);
                        purchaseDeliveryNoteDocRefs.Add(addedPurchaseDeliveryNote);
                        // For each note line and each of its serials, a link record ties the
                        // serial key to this note's entry and line number.
                        if (cachedItemSerials != null && cachedItemSerials.Count > 0)
                        {
                            var serialKeys = new Collection<string>();
                            foreach (var docLineSerial in cachedItemSerials.Keys)
                            {
                                foreach (var serialNumberItem in cachedItemSerials[docLineSerial].Keys)
                                {
                                    using (var tordeniaSerialLinkToDocument = tordeniaSerialNumberLinkToDocumentProvider.GetNewBO())
                                    {
                                        tordeniaSerialLinkToDocument.BaseEntry = alreadySavedPurchaseDeliveryNoteId;
                                        tordeniaSerialLinkToDocument.BaseLine = docLineSerial;
                                        tordeniaSerialLinkToDocument.BaseType = PurchaseDeliveryNoteObjectType;
                                        tordeniaSerialLinkToDocument.SerialKey = cachedItemSerials[docLineSerial][serialNumberItem].TordeniaInternalKey;

                                        tordeniaSerialNumberLinkToDocumentProvider.AddBO(tordeniaSerialLinkToDocument);

                                        if (serialKeys.Contains(serialNumberItem) == false)
                                        {
                                            // Serial names are collected once each, even if a
                                            // serial appears on several lines.
                                            serialKeys.Add(serialNumberItem);
                                        }
                                    }
                                }
                            }

                            var newDocRef = new DocumentRef(PurchaseDeliveryNoteObjectType, alreadySavedPurchaseDeliveryNoteId);
                            // After all links exist, the distinct serials are reported as added by
                            // the saved note.
                            tordeniaSerialNumberProvider.SerialNumbersAdded(serialKeys, newDocRef);
                        }
                    }
                }
                // Reached only when every note and every link was saved without an exception.
                tr.Complete();
            }
            // Returns the saved note references with the distinct logistic unit keys; both are
            // empty when the input list is empty.
            return new KeyValuePair<Collection<DocumentRef>, Collection<int>>(purchaseDeliveryNoteDocRefs, newLogisticUnitIDKeys);
        }

        /// <summary>
        /// Logger for the declaring class, found through reflection; it is passed to the error
        /// factories and to the query helper.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);


    }
}
