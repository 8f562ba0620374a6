/*
 * Creates, validates, imports and exports sales return documents for an SBO company, on top of a
 * generic sales return provider. There are two ways to create a return. Business objects go
 * through AddBO, while returns built from DocumentInfo or from imported data become an XML
 * document that AddBOXml finishes. Both paths pick a document series from the first
 * non-logistic-carrier item and relink lines to sales delivery notes before handing over to the
 * base class. AddSalesReturn builds lines, serial numbers and additional expenses inside one
 * transaction scope. Import and export work on files through extension types cached in static
 * fields, and each run is tracked by an interface monitor record that is saved in separate
 * transactions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Transactions;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.BusinessObjects.XmlSerializing;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.DataObjects.Interfacing;
using Fensanix.Sbo.Logex.Data.Extensions.Interfacing;
using Fensanix.Sbo.Logex.Data.Generators.AdditionalExpensesGenerators;
using Fensanix.Sbo.Logex.Data.Generators.SalesReturnGenerators;
using Fensanix.Sbo.Logex.Data.Utilities;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Adds reason code checks, delivery relinking, serial number linking and file interfacing to
    /// the generic sales return provider. Every method uses the provider's Connection, and each one
    /// creates its helper providers on that same connection.
    /// </summary>
    public class TordeniaSalesReturnProvider : SboSalesReturnProvider<TordeniaSalesReturn, TordeniaSalesReturnLine>
    {
        /// <summary>
        /// Besides logging, this static logger is the lock object for the two interface type
        /// lookups below. Those lookups therefore serialise across all instances.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Resolved extension type for the first sales return interface. It stays null until a
        /// lookup succeeds, so a failed lookup is tried again on the next call.
        /// </summary>
        private static Type s_sboSalesReturnInterface;
        /// <summary>
        /// Resolved extension type for the second sales return interface, used only by Export2.
        /// Like the field above, it is cached only once a lookup succeeds.
        /// </summary>
        private static Type s_sboSalesReturn2Interface;
        /// <summary>
        /// Resolved type of the sales return generator extension. It is shared by all instances
        /// once set, and each call to GetSalesReturnGenerator creates a new object of this type.
        /// </summary>
        private static Type s_salesReturnGeneratorType;

        /// <summary>
        /// Sets no connection itself, so Connection must hold a usable value before any method
        /// below runs.
        /// </summary>
        public TordeniaSalesReturnProvider()
        {
        }

        public TordeniaSalesReturnProvider(TordeniaDbConnection conn)
        {
            // The connection stored here is passed to every helper provider the methods create, so
            // they all work against the same database session.
            Connection = conn;
        }

        /// <summary>
        /// Adds a sales return given as a business object. It first sets the series from the first
        /// non-carrier item, then collects the distinct base documents of the lines and relinks
        /// returnable lines to matching delivery lines, and finally lets the base class add the
        /// document. bo.Lines must hold at least one line, because its first item code is read
        /// unconditionally.
        /// </summary>
        public override string AddBO(TordeniaSalesReturn bo)
        {
            var generalProvider = new TordeniaGeneralProvider(Connection);
            var tordeniaItemAllProv = new TordeniaItemAllConnectionsProvider(Connection);

            // The document's own object code is the type passed to the series lookup. The XML path
            // passes docObjectType in its place.
            string boDocumentInfo = bo.DocObjectCodeEx;
            string itemCode = bo.Lines[0].ItemCode;
            // The first line's item code is passed in as the fallback, for when no line qualifies
            // as a non-logistic-carrier item.
            itemCode = GetFirstNonLogisticCarrierItemCode(bo, tordeniaItemAllProv.IsLogisticCarrier, itemCode);
            SetDocumentSeriesIfNeeded(bo, generalProvider.GetDocumentSeries, boDocumentInfo, itemCode);

            // The lines returned here are the ones the relinking loop below walks. bo.Lines is
            // only read to gather the base documents the return refers to.
            Collection<TordeniaSalesReturnLine> documentLines = SboDocumentHelper.AddReturnableItemsToDocument<TordeniaSalesReturn, TordeniaSalesReturnLine>(SboConnection, bo, null);

            // Groups the distinct base entries by base type. For example, lines based on delivery
            // 10, delivery 10 and delivery 12 give a single key SalesDeliveryNote holding [10,
            // 12], because the Contains checks drop the repeated 10.
            TordeniaDictionary<SboLinkDocumentType, Collection<int>> linkedDocsByType = new TordeniaDictionary<SboLinkDocumentType, Collection<int>>();
            foreach (var docLine in bo.Lines)
            {
                // Lines with no base document are left out, so a return without links ends with an
                // empty dictionary and the relinking loop does nothing.
                if (docLine.BaseType != SboLinkDocumentType.NoLink)
                {
                    if (!linkedDocsByType.ContainsKey(docLine.BaseType))
                    {
                        linkedDocsByType.Add(docLine.BaseType, new Collection<int>());
                    }

                    if (!linkedDocsByType[docLine.BaseType].Contains(docLine.BaseEntry))
                    {
                        linkedDocsByType[docLine.BaseType].Add(docLine.BaseEntry);
                    }
                }
            }

            // Only the SalesDeliveryNote key triggers any work. Base types of any other kind are
            // gathered but every line is skipped for them.
            foreach (var linkedDocType in linkedDocsByType.Keys)
            {
                foreach (var docLine in documentLines)
                {
                    if (linkedDocType == SboLinkDocumentType.SalesDeliveryNote)
                    {
                        // The query searches all collected delivery entries at once for a line
                        // with this item code. If several match, the first row returned decides
                        // the link.
                        string querGetDelLineNum = SboCommands.GetQueryGetSalesDeliveryLineNum(linkedDocsByType[linkedDocType], docLine.ItemCode, Connection.DbCultureInfo);
                        using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, querGetDelLineNum, Connection))
                        {
                            // When no delivery line with this item exists, the line keeps whatever
                            // base type, entry and line it already had.
                            if (!rs.EoF)
                            {
                                docLine.BaseType = linkedDocType;
                                docLine.BaseEntry = rs.GetTypedValue<int>("DocEntry");
                                docLine.BaseLine = rs.GetTypedValue<int>("LineNum");
                            }
                        }
                    }
                }
            }

            // The base class performs the actual add with the series and base links set above, and
            // its return value is passed back unchanged.
            return base.AddBO(bo);
        }

        /// <summary>
        /// Runs the base checks and then adds one ReasonNotFound error for each line whose
        /// non-empty reason code has no reason record. Lines without a reason code are not checked.
        /// Errors are only collected here, never thrown, and a missing code that appears on two
        /// lines produces two errors.
        /// </summary>
        protected override void CheckBO(Collection<FensanixError> errors, TordeniaSalesReturn bo, bool baseDocumentIsClosing)
        {
            base.CheckBO(errors, bo, baseDocumentIsClosing);

            foreach (TordeniaSalesReturnLine docLine in bo.Lines)
            {
                if (!String.IsNullOrEmpty(docLine.ReasonCode))
                {
                    TordeniaReasonProvider prov = new TordeniaReasonProvider(Connection);
                    TordeniaReason reasonBO = prov.GetBO(docLine.ReasonCode);
                    if (reasonBO == null)
                    {
                        errors.Add(FensanixErrors.ReasonNotFound(s_log, docLine.ReasonCode));
                    }
                }
            }
        }

        /// <summary>
        /// Same reason code check as the business object overload, but for XML BOM lines, where the
        /// reason sits in U_TORDENIA_RSNC.
        /// </summary>
        protected override void CheckBO(Collection<FensanixError> errors,
            TordeniaBOMBODocumentRow document,
            List<TordeniaBOMBODocumentLinesRow> documentLines,
            bool baseDocumentIsClosing)
        {
            // Base checks run first, so any reason errors come after the base errors in the shared
            // collection.
            base.CheckBO(errors, document, documentLines, baseDocumentIsClosing);

            foreach (TordeniaBOMBODocumentLinesRow line in documentLines)
            {
                if (!String.IsNullOrEmpty(line.U_TORDENIA_RSNC))
                {
                    TordeniaReasonProvider prov = new TordeniaReasonProvider(Connection);
                    TordeniaReason reasonBO = prov.GetBO(line.U_TORDENIA_RSNC);
                    if (reasonBO == null)
                    {
                        errors.Add(FensanixErrors.ReasonNotFound(s_log, line.U_TORDENIA_RSNC));
                    }
                }
            }
        }

        /// <summary>
        /// Convenience overload that passes no user field values, so the header keeps its default
        /// UDF values.
        /// </summary>
        public DocumentRef AddSalesReturn(string cardCode,
            FolioNumbering folioNumbering,
            string storageLocationCode,
            Collection<SalesReturnItemInfo> salesReturnItemInfos,
            int? luid,
            string logisticCarrierCode)
        {
            return this.AddSalesReturn(cardCode, folioNumbering, storageLocationCode, salesReturnItemInfos, luid, logisticCarrierCode, null);
        }

        /// <summary>
        /// Builds a DocumentInfo from the item infos, adds an optional logistic carrier line,
        /// converts the result to an XML return, lets a configured generator add expenses, and adds
        /// the return. It then either replays serial creation for drafts or writes serial links for
        /// real documents. All of this runs in one transaction scope, so an exception anywhere
        /// rolls back every change made here.
        /// </summary>
        public DocumentRef AddSalesReturn(string cardCode,
            FolioNumbering folioNumbering,
            string storageLocationCode,
            Collection<SalesReturnItemInfo> salesReturnItemInfos,
            int? luid,
            string logisticCarrierCode,
            TordeniaDictionary<string, object> udfValues)
        {
            // Only cardCode and the item list are checked up front. A null storageLocationCode is
            // passed on to the warehouse lookup as it is.
            Validate.IsNotNull(cardCode, "CardCode");
            Validate.IsNotNull(salesReturnItemInfos, "SalesReturnItemInfos");

            int newDocEntry;
            DocumentRef returnedDocRef;
            // Caches item info for this call, keyed by item code, so several lines of one item
            // trigger a single lookup. The cache is also passed to the XML conversion so that it
            // can reuse the same entries.
            TordeniaDictionary<string, TordeniaItemInfo> itemInfosCache = new TordeniaDictionary<string, TordeniaItemInfo>();
            // Nothing below commits unless scope.Complete() is reached. Serial number keys, link
            // records and the document itself are all discarded if an exception leaves the block.
            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                var returnDocInfo = new DocumentInfo();
                returnDocInfo.CardCode = cardCode;
                // Folio data is optional. Without it, POINumber and the folio range keep the
                // DocumentInfo defaults.
                if (folioNumbering != null)
                {
                    returnDocInfo.POINumber = folioNumbering.POINumber;
                    returnDocInfo.FolioNumberFrom = folioNumbering.FolioNumberFrom;
                    returnDocInfo.FolioNumberTo = folioNumbering.FolioNumberTo;
                }

                var oseProv = new TordeniaOseProvider(Connection);
                var tordeniaItemAllProv = new TordeniaItemAllConnectionsProvider(Connection);
                var serProv = new TordeniaSerialNumberProvider(Connection);
                var serLinkedProv = new TordeniaSerialNumberLinkToDocumentProvider(Connection);
                var itemTransactionalInfoProvider = new TordeniaItemTransactionalInfoProviderBase(Connection);

                // One warehouse lookup serves every inventory line and the carrier line, because
                // all of them go to the same storage location.
                TordeniaOseWarehouseInfo whsInfo = oseProv.GetTordeniaWarehouseInfo(storageLocationCode);
                // Deferred calls that repeat serial number creation with the fourth argument set
                // to false. They run only when the add produced a draft.
                List<Action> addSerialNumberAction = new List<Action>();
                foreach (SalesReturnItemInfo retInfo in salesReturnItemInfos)
                {
                    var docLine = new DocumentLineInfo();
                    returnDocInfo.DocumentLines.Add(docLine);
                    // A linked line must carry both LinkDocEntry and LinkLineNum.
                    // Validate.IsNotNull rejects a missing value before .Value would be read.
                    if (retInfo.LinkType != SboLinkDocumentType.NoLink)
                    {
                        Validate.IsNotNull(retInfo.LinkDocEntry, "LinkDocEntry");
                        Validate.IsNotNull(retInfo.LinkLineNum, "LinkLineNum");
                        docLine.BaseType = retInfo.LinkType;
                        docLine.BaseEntry = retInfo.LinkDocEntry.Value;
                        docLine.BaseLine = retInfo.LinkLineNum.Value;
                    }

                    // Every line, including the carrier line added later, gets the same logistic
                    // unit key.
                    docLine.LogisticUnitIdentKey = luid;
                    docLine.SSCC = null;
                    docLine.ItemCode = retInfo.ItemCode;
                    docLine.ItemDescription = retInfo.ItemDescription;
                    docLine.ReasonInfo = retInfo.ReasonInfo;
                    docLine.Quantity = retInfo.Quantity;
                    docLine.QuantityUom2 = retInfo.QuantityUom2;
                    docLine.QuantityPerUom = retInfo.QuantityPerUom;
                    docLine.Uom = retInfo.Uom;
                    docLine.Uom2 = retInfo.Uom2;
                    TordeniaItemInfo itemInfo;
                    // The first occurrence of an item code fills the cache. Later lines with the
                    // same code reuse that entry without another lookup.
                    if (!itemInfosCache.TryGetValue(docLine.ItemCode, out itemInfo))
                    {
                        itemInfo = tordeniaItemAllProv.GetCachedItemInfo(docLine.ItemCode);

                        itemInfosCache.Add(docLine.ItemCode, itemInfo);
                    }

                    // Non-inventory items get no warehouse, quality status or storage location, so
                    // those fields keep their DocumentInfo defaults.
                    if (itemInfo.IsInventoryItem)
                    {
                        docLine.WarehouseCode = whsInfo.SboWarehouseCode;
                        docLine.QualityStatusCode = tordeniaItemAllProv.GetQualityStatusCodeSalesReturn(retInfo.ItemCode);
                        docLine.StorageLocationCode = storageLocationCode;
                    }

                    docLine.BestBeforeDate = retInfo.BestBeforeDate;
                    docLine.BatchNumber1 = retInfo.BatchNumber;
                    docLine.BatchNumber2 = retInfo.BatchNumber2;

                    var listOfSerialNumbers = retInfo.ListOfSerialNumbers;
                    // Serial handling happens only when the item info supplies a serial list. A
                    // null list skips the validation, the quantity check and the serial key
                    // creation.
                    if (listOfSerialNumbers != null)
                    {
                        // Gets or creates the transactional info key for this item, batch pair and
                        // best-before date. The same key is then used to validate the serials and
                        // to create their keys.
                        int? itriKey = itemTransactionalInfoProvider.GetCreateItemTransactionalInfoKey(
                            retInfo.ItemCode, retInfo.BatchNumber, retInfo.BatchNumber2, retInfo.BestBeforeDate, null);

                        // A non-null error collection means the serials are not allowed. The
                        // exception shows the single serial when there is one, and the literal
                        // LIST when there are several.
                        Collection<FensanixError> errors = serProv.IsSerialNumberAllowed(SboObjectTypes.SalesReturn, null, null, listOfSerialNumbers, itriKey, true, whsInfo.TordeniaWarehouseCode, null, storageLocationCode, null, retInfo.LinkDocEntry, ((int)retInfo.LinkType).ToString(), retInfo.ItemCode, luid, null, null);
                        if (errors != null)
                        {
                            throw new FensanixException(FensanixErrors.SerialNumberNotValid(s_log, SboObjectTypes.SalesReturn,
                                listOfSerialNumbers.Count == 1 ? listOfSerialNumbers[0] : "LIST", errors));
                        }

                        // The line quantity must be at least the number of serials. A quantity of
                        // 2 with 3 serials throws, while a quantity of 3 with 2 serials passes.
                        if (docLine.Quantity < listOfSerialNumbers.Count)
                        {
                            throw new FensanixException(FensanixErrors.SerialNumberQuantityDoesNotMatch(s_log, retInfo.ItemCode, retInfo.Quantity, listOfSerialNumbers.Count, null));
                        }

                        // This first call, with the fourth argument true, yields the serial key
                        // map stored on the line. The logistic unit key is passed only for items
                        // that track serial numbers by location.
                        TordeniaDictionary<string, SerialNumberDetails> tordeniaSerialNumbers = serProv.GetCreateSerialNumberKeyList(retInfo.ItemCode, listOfSerialNumbers, itriKey, true, true, itemInfo.TrackLocationSerialNumber ? luid : null, whsInfo.TordeniaWarehouseCode);
                        // The lambda captures this iteration's item, list, key and item info.
                        // Because C# gives each foreach pass its own variable, a later replay uses
                        // the values of the right line.
                        addSerialNumberAction.Add(() => { serProv.GetCreateSerialNumberKeyList(retInfo.ItemCode, listOfSerialNumbers, itriKey, false, true, itemInfo.TrackLocationSerialNumber ? luid : null, whsInfo.TordeniaWarehouseCode); });

                        docLine.ListOfSerialNumbers = tordeniaSerialNumbers;
                    }
                }

                // A carrier line is added only when a carrier code is given and a logistic unit
                // key exists. With either one missing, the return holds only the item lines.
                if (!string.IsNullOrEmpty(logisticCarrierCode) && luid.HasValue)
                {
                    DocumentLineInfo logisticCarrierLine = new DocumentLineInfo();
                    returnDocInfo.DocumentLines.Add(logisticCarrierLine);
                    logisticCarrierLine.ItemCode = logisticCarrierCode;
                    logisticCarrierLine.LogisticUnitIdentKey = luid;

                    TordeniaItemInfo itemInfo;
                    if (!itemInfosCache.TryGetValue(logisticCarrierLine.ItemCode, out itemInfo))
                    {
                        itemInfo = tordeniaItemAllProv.GetCachedItemInfo(logisticCarrierLine.ItemCode);

                        itemInfosCache.Add(logisticCarrierLine.ItemCode, itemInfo);
                    }

                    if (itemInfo.IsInventoryItem)
                    {
                        logisticCarrierLine.WarehouseCode = whsInfo.SboWarehouseCode;
                        logisticCarrierLine.QualityStatusCode = tordeniaItemAllProv.GetQualityStatusCodeSalesReturn(logisticCarrierCode);
                        logisticCarrierLine.StorageLocationCode = storageLocationCode;
                    }

                    // The carrier line takes its description from item info and always counts as
                    // one unit with a factor of 1.
                    logisticCarrierLine.ItemDescription = itemInfo.Description;
                    logisticCarrierLine.Quantity = 1;
                    logisticCarrierLine.QuantityPerUom = 1;
                    logisticCarrierLine.IsLogisticCarrier = true;
                }

                // Company info supplies the code of the additional expenses generator extension
                // read below.
                TordeniaOseCompanyInfo companyInfo = new TordeniaOseCompanyProvider(SboConnection).GetCompanyInfo();
                // Besides the XML return, the conversion yields the serial numbers per document
                // line number. These drive the link records written after the add.
                TordeniaXmlSalesReturn salesReturnBom = this.ConvertDocumentInfoToTordeniaBOM(returnDocInfo, itemInfosCache, out TordeniaDictionary<int, TordeniaDictionary<string, Fensanix.Sbo.Logex.Data.DataObjects.SerialNumberDetails>> listOfSerialNumbersByLineNum);
                // UDF values are written to the header by field name. Null values are skipped, so
                // they never overwrite a header default with null.
                if (udfValues != null)
                {
                    foreach (KeyValuePair<string, object> kvp in udfValues)
                    {
                        if (kvp.Value != null)
                        {
                            salesReturnBom.BO.Head[kvp.Key] = kvp.Value;
                        }
                    }
                }

                // When the company's generator code resolves to a type, a fresh generator fills
                // the header and line expense collections from the XML lines. With no type, the
                // return carries no generated expenses.
                Type condensedClassType = new TordeniaExtensionProvider(Connection).GetTypeForExpense(companyInfo.AdditionalExpensesGeneratorCode);
                if (condensedClassType != null)
                {
                    IAdditionalExpensesGenerator generator = (IAdditionalExpensesGenerator)Activator.CreateInstance(condensedClassType);
                    generator.Connection = Connection;

                    generator.GenerateAdditionalExpensesForSalesReturn(salesReturnBom.BO.Document_Lines, salesReturnBom.BO.DocumentsAdditionalExpenses, salesReturnBom.BO.Document_LinesAdditionalExpenses);
                }

                // This goes through the AddBOXml override, so series selection and delivery
                // relinking also apply to returns built here.
                returnedDocRef = this.AddSalesReturn(salesReturnBom);
                newDocEntry = returnedDocRef.DocEntry;

                // GetNewObjectType reports the type of the object just added. When it is the draft
                // type, the deferred serial creation runs and no link records are written.
                // Otherwise each serial is linked to the new return.
                if (SboConnection.Company.GetNewObjectType() == ((int)SAPbobsCOM.BoObjectTypes.oDrafts).ToString(CultureInfo.InvariantCulture))
                {
                    returnedDocRef.IsDraft = true;
                    addSerialNumberAction.ForEach(a => a());
                }
                else
                {
                    // Writes one link record per serial per line number. serialCodeList removes
                    // duplicates, so a serial listed on two lines is reported once to
                    // SerialNumbersAdded.
                    if (listOfSerialNumbersByLineNum != null && listOfSerialNumbersByLineNum.Count > 0)
                    {
                        Collection<string> serialCodeList = new Collection<string>();
                        foreach (int lineNum in listOfSerialNumbersByLineNum.Keys)
                        {
                            foreach (string serialCode in listOfSerialNumbersByLineNum[lineNum].Keys)
                            {
                                using (var serialNumberLinkToDocument = serLinkedProv.GetNewBO())
                                {
                                    // Each link record ties a serial key to the new DocEntry and
                                    // the line number, tagged with the sales return link type
                                    // code.
                                    serialNumberLinkToDocument.BaseEntry = newDocEntry;
                                    serialNumberLinkToDocument.BaseLine = lineNum;
                                    serialNumberLinkToDocument.BaseType = ((int)SboLinkDocumentType.SalesReturn).ToString(CultureInfo.InvariantCulture);
                                    serialNumberLinkToDocument.SerialKey = listOfSerialNumbersByLineNum[lineNum][serialCode].TordeniaInternalKey;
                                    serLinkedProv.AddBO(serialNumberLinkToDocument);

                                    if (!serialCodeList.Contains(serialCode))
                                    {
                                        serialCodeList.Add(serialCode);
                                    }
                                }
                            }
                        }

                        // The reference passed to SerialNumbersAdded uses the sales return link
                        // type code and the new DocEntry.
                        DocumentRef documentReference = new DocumentRef(((int)SboLinkDocumentType.SalesReturn).ToString(CultureInfo.InvariantCulture), newDocEntry);
                        serProv.SerialNumbersAdded(serialCodeList, documentReference);
                    }
                }

                // Reached only after the add and every serial step have succeeded. Leaving the
                // using block without this call rolls the scope back.
                scope.Complete();
            }

            return returnedDocRef;
        }

        /// <summary>
        /// Creates an empty XML return with one new header row and has the helper fill the header,
        /// lines, batch rows and serial rows from the DocumentInfo. The serial map is handed back
        /// to the caller, while the reasons per line are discarded.
        /// </summary>
        TordeniaXmlSalesReturn ConvertDocumentInfoToTordeniaBOM(DocumentInfo returnDocInfo, TordeniaDictionary<string, TordeniaItemInfo> itemInfosCache, out TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> listOfSerialNumbersByLineNum)
        {
            TordeniaDictionary<int, TordeniaDictionary<string, Collection<Fensanix.Sbo.Logex.Data.DataObjects.ReasonInfo>>> reasonsByLineNum;

            Fensanix.Sbo.Logex.Data.BusinessObjects.XmlSerializing.TordeniaXmlSalesReturn bom = new Fensanix.Sbo.Logex.Data.BusinessObjects.XmlSerializing.TordeniaXmlSalesReturn();

            TordeniaBOMBODocumentRow headerBom = bom.GetNewAddedDocument();

            DocumentInfoHelper.ConvertDocumentInfoToNewStructure(
                returnDocInfo, headerBom, bom.BO.Document_Lines, bom.BO.BatchNumbers, bom.BO.SerialNumbers,
                Connection, itemInfosCache, false, bom.BO.AdmInfo.Object,
                out listOfSerialNumbersByLineNum, out reasonsByLineNum);
            return bom;
        }

        /// <summary>
        /// Adds the XML return through AddBOXml with the oReturns type name. The key returned as a
        /// string must parse as an integer. The reference carries the numeric oReturns code as its
        /// type.
        /// </summary>
        DocumentRef AddSalesReturn(TordeniaXmlSalesReturn salesReturn)
        {
            int docEntry = Convert.ToInt32(this.AddBOXml(salesReturn.BO.Head,
                salesReturn.BO.Document_Lines, SAPbobsCOM.BoObjectTypes.oReturns.ToString(), salesReturn.Serialize));

            return new DocumentRef(((int)SAPbobsCOM.BoObjectTypes.oReturns).ToString(), docEntry);
        }

        /// <summary>
        /// XML counterpart of AddBO. It picks the series from the first non-carrier line, collects
        /// the distinct base documents, relinks returnable lines to delivery lines, and then calls
        /// the base class. documentLines must not be empty, because its first item code is read
        /// unconditionally.
        /// </summary>
        public override string AddBOXml(TordeniaBOMBODocumentRow document,
            List<TordeniaBOMBODocumentLinesRow> documentLines,
            string docObjectType, Func<String> serializeBO)
        {
            var generalProvider = new TordeniaGeneralProvider(Connection);
            var tordeniaItemAllProv = new TordeniaItemAllConnectionsProvider(Connection);

            string itemCode = documentLines[0].ItemCode;
            itemCode = GetFirstNonLogisticCarrierItemCode(documentLines, tordeniaItemAllProv.IsLogisticCarrier, itemCode);
            SetDocumentSeriesIfNeeded(document, generalProvider.GetDocumentSeries, docObjectType, itemCode);

            // Relinking works on the collection returned here, while the base add below receives
            // the documentLines list that was passed in.
            Collection<TordeniaBOMBODocumentLinesRow> documentLinesAux = SboDocumentHelper.AddReturnableItemsToDocument<TordeniaSalesReturn>(SboConnection, document, documentLines, null);

            // XML rows store BaseType and BaseEntry as long, so the keys and entries are cast to
            // int. For example, two rows based on delivery 10 give one key holding [10].
            TordeniaDictionary<int, Collection<int>> linkedDocsByType = new TordeniaDictionary<int, Collection<int>>();
            foreach (var docLine in documentLines)
            {
                if ((int)docLine.BaseType != (int)SboLinkDocumentType.NoLink)
                {
                    if (!linkedDocsByType.ContainsKey((int)docLine.BaseType))
                    {
                        linkedDocsByType.Add((int)docLine.BaseType, new Collection<int>());
                    }

                    if (!linkedDocsByType[(int)docLine.BaseType].Contains((int)docLine.BaseEntry))
                    {
                        linkedDocsByType[(int)docLine.BaseType].Add((int)docLine.BaseEntry);
                    }
                }
            }

            foreach (var linkedDocTypeAux in linkedDocsByType.Keys)
            {
                // The int key is turned back into the enum so it can be compared with
                // SalesDeliveryNote, the only base type that triggers relinking.
                SboLinkDocumentType linkedDocType = (SboLinkDocumentType)linkedDocTypeAux;
                foreach (var docLine in documentLinesAux)
                {
                    if (linkedDocType == SboLinkDocumentType.SalesDeliveryNote)
                    {
                        string querGetDelLineNum = SboCommands.GetQueryGetSalesDeliveryLineNum(linkedDocsByType[(int)linkedDocType], docLine.ItemCode, Connection.DbCultureInfo);

                        using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, querGetDelLineNum, Connection))
                        {
                            if (!rs.EoF)
                            {
                                // Written back as long, to match the row's column type. A row with
                                // no matching delivery line keeps its earlier base link.
                                docLine.BaseType = (long)linkedDocType;
                                docLine.BaseEntry = rs.GetTypedValue<int>("DocEntry");
                                docLine.BaseLine = rs.GetTypedValue<int>("LineNum");
                            }
                        }
                    }
                }
            }

            // The serialize callback is passed through unchanged, so the base serializes the rows
            // as modified above.
            return base.AddBOXml(document, documentLines, docObjectType, serializeBO);
        }

        /// <summary>
        /// Copies a DocumentInfo into a new business object and adds it through
        /// AddBO(TordeniaSalesReturn), so it gets the same series and relinking steps. The
        /// temporary object is disposed after the add, and the result string is returned.
        /// </summary>
        public string AddBO(DocumentInfo bo)
        {
            string result;

            using (var newReturn = GetNewBO())
            {
                DocumentInfoHelper.ConvertDocumentInfoToNewBO<TordeniaSalesReturn, TordeniaSalesReturnLine>(bo, newReturn, this);

                result = AddBO(newReturn);
            }

            return result;
        }

        /// <summary>
        /// Gets the quantity that already has been returned for a delivery
        /// </summary>
        public double GetQuantityAlreadyReturnedForDelivery(int salesDeliveryNoteDocEntry, string itemCode, string batchNumber, DateTime? bestBeforeDate)
        {
            // Starts at zero, so a delivery, item and batch combination with nothing returned yet
            // gives 0.0. Otherwise the Quantity column of the first row is returned.
            var result = 0.0;
            var provider = new TordeniaCommandProviderInternal(Connection);
            var command = SboCommands.GetQueryGetReturnedQtyFromSalesDelivery(salesDeliveryNoteDocEntry, itemCode, batchNumber, bestBeforeDate, Connection.DbCultureInfo);
            using (var recSet = provider.RunQuery(command))
            {
                if (!recSet.EoF)
                {
                    result = recSet.GetTypedValue<double>("Quantity");
                }
            }

            return result;
        }

        /// <summary>
        /// Resolves the interface type from the extension named by a configuration property. The
        /// check, lock and check again sequence lets only one caller perform the lookup while
        /// others wait. Each call returns a new instance, or null when no type could be resolved; a
        /// null result is logged and retried next time.
        /// </summary>
        private static ISboSalesReturnInterface GetSboSalesReturnInterface(TordeniaDbConnection conn)
        {
            if (s_sboSalesReturnInterface == null)
            {
                lock (s_log)
                {
                    if (s_sboSalesReturnInterface == null)
                    {
                        // Get the extension code for the SBO interface
                        TordeniaProperty interfaceTordeniaProperty = new TordeniaPropertyProvider(conn).GetBO("ISBOSR");
                        // A missing extension record takes the else branch below, which only logs
                        // and leaves the cached type null.
                        using (TordeniaExtension extension = new TordeniaExtensionProvider(conn).GetBO(interfaceTordeniaProperty.ExtensionCode))
                        {
                            if (extension != null)
                            {
                                // Get the type of the extension
                                string extensionType = extension.Type;
                                // TypeResolver is called with false as its second argument, and a
                                // null result is handled just below by logging it.
                                s_sboSalesReturnInterface = TypeResolver.GetType(extensionType, false);

                                if (s_sboSalesReturnInterface == null)
                                {
                                    s_log.ErrorFormat("Interfacing extension - The extension of type '{0}' can NOT be found.", extensionType);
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
            // The instance is created with the type's parameterless constructor and carries no
            // state from earlier calls.
            return s_sboSalesReturnInterface != null ? (ISboSalesReturnInterface)Activator.CreateInstance(s_sboSalesReturnInterface) : null;
        }

        /// <summary>
        /// Imports the sales return.
        /// </summary>
        public void ImportSalesReturn(int? intfLogDocEntry)
        {
            // the reference of the current conn object can NOT be the same during the entire run of the process, due to the fact that the transaction will be rolled back
            // if an exception has been thrown inside the transaction. DI API only allows changes to be inserted inside a tansaction referenced in the current connection object.

            string errorPath;

            // Reads the source, archive and error folders, then processes each file, or one
            // monitor entry when reprocessing. Each file gets a monitor record in its own
            // transaction, an import in a second transaction, archiving or moving to the error
            // folder, and a final monitor save in a third transaction. Any exception that escapes
            // the per-file handling ends the whole run in the outer catch, which only logs it.
            try
            {
                TordeniaDbConnection conn = this.Connection;

                // Get the source path
                var tordeniaConfigProv = new TordeniaConfigProvider(conn);
                TordeniaConfig config = tordeniaConfigProv.GetBO("IM_I_PTH");

                // The convertor comes from the source path setting, and the same convertor turns
                // the archive and error path values into strings as well.
                IConvertor convertor = new TordeniaConvertorProvider(conn).GetConvertor(config.ConvertorCode);

                string sourcePath = Convert.ToString(convertor.ConvertStringToObject(config.ConfigValue));

                // Get the archive path
                config = tordeniaConfigProv.GetBO("IM_I_A_P");

                string archivePath = Convert.ToString(convertor.ConvertStringToObject(config.ConfigValue));

                // Get the error path
                config = tordeniaConfigProv.GetBO("IM_I_E_P");
                errorPath = Convert.ToString(convertor.ConvertStringToObject(config.ConfigValue));

                // Resolved once before the loop, so every file uses the same interface instance.
                var sboSalesReturnInterface = GetSboSalesReturnInterface(conn);

                // CreateDirectory does nothing for a folder that already exists, so these calls
                // only ensure the three folders are present.
                Directory.CreateDirectory(sourcePath);
                Directory.CreateDirectory(archivePath);
                Directory.CreateDirectory(errorPath);

                // When reprocessing, a single placeholder entry stands in for the file list. The
                // monitor record's own file name then replaces it inside the first transaction.
                string[] files = intfLogDocEntry.HasValue
                    ? new string[] { "REPROCESSING" }
                    : sboSalesReturnInterface.GetFiles(sourcePath);

                foreach (string file in files)
                {
                    var intfMonProv = new TordeniaInterfaceMonitorProvider(conn);
                    TordeniaInterfaceMonitor intfMon = null;
                    FileInfo fi = new FileInfo(file);
                    // First transaction: it either creates a New import monitor record for the
                    // file, or loads the record being reprocessed, raises its retry count and
                    // points fi at the copy in the error folder.
                    conn.InvokeMethodInTransactionWithRetries<bool>(delegate(TordeniaDbConnection c, object[] e)
                    {
                        if (!intfLogDocEntry.HasValue)
                        {
                            intfMon = intfMonProv.GetNewBO();
                            intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.New;
                            intfMon.Direction = TordeniaInterfaceMonitorDirection.Import;
                            intfMon.InterfaceTypeCode = ((int)SboLinkDocumentType.SalesReturn).ToString();
                            intfMon.FileName = fi.Name;

                            intfMonProv.AddBO(intfMon);
                        }
                        else
                        {
                            intfMon = intfMonProv.GetBO(intfLogDocEntry.Value);
                            fi = new FileInfo(Path.Combine(errorPath, intfMon.FileName));
                            intfMon.NumberOfRetries++;
                        }

                        return true;
                    });
                    // Lets the catch below tell a failed import (status Error) from a failure
                    // after the return was created, such as archiving (status stays Processed).
                    bool imported = false;
                    try
                    {
                        // Import final, can only write changes directly to DB (forcing one associated connection for now)
                        int? linkedDocEntry = null;
                        // The import runs in its own transaction on the provider's connection. The
                        // interface receives the file path and must get an SboConnection, which
                        // Validate.IsOfType checks.
                        this.Connection.InvokeMethodInTransactionWithRetries<bool>(
                            delegate(TordeniaDbConnection connInDelegate, object[] parameters)
                            {
                                Validate.IsOfType(connInDelegate, "Connection", typeof(SboConnection));
                                SboConnection sboConn = (SboConnection)connInDelegate;
                                linkedDocEntry = sboSalesReturnInterface.ImportSalesReturn(fi.FullName, sboConn);
                                return true;
                            });
                        imported = true;

                        // The new DocEntry is stored on the monitor so that the last transaction
                        // can look up its DocNum.
                        intfMon.LinkedDocEntry = linkedDocEntry;
                        intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;
                        TordeniaInterfaceMonitorLine intfLine = intfMonProv.GetNewAddedLine(intfMon, true);
                        intfLine.CreateDateTime = DateTime.Now;
                        intfLine.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;

                        // After a successful import the file is moved to the archive folder. If it
                        // is no longer at its source path, the catch below records it; the entry
                        // stays Processed because the return was created.
                        string destFile = Path.Combine(archivePath, fi.Name);

                        if (File.Exists(fi.FullName))
                        {
                            File.Move(fi.FullName, destFile);
                        }
                        else
                        {
                            throw new FensanixException(FensanixErrors.FileNotFound(s_log, fi.FullName));
                        }
                    }
                    catch (Exception ex)
                    {
                        // Logs the error, sets the status from the imported flag, adds an Error
                        // line with the message and moves the file to the error folder. A missing
                        // source file is raised again as FileNotFound and handled by the inner
                        // catch.
                        s_log.Error(string.Empty, ex);
                        try
                        {
                            intfMon.InterfaceStatus = imported ? TordeniaInterfaceMonitorStatus.Processed : TordeniaInterfaceMonitorStatus.Error;
                            TordeniaInterfaceMonitorLine intfLine = intfMonProv.GetNewAddedLine(intfMon, true);
                            intfLine.CreateDateTime = DateTime.Now;
                            intfLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                            intfLine.Message = SboProvider.GetErrorMessage(ex);

                            string destFile = Path.Combine(errorPath, fi.Name);

                            if (File.Exists(fi.FullName))
                            {
                                File.Move(fi.FullName, destFile);
                            }
                            else
                            {
                                throw new FensanixException(FensanixErrors.FileNotFound(s_log, fi.FullName));
                            }
                        }
                        catch (Exception ex2)
                        {
                            s_log.Error(string.Empty, ex2);
                            intfMon.InterfaceStatus = imported ? TordeniaInterfaceMonitorStatus.Processed : TordeniaInterfaceMonitorStatus.Error;
                            TordeniaInterfaceMonitorLine intfLine =
                                intfMonProv.GetNewAddedLine(intfMon, true);
                            intfLine.CreateDateTime = DateTime.Now;
                            intfLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                            intfLine.Message = ex2.Message;
                        }
                    }
                    // Third transaction, run whether the import succeeded or not. If a DocEntry
                    // was linked, the DocNum is read from the return, and then the monitor record
                    // and its new lines are saved.
                    conn.InvokeMethodInTransactionWithRetries<bool>(
                       delegate(TordeniaDbConnection connInDelegate, object[] parameters)
                       {
                           if (intfMon.LinkedDocEntry.HasValue)
                           {
                               //get the docNum
                               string querSearchDoc = SboCommands.GetQueryGetSalesReturn(
                                       intfMon.LinkedDocEntry.Value, connInDelegate.DbCultureInfo);
                               using (ISboRecordset recSetSearchDoc = SboRecordsetHelper.RunQuery(s_log, querSearchDoc, connInDelegate))
                               {
                                   // If no return is found for the DocEntry, LinkedDocNum keeps
                                   // its previous value.
                                   if (!recSetSearchDoc.EoF)
                                   {
                                       intfMon.LinkedDocNum = recSetSearchDoc.GetTypedValue<int>("DocNum");
                                   }
                               }
                           }

                           intfMonProv.UpdateBO(intfMon);


                           return true;
                       });

                }
            }
            catch (Exception ex)
            {
                // Only logs. Files not yet processed when the exception occurred are left in the
                // source folder for a later run.
                s_log.Error(string.Empty, ex);
            }
        }


        /// <summary>
        /// Turns interface data into an XML return. It copies the header and header UDFs, picks the
        /// ship-to address by matching all address parts, builds one document line per batch
        /// sub-line, adds the return through AddBOXml and returns the new DocEntry.
        /// </summary>
        public int ImportSalesReturnData(SboSalesReturnData salesReturnData)
        {
            // These three dictionaries are passed by ref to every line conversion, so reason,
            // serial and batch data build up across all lines.
            TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>> itemReasonInfo = null;
            TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> itemSerialNumberDetails = null;
            TordeniaDictionary<string, TordeniaBOMBODocumentLinesRow> batchNumbersPerItemCode = null;

            var salesReturnSplitter = new TordeniaXmlSalesReturn();
            TordeniaBOMBODocumentRow boRow = salesReturnSplitter.GetNewAddedDocument();

            boRow.CardCode = salesReturnData.CardCode;
            boRow.CardName = salesReturnData.CardName;
            boRow.Comments = salesReturnData.Comments;
            boRow.DocDueDate = TordeniaXmlBOHelper.DateAsString(salesReturnData.DocDueDate);
            boRow.NumAtCard = salesReturnData.NumAtCard;

            //Assign UDF fields
            foreach (string field in salesReturnData.UserFields.Keys)
            {
                if (salesReturnData.UserFields[field] != null)
                {
                    // Null UDF values are skipped, so the header keeps its defaults for those
                    // fields.
                    boRow[field] = salesReturnData.UserFields[field];
                }
            }

            // get the ship to code for the BP based on the ship to addresses in the file -
            // find the first ship to address corresponding to country, street, city, zip code
            boRow.ShipToCode = null;

            // Lists the card's addresses of type S. ShipToCode is cleared first, so a leftover
            // value cannot count as a match.
            string query = SboCommands.GetQueryGetAddresses(boRow.CardCode, "S", null, Connection.DbCultureInfo);
            using (ISboRecordset shipToAddr = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                FensanixError incorrectAddressInfoError = null;
                // Compares country, street, city and zip code without regard to case, in that
                // order, and takes the first address that matches all four. For each mismatching
                // address, the error for its first differing part replaces the previous one. So if
                // address one differs in city and address two in zip code, the zip code error is
                // the one thrown.
                while (!shipToAddr.EoF)
                {
                    if (String.Compare(shipToAddr.GetTypedValue<string>("Country"), salesReturnData.ShipTo.CountryCode, StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        incorrectAddressInfoError = FensanixErrors.IncorrectCountryImportedShipToAddressFoundForBP(null, boRow.CardCode, shipToAddr.GetTypedValue<string>("Country"), salesReturnData.ShipTo.CountryCode);
                    }
                    else if (String.Compare(shipToAddr.GetTypedValue<string>("Street"), salesReturnData.ShipTo.Street, StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        incorrectAddressInfoError = FensanixErrors.IncorrectStreetImportedShipToAddressFoundForBP(null, boRow.CardCode, shipToAddr.GetTypedValue<string>("Street"), salesReturnData.ShipTo.Street);
                    }
                    else if (String.Compare(shipToAddr.GetTypedValue<string>("City"), salesReturnData.ShipTo.City, StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        incorrectAddressInfoError = FensanixErrors.IncorrectCityImportedShipToAddressFoundForBP(null, boRow.CardCode, shipToAddr.GetTypedValue<string>("City"), salesReturnData.ShipTo.City);
                    }
                    else if (String.Compare(shipToAddr.GetTypedValue<string>("ZipCode"), salesReturnData.ShipTo.PostalCode, StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        incorrectAddressInfoError = FensanixErrors.IncorrectZipCodeImportedShipToAddressFoundForBP(null, boRow.CardCode, shipToAddr.GetTypedValue<string>("ZipCode"), salesReturnData.ShipTo.PostalCode);
                    }
                    else
                    {
                        boRow.ShipToCode = shipToAddr.GetTypedValue<string>("Address");
                        break;
                    }

                    shipToAddr.MoveNext();
                }

                // Without any ship-to address, NoShipToAddressFoundForBP is thrown. When addresses
                // exist but none matched, the last mismatch error is logged and thrown.
                if (String.IsNullOrEmpty(boRow.ShipToCode))
                {
                    if (incorrectAddressInfoError == null)
                    {
                        throw new FensanixException(FensanixErrors.NoShipToAddressFoundForBP(s_log, boRow.CardCode));
                    }

                    s_log.Error(incorrectAddressInfoError);
                    throw new FensanixException(incorrectAddressInfoError);
                }
            }

            // One DocumentLineInfo is reused for all batch sub-lines of a line. A line with no
            // sub-lines adds nothing to the return.
            foreach (SboSalesReturnLineData line in salesReturnData.Lines)
            {
                // we create the object, then for each batch (if there are any) we add the line to BOM
                DocumentLineInfo docLine = new DocumentLineInfo();
                docLine.WarehouseCode = line.WarehouseCode;
                docLine.ItemCode = line.ItemCode;
                docLine.Uom = line.Uom;
                docLine.UnitPrice = line.UnitPrice;
                // BaseEntry starts as the base DocNum. For a delivery base it is replaced by the
                // DocEntry found for that DocNum and line.
                docLine.BaseEntry = line.BaseDocNum;
                docLine.BaseLine = line.BaseLine;
                // A base type of 0 leaves the line's BaseType at its default value.
                if (!line.BaseType.Equals(0))
                {
                    docLine.BaseType = (SboLinkDocumentType)line.BaseType;
                }

                docLine.Quantity = line.Quantity;
                if (line.Lines.Count > 0)
                {
                    // For a delivery base, the UoM factor and the DocEntry of the delivery its DocNum
                    // names are taken from the delivery line. If the delivery line is not found, or
                    // the base is not a delivery, 1 is used.
                    if (line.BaseType == (int)(SboLinkDocumentType.SalesDeliveryNote))
                    {
                        // Matches the delivery by DocNum and LineNum. NumPerMsr becomes the UoM
                        // factor and DocEntry becomes the real base entry.
                        var query1 = BuildQuery.GetSalesDeliveryQuantityPerUom(line.BaseDocNum, line.BaseLine, Connection.DbCultureInfo);
                        var recSet = SboRecordsetHelper.RunQuery(s_log, query1, Connection);
                        if (!recSet.EoF)
                        {
                            docLine.QuantityPerUom = recSet.GetTypedValue<double>("NumPerMsr");
                            docLine.BaseEntry = recSet.GetTypedValue<int>("DocEntry");
                        }
                        else
                        {
                            docLine.QuantityPerUom = 1;
                        }
                    }
                    else
                    {
                        docLine.QuantityPerUom = 1;
                    }
                    // Reset for each sub-line, so a logistic unit found by one sub-line's SSCC
                    // does not carry over to the next sub-line.
                    var initialLogUnitIdentKey = docLine.LogisticUnitIdentKey;
                    foreach (TordeniaDocumentLineData batch in line.Lines)
                    {
                        docLine.BatchNumber1 = batch.BatchNumber;
                        docLine.BatchNumber2 = batch.BatchNumber2;
                        docLine.BestBeforeDate = null;
                        // An expiry date whose yyyyMMdd form is 00010101, the date of
                        // DateTime.MinValue, is treated as no best-before date, so BestBeforeDate
                        // stays null.
                        if (batch.ExpiryDate != null)
                        {
                            if (!batch.ExpiryDate.Value.ToString("yyyyMMdd").Equals("00010101"))
                            {
                                docLine.BestBeforeDate = batch.ExpiryDate;
                            }
                        }

                        docLine.StorageLocationCode = batch.StorageLocationCode;
                        docLine.QualityStatusCode = batch.QualityStatusCode;

                        docLine.SSCC = batch.SSCC;
                        // The sub-line quantity replaces the line quantity. A line of 10 split
                        // into batches of 4 and 6 gives two document lines, one of 4 and one of 6.
                        docLine.Quantity = batch.Quantity;

                        docLine.LogisticUnitIdentKey = initialLogUnitIdentKey;
                        // The logistic unit key is looked up by SSCC. If no logistic unit has that
                        // SSCC, the key keeps the value it had before the sub-lines.
                        if (batch.SSCC != null)
                        {
                            //SBO does not provide the correct value for Lug_Id, so we need to find the correct value
                            string query2 = SboCommands.GetLuidbySSCC(batch.SSCC, Connection.DbCultureInfo);
                            var recSet2 = SboRecordsetHelper.RunQuery(s_log, query2, Connection);
                            if (!recSet2.EoF)
                            {
                                docLine.LogisticUnitIdentKey = recSet2.GetTypedValue<int>(
                                    "LogUnitIdentKey");
                            }
                        }
                        // Adds one XML row for the current state of docLine. Because docLine is
                        // mutated between calls, each row reflects the batch values it had at that
                        // moment.
                        TordeniaBOMBODocumentLinesRow boLine = DocumentInfoHelper.AddDocumentLineInfoToBOMBO(
                                docLine, (int)salesReturnSplitter.BO.AdmInfo.Object,
                                salesReturnSplitter.BO.Document_Lines, null,
                                null, Connection, null,
                                ref itemSerialNumberDetails, ref itemReasonInfo, ref batchNumbersPerItemCode, true);
                        //Assign UDF fields
                        foreach (string field in line.UserFields.Keys)
                        {
                            if (line.UserFields[field] != null)
                            {
                                boLine.UserFields[field] = line.UserFields[field];

                            }
                        }

                    }
                }
            }
            // Goes through the AddBOXml override, so series selection and delivery relinking also
            // apply to imported returns.
            DocumentRef returnDocumentRef = AddSalesReturn(salesReturnSplitter);
            return returnDocumentRef.DocEntry;
        }

        /// <summary>
        /// Exports one sales return in three transactions. The first creates or reloads the export
        /// monitor record. The second reads the header and lines, has the interface build the file
        /// and writes it. The third saves the monitor, or deletes it when nothing was exported.
        /// </summary>
        public void Export(int salesReturnDocEntry, int? intfLogDocEntry, TordeniaDbConnection conn)
        {
            var intfMonProv = new TordeniaInterfaceMonitorProvider(conn);
            TordeniaInterfaceMonitor intfMon = null;
            conn.InvokeMethodInTransactionWithRetries<bool>(
                delegate(TordeniaDbConnection c, object[] e)
                {
                    // A new export monitor stores the return's DocEntry. On reprocessing, the
                    // existing record is loaded and its retry count raised.
                    if (!intfLogDocEntry.HasValue)
                    {
                        intfMon = intfMonProv.GetNewBO();
                        intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.New;
                        intfMon.Direction = TordeniaInterfaceMonitorDirection.Export;
                        intfMon.InterfaceTypeCode = ((int)SboLinkDocumentType.SalesReturn).ToString();

                        intfMon.LinkedDocEntry = salesReturnDocEntry;

                        intfMonProv.AddBO(intfMon);
                    }
                    else
                    {
                        intfMon = intfMonProv.GetBO(intfLogDocEntry.Value);
                        intfMon.NumberOfRetries++;
                    }

                    return true;
                });

            //We need to encapsulate the code that exports the objects into a try clause, because if the export fails the TordeniaInterfaceMonitor object must be updated
            //Together with the TordeniaInterfaceMonitorLine
            bool doExportDocument = true;
            // Errors are caught inside the delegate, so it still returns true, and the Error
            // status and message line stay on intfMon for the save below.
            conn.InvokeMethodInTransactionWithRetries<bool>(delegate(TordeniaDbConnection connInDelegate, object[] parameters)
                {
                    try
                    {
                        var tordeniaConfigProv = new TordeniaConfigProvider(connInDelegate);
                        TordeniaConfig config = tordeniaConfigProv.GetBO("IM_O_PTH");

                        IConvertor convertor = new TordeniaConvertorProvider(connInDelegate).GetConvertor(config.ConvertorCode);
                        string targetPath = Convert.ToString(convertor.ConvertStringToObject(config.ConfigValue));

                        var tordeniaSboSalesReturn = new SboSalesReturnData();
                        var querGetExportData = BuildQuery.GetSboSalesReturnHeader(
                            salesReturnDocEntry, connInDelegate.DbCultureInfo);

                        ISboSalesReturnInterface sboSalesReturnInterface;
                        byte[] xmlAsBytes;
                        string fileName;
                        // The header row is read without an EoF check, so it assumes the query
                        // finds the return.
                        using (ISboRecordset sboSalesReturnHeader = SboRecordsetHelper.RunQuery(s_log, querGetExportData, connInDelegate))
                        {
                            tordeniaSboSalesReturn.DocEntry = sboSalesReturnHeader.GetTypedValue<int>("DocEntry");
                            tordeniaSboSalesReturn.DocCur = sboSalesReturnHeader.GetTypedValue<string>("DocCur");
                            tordeniaSboSalesReturn.DocNum = sboSalesReturnHeader.GetTypedValue<int>("DocNum");
                            tordeniaSboSalesReturn.CardCode = sboSalesReturnHeader.GetTypedValue<string>("CardCode");
                            tordeniaSboSalesReturn.CardName = sboSalesReturnHeader.GetTypedValue<string>("CardName");
                            tordeniaSboSalesReturn.NumAtCard = sboSalesReturnHeader.GetTypedValue<string>("NumAtCard");
                            tordeniaSboSalesReturn.DocDueDate = sboSalesReturnHeader.GetTypedValue<DateTime>("DocDueDate");
                            tordeniaSboSalesReturn.DocDate = sboSalesReturnHeader.GetTypedValue<DateTime>("DocDate");
                            tordeniaSboSalesReturn.Comments = sboSalesReturnHeader.GetTypedValue<string>("Comments");
                            tordeniaSboSalesReturn.FederalTaxID = sboSalesReturnHeader.GetTypedValue<string>("LicTradNum");
                            tordeniaSboSalesReturn.GLN = sboSalesReturnHeader.GetTypedValue<string>("GlblLocNum");
                            tordeniaSboSalesReturn.DocTotal = sboSalesReturnHeader.GetTypedValue<Double>("DocTotal");
                            tordeniaSboSalesReturn.VatSum = sboSalesReturnHeader.GetTypedValue<Double>("VatSum");
                            tordeniaSboSalesReturn.DiscSum = sboSalesReturnHeader.GetTypedValue<Double>("DiscSum");

                            tordeniaSboSalesReturn.ShipTo.CardCode = tordeniaSboSalesReturn.CardCode;
                            tordeniaSboSalesReturn.ShipTo.ContactName = sboSalesReturnHeader.GetTypedValue<string>("Name");
                            tordeniaSboSalesReturn.ShipTo.CardName = sboSalesReturnHeader.GetTypedValue<string>("CardName");
                            // Street and house number are joined with a space and trimmed. Street
                            // Main with an empty number gives Main, without a trailing space.
                            tordeniaSboSalesReturn.ShipTo.Street = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1}", sboSalesReturnHeader.GetTypedValue<string>("StreetS"), sboSalesReturnHeader.GetTypedValue<string>("StreetNoS")).Trim();
                            tordeniaSboSalesReturn.ShipTo.PostalCode = sboSalesReturnHeader.GetTypedValue<string>("ZipCodeS");
                            tordeniaSboSalesReturn.ShipTo.City = sboSalesReturnHeader.GetTypedValue<string>("CityS");
                            tordeniaSboSalesReturn.ShipTo.CountryCode = sboSalesReturnHeader.GetTypedValue<string>("CountryS");
                            tordeniaSboSalesReturn.ShipTo.GLN = sboSalesReturnHeader.GetTypedValue<string>("GlbLocNumS");

                            tordeniaSboSalesReturn.BillTo.CardCode = tordeniaSboSalesReturn.CardCode;
                            tordeniaSboSalesReturn.BillTo.ContactName = sboSalesReturnHeader.GetTypedValue<string>("Name");
                            tordeniaSboSalesReturn.BillTo.CardName = sboSalesReturnHeader.GetTypedValue<string>("CardName");
                            tordeniaSboSalesReturn.BillTo.Street = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1}", sboSalesReturnHeader.GetTypedValue<string>("StreetB"), sboSalesReturnHeader.GetTypedValue<string>("StreetNoB")).Trim();
                            tordeniaSboSalesReturn.BillTo.PostalCode = sboSalesReturnHeader.GetTypedValue<string>("ZipCodeB");
                            tordeniaSboSalesReturn.BillTo.City = sboSalesReturnHeader.GetTypedValue<string>("CityB");
                            tordeniaSboSalesReturn.BillTo.CountryCode = sboSalesReturnHeader.GetTypedValue<string>("CountryB");
                            tordeniaSboSalesReturn.BillTo.GLN = sboSalesReturnHeader.GetTypedValue<string>("GlbLocNumB");

                            //Add User Field values
                            for (int i = 0; i < sboSalesReturnHeader.FieldCount; i++)
                            {
                                string fieldName = sboSalesReturnHeader.GetFieldName(i);
                                if (fieldName.StartsWith("U_"))
                                {
                                    tordeniaSboSalesReturn.UserFields.Add(fieldName, sboSalesReturnHeader[i]);
                                }
                            }
                        }

                        // The lines query can return several rows for one document line, one per
                        // batch, and each row becomes its own line entry with the same LineNr.
                        querGetExportData = BuildQuery.GetSboSalesReturnLines(
                            salesReturnDocEntry, connInDelegate.DbCultureInfo);
                        using (ISboRecordset sboSalesReturnLines = SboRecordsetHelper.RunQuery(s_log, querGetExportData, connInDelegate))
                        {
                            if (!sboSalesReturnLines.EoF)
                            {
                                // The U_ column names are collected once from the recordset's
                                // fields and then read by name for each row.
                                List<string> fieldNames = new List<string>();

                                //Load field names to be addded
                                for (int i = 0; i < sboSalesReturnLines.FieldCount; i++)
                                {
                                    string fieldName = sboSalesReturnLines.GetFieldName(i);
                                    if (fieldName.StartsWith("U_"))
                                    {
                                        fieldNames.Add(fieldName);
                                    }
                                }

                                while (!sboSalesReturnLines.EoF)
                                {
                                    var returnLine = new SboSalesReturnLineData()
                                    {
                                        LineNr = sboSalesReturnLines.GetTypedValue<int>("LineNum"),
                                        ItemCode = sboSalesReturnLines.GetTypedValue<string>("ItemCode"),
                                        ItemDescr = sboSalesReturnLines.GetTypedValue<string>("Dscription"),
                                        Quantity = sboSalesReturnLines.GetTypedValue<double>("Quantity"),
                                        Uom = sboSalesReturnLines.GetTypedValue<string>("unitMsr"),
                                        UnitPrice = sboSalesReturnLines.GetTypedValue<double>("Price"),
                                        VatPct = sboSalesReturnLines.GetTypedValue<double>("VatPrcnt"),
                                        DiscPct = sboSalesReturnLines.GetTypedValue<double>("DiscPrcnt"),
                                        Currency = sboSalesReturnLines.GetTypedValue<string>("Currency"),
                                        LineTotal = sboSalesReturnLines.GetTypedValue<double>("LineTotal"),
                                        LineVat = sboSalesReturnLines.GetTypedValue<double>("LineVat"),
                                        PriceBeforeDiscount =sboSalesReturnLines.GetTypedValue<double>("PriceBefDi"),
                                        WarehouseCode= sboSalesReturnLines.GetTypedValue<string>("WhsCode"),
                                        BaseEntry= sboSalesReturnLines.GetTypedValue<int>("BaseEntry"),
                                        BaseLine= sboSalesReturnLines.GetTypedValue<int>("BaseLine"),
                                        BaseType = sboSalesReturnLines.GetTypedValue<int>("BaseType"),
                                        BaseRef = sboSalesReturnLines.GetTypedValue<string>("BaseRef"),
                                        BaseDocNum= sboSalesReturnLines.GetTypedValue<int>("BaseDocNum"),

                                    };
                                    //Add UDF values
                                    foreach (string fieldName in fieldNames)
                                    {
                                        returnLine.UserFields.Add(fieldName, sboSalesReturnLines[fieldName]);
                                    }

                                    tordeniaSboSalesReturn.Lines.Add(returnLine);

                                    sboSalesReturnLines.MoveNext();
                                }
                            }
                        }

                        // If no interface type resolves, or Export returns false, no file is
                        // written and doExportDocument makes the last transaction delete the
                        // monitor record.
                        sboSalesReturnInterface = GetSboSalesReturnInterface(connInDelegate);

                        if (sboSalesReturnInterface != null && sboSalesReturnInterface.Export(tordeniaSboSalesReturn, out xmlAsBytes, out fileName, connInDelegate))
                        {
                            // A reprocessed export reuses the file name stored on the monitor, so
                            // a retry targets the same file.
                            if (string.IsNullOrEmpty(intfMon.FileName))
                            {
                                intfMon.FileName = fileName;
                            }
                            else
                            {
                                fileName = intfMon.FileName;
                            }

                            Directory.CreateDirectory(targetPath);

                            string finalPath = Path.Combine(targetPath, fileName);
                            // An existing target file is never overwritten. New content is first
                            // written to a .tmp file and then moved to the final name, so the
                            // final name never holds a partly written file.
                            if (!File.Exists(finalPath))
                            {
                                File.WriteAllBytes(finalPath + ".tmp", xmlAsBytes);
                                File.Move(finalPath + ".tmp", finalPath);
                            }
                        }
                        else
                        {
                            doExportDocument = false;
                        }

                        // Set even when nothing was exported. In that case the record is deleted
                        // afterwards anyway.
                        intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;
                        TordeniaInterfaceMonitorLine intfLine = intfMonProv.GetNewAddedLine(intfMon, true);
                        intfLine.CreateDateTime = DateTime.Now;
                        intfLine.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;
                    }
                    catch (Exception ex)
                    {
                        s_log.Error(string.Empty, ex);
                        intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Error;
                        TordeniaInterfaceMonitorLine intfLine = intfMonProv.GetNewAddedLine(intfMon, true);
                        intfLine.CreateDateTime = DateTime.Now;
                        intfLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                        intfLine.Message = ex.Message;
                    }
                    return true;
                });

            //This code has to execute in another transaction, because we might want to delete the intfMon object, and that is only possible in a different transaction
            conn.InvokeMethodInTransactionWithRetries<bool>(
                delegate(TordeniaDbConnection c, object[] e)
                {
                    // Runs in its own transaction, separate from the export above. The record is
                    // saved when an export took place, including one marked Error, and deleted
                    // when the interface exported nothing.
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

        /// <summary>
        /// Same lookup as GetSboSalesReturnInterface but for the second interface property, with
        /// the result cached in its own static field. It returns a new instance, or null when the
        /// type cannot be resolved.
        /// </summary>
        private static ISboSalesReturn2Interface GetSboSalesReturn2Interface(TordeniaDbConnection conn)
        {
            if (s_sboSalesReturn2Interface == null)
            {
                lock (s_log)
                {
                    if (s_sboSalesReturn2Interface == null)
                    {
                        // Get the extension code for the SBO interface
                        TordeniaProperty interfaceTordeniaProperty = new TordeniaPropertyProvider(conn).GetBO("ISBOSR2");
                        using (TordeniaExtension extension = new TordeniaExtensionProvider(conn).GetBO(interfaceTordeniaProperty.ExtensionCode))
                        {
                            if (extension != null)
                            {
                                // Get the type of the extension
                                string extensionType = extension.Type;
                                s_sboSalesReturn2Interface = TypeResolver.GetType(extensionType, false);

                                if (s_sboSalesReturn2Interface == null)
                                {
                                    s_log.ErrorFormat("Interfacing extension - The extension of type '{0}' can NOT be found.", extensionType);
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
            return s_sboSalesReturn2Interface != null ? (ISboSalesReturn2Interface)Activator.CreateInstance(s_sboSalesReturn2Interface) : null;
        }

        /// <summary>
        /// Same three-transaction flow as Export, except that the interface builds the file from
        /// the DocEntry itself, so no header or line data is read here.
        /// </summary>
        public void Export2(int docEntry, int? intfLogDocEntry, TordeniaDbConnection conn)
        {
            var intfMonProv = new TordeniaInterfaceMonitorProvider(conn);
            TordeniaInterfaceMonitor intfMon = null;
            conn.InvokeMethodInTransactionWithRetries<bool>(
                delegate(TordeniaDbConnection c, object[] e)
                {
                    if (!intfLogDocEntry.HasValue)
                    {
                        intfMon = intfMonProv.GetNewBO();
                        intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.New;
                        intfMon.Direction = TordeniaInterfaceMonitorDirection.Export;
                        intfMon.InterfaceTypeCode = ((int)SboLinkDocumentType.SalesReturn).ToString();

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

            //We need to encapsulate the code that exports the objects into a try clause, because if the export fails the TordeniaInterfaceMonitor object must be updated
            //Together with the TordeniaInterfaceMonitorLine
            bool doExportDocument = true;
            conn.InvokeMethodInTransactionWithRetries<bool>(delegate(TordeniaDbConnection connInDelegate, object[] parameters)
            {
                try
                {
                    var tordeniaConfigProv = new TordeniaConfigProvider(connInDelegate);
                    TordeniaConfig config = tordeniaConfigProv.GetBO("IM_O_PTH");

                    var convertor = new TordeniaConvertorProvider(connInDelegate).GetConvertor(config.ConvertorCode);
                    string targetPath = Convert.ToString(convertor.ConvertStringToObject(config.ConfigValue));

                    ISboSalesReturn2Interface sboSalesReturn2Interface = GetSboSalesReturn2Interface(connInDelegate);

                    byte[] xmlAsBytes;
                    string fileName;
                    // A missing interface or a false result from Export means no file is written,
                    // and the monitor record is deleted in the last transaction.
                    if (sboSalesReturn2Interface != null && sboSalesReturn2Interface.Export(docEntry, out xmlAsBytes, out fileName, connInDelegate))
                    {
                        if (string.IsNullOrEmpty(intfMon.FileName))
                        {
                            intfMon.FileName = fileName;
                        }
                        else
                        {
                            fileName = intfMon.FileName;
                        }

                        Directory.CreateDirectory(targetPath);

                        string finalPath = Path.Combine(targetPath, fileName);
                        // As in Export, an existing file is kept, and new content is written to a
                        // .tmp file and then moved to the final name.
                        if (!File.Exists(finalPath))
                        {
                            File.WriteAllBytes(finalPath + ".tmp", xmlAsBytes);
                            File.Move(finalPath + ".tmp", finalPath);
                        }
                    }
                    else
                    {
                        doExportDocument = false;
                    }

                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;
                    TordeniaInterfaceMonitorLine intfLine = intfMonProv.GetNewAddedLine(intfMon, true);
                    intfLine.CreateDateTime = DateTime.Now;
                    intfLine.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;
                }
                catch (Exception ex)
                {
                    s_log.Error(string.Empty, ex);
                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Error;
                    TordeniaInterfaceMonitorLine intfLine = intfMonProv.GetNewAddedLine(intfMon, true);
                    intfLine.CreateDateTime = DateTime.Now;
                    intfLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                    intfLine.Message = ex.Message;
                }
                return true;
            });

            //This code has to execute in another transaction, because we might want to delete the intfMon object, and that is only possible in a different transaction
            conn.InvokeMethodInTransactionWithRetries<bool>(
                delegate(TordeniaDbConnection c, object[] e)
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

        /// <summary>
        /// Resolves the generator type once, configured through the SALRETGE property, and returns
        /// a new generator bound to this provider's connection. It returns null when no extension
        /// is set or its type cannot be found, and a later call tries the lookup again.
        /// </summary>
        public ISalesReturnGenerator GetSalesReturnGenerator()
        {
            if (s_salesReturnGeneratorType == null)
            {
                lock (this)
                {
                    if (s_salesReturnGeneratorType == null)
                    {
                        // Get the extension code for the sales return generator
                        TordeniaProperty interfaceTordeniaProperty = new TordeniaPropertyProvider(Connection).GetBO("SALRETGE");
                        using (TordeniaExtension extension = new TordeniaExtensionProvider(Connection).GetBO(interfaceTordeniaProperty.ExtensionCode))
                        {
                            if (extension != null)
                            {
                                // Get the type of the extension
                                string extensionType = extension.Type;
                                s_salesReturnGeneratorType = TypeResolver.GetType(extensionType, false);

                                if (s_salesReturnGeneratorType == null)
                                {
                                    s_log.ErrorFormat("Sales return generator - The sales return generator of type '{0}' can NOT be found.", extensionType);
                                }
                            }
                            else
                            {
                                s_log.ErrorFormat("Sales return generator - No sales return generator is set.");
                            }
                        }
                    }
                }
            }

            if (s_salesReturnGeneratorType != null)
            {
                var generator = (ISalesReturnGenerator)Activator.CreateInstance(s_salesReturnGeneratorType);
                generator.Connection = Connection;
                return generator;
            }
            return null;
        }

        public TordeniaDictionary<string, TordeniaParameterValue> GetParametersSalesReturnGenerator()
        {
            // Reads the parameter values registered under the same key as the generator property,
            // keyed by parameter code.
            return new TordeniaParameterValueProvider(Connection).GetParameterValuesAsDictionary("SALRETGE", true, true, true, true);
        }

        /// <summary>
        /// Builds the SQL text for export and import lookups. Every table and column name goes
        /// through the escaping helpers, and values are formatted with the connection's culture.
        /// </summary>
        private static class BuildQuery
        {
            /// <summary>
            /// Selects all header columns plus address and contact columns. The address and contact
            /// tables are joined with LEFT JOIN, so a return without those rows is still found,
            /// with null in the extra columns.
            /// </summary>
            public static string GetSboSalesReturnHeader(int docEntry, CultureInfo cultInfo)
            {
                var stringBuilder = new StringBuilder();
                stringBuilder.AppendFormat("SELECT {0}.*", SqlCommandHelper.EscapeTableName("ORDN"));
                stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("RDN12", "StreetB"));
                stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("RDN12", "StreetS"));
                stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("RDN12", "StreetNoB"));
                stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("RDN12", "StreetNoS"));
                stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("RDN12", "CityB"));
                stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("RDN12", "CityS"));
                stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("RDN12", "ZipCodeB"));
                stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("RDN12", "ZipCodeS"));
                stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("RDN12", "CountryB"));
                stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("RDN12", "CountryS"));
                stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("RDN12", "GlbLocNumB"));
                stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("RDN12", "GlbLocNumS"));
                stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OCRD", "GlblLocNum"));
                stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OCPR", "CntctCode"));
                stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OCPR", "Name"));
                // The business partner table is joined with INNER JOIN, so a return whose card
                // code has no partner row yields no header row.
                stringBuilder.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName("ORDN"));
                stringBuilder.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("OCRD"));
                stringBuilder.AppendFormat("\r\n ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OCRD", "CardCode"), SqlCommandHelper.EscapeTableColumnName("ORDN", "CardCode"));
                stringBuilder.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("RDN12"));
                stringBuilder.AppendFormat("\r\n ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("RDN12", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("ORDN", "DocEntry"));
                stringBuilder.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("OCPR"));
                stringBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OCPR", "CntctCode"), SqlCommandHelper.EscapeTableColumnName("ORDN", "CntctCode"));
                stringBuilder.AppendFormat("\r\n WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("ORDN", "DocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultInfo));
                return stringBuilder.ToString();
            }

            /// <summary>
            /// Reads the delivery line matching the given DocNum and LineNum. The parameter named
            /// docNum is compared against the delivery's DocNum.
            /// </summary>
            public static string GetSalesDeliveryQuantityPerUom(int docNum, int lineNr, CultureInfo cultInfo)
            {
                var stringBuilder = new StringBuilder();

                // Selects every column of the delivery line, which makes NumPerMsr and DocEntry
                // available to ImportSalesReturnData.
                stringBuilder.AppendFormat("SELECT {0}.*", SqlCommandHelper.EscapeTableName("DLN1"));
                stringBuilder.AppendFormat("\r\nFROM {0}", SqlCommandHelper.EscapeTableName("DLN1"));
                stringBuilder.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("ODLN"));
                stringBuilder.AppendFormat("\r\n ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("ODLN", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("DLN1", "DocEntry"));
                stringBuilder.AppendFormat("\r\nWHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("ODLN", "DocNum"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(docNum, cultInfo));
                stringBuilder.AppendFormat("\r\nAND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("DLN1", "LineNum"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(lineNr, cultInfo));

                return stringBuilder.ToString();
            }
            /// <summary>
            /// Selects the return lines together with batch totals from a subquery. The subquery
            /// sums the allocated quantity per document line and batch and keeps only sums above
            /// zero. Because of the LEFT JOIN, a line with no batches still appears once with null
            /// batch columns, and a line with two batches appears twice. Rows are ordered by
            /// DocEntry and then LineNum.
            /// </summary>
            public static string GetSboSalesReturnLines(int docEntry, CultureInfo cultInfo)
            {
                var stringBuilder = new StringBuilder();
                stringBuilder.AppendFormat("SELECT {0}.*", SqlCommandHelper.EscapeTableName("RDN1"));
                stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("batches", "DistNumber"));
                stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("batches", "ExpDate"));
                stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("batches", "AllocQty"));
                stringBuilder.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName("RDN1"));
                stringBuilder.Append("\r\n LEFT JOIN (");
                stringBuilder.AppendFormat("\r\n    SELECT {0}", SqlCommandHelper.EscapeTableColumnName("OITL", "DocEntry"));
                stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OITL", "DocLine"));
                stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OITL", "DocType"));
                stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OBTN", "DistNumber"));
                stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OBTN", "ExpDate"));
                stringBuilder.AppendFormat(", SUM( {0} ) AS {1}", SqlCommandHelper.EscapeTableColumnName("ITL1", "AllocQty"), SqlCommandHelper.EscapeColumnName("AllocQty"));
                stringBuilder.AppendFormat("\r\n    FROM {0}", SqlCommandHelper.EscapeTableName("OITL"));
                stringBuilder.AppendFormat("\r\n    INNER JOIN {0}", SqlCommandHelper.EscapeTableName("ITL1"));
                stringBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("ITL1", "LogEntry"), SqlCommandHelper.EscapeTableColumnName("OITL", "LogEntry"));
                stringBuilder.AppendFormat("\r\n    INNER JOIN {0}", SqlCommandHelper.EscapeTableName("OBTN"));
                stringBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OBTN", "ItemCode"), SqlCommandHelper.EscapeTableColumnName("ITL1", "ItemCode"));
                stringBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OBTN", "SysNumber"), SqlCommandHelper.EscapeTableColumnName("ITL1", "SysNumber"));
                stringBuilder.AppendFormat("\r\n    WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OITL", "DocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultInfo));
                // The subquery is restricted to inventory log rows with this StockEff value, as
                // well as to this DocEntry.
                stringBuilder.AppendFormat("\r\n AND {0} = 2", SqlCommandHelper.EscapeTableColumnName("OITL", "StockEff"));
                // Grouping by document, line, type and batch gives one total per batch of each
                // line. The HAVING clause then drops batches that net to zero or less.
                stringBuilder.AppendFormat("\r\n    GROUP BY {0}", SqlCommandHelper.EscapeTableName("DocEntry"));
                stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableName("DocLine"));
                stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableName("DocType"));
                stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableName("DistNumber"));
                stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableName("ExpDate"));
                stringBuilder.AppendFormat(" HAVING SUM( {0} ) > 0", SqlCommandHelper.EscapeTableColumnName("ITL1", "AllocQty"));
                // The subquery is matched on DocEntry, line number and object type, so log rows of
                // other document types with the same DocEntry are not joined.
                stringBuilder.AppendFormat("\r\n ) {0} ON {1} = {2}", SqlCommandHelper.EscapeTableName("batches"), SqlCommandHelper.EscapeTableColumnName("batches", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("RDN1", "DocEntry"));
                stringBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("batches", "DocLine"), SqlCommandHelper.EscapeTableColumnName("RDN1", "LineNum"));
                stringBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("batches", "DocType"), SqlCommandHelper.EscapeTableColumnName("RDN1", "ObjType"));
                stringBuilder.AppendFormat("\r\n WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("RDN1", "DocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultInfo));
                stringBuilder.AppendFormat("\r\n ORDER BY {0}", SqlCommandHelper.EscapeTableColumnName("RDN1", "DocEntry"));
                stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("RDN1", "LineNum"));

                return stringBuilder.ToString();
            }
        }
    }
}
