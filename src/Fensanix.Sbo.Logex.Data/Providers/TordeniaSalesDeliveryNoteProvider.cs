/*
 * Creates sales delivery notes in SBO in three ways: directly from a business object or XML rows,
 * through a configurable generator that works from pick lists or bulk shipping data, or by
 * converting a stored sales shipping document line by line. Both direct add paths choose a
 * document series from the first line whose item is not a logistic carrier, then hand the document
 * to the base provider. The pick-list path looks up the base types of the selected pick lists. It
 * runs the sales delivery generator for sales pick lists and the stock transfer provider for
 * warehouse transfer pick lists, and returns all created references together. The shipping
 * conversion runs in one transaction scope: it reads the shipping lines twice, saves the note
 * through AddBO, then writes pick list links and serial number links and closes the shipping
 * document.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Transactions;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Generators;
using Fensanix.Sbo.Logex.Data.Generators.AdditionalExpensesGenerators;
using Fensanix.Sbo.Logex.Data.Generators.SalesDeliveryNoteGenerators;
using Fensanix.Sbo.Logex.Data.Utilities;
using SBO = Fensanix.Foundation.Data.Sbo.Utilities.SboRecordsetHelper;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Class TordeniaSalesDeliveryNoteProvider
    /// </summary>
    /// <seealso cref="Fensanix.Foundation.Data.Sbo.Providers.Generics.SboSalesDeliveryNoteProvider&lt;Fensanix.Sbo.Logex.Data.BusinessObjects.TordeniaSalesDeliveryNote, Fensanix.Sbo.Logex.Data.BusinessObjects.TordeniaSalesDeliveryNoteLine&gt;" />
    public partial class TordeniaSalesDeliveryNoteProvider : SboSalesDeliveryNoteProvider<TordeniaSalesDeliveryNote, TordeniaSalesDeliveryNoteLine>
    {
        /// <summary>
        /// Static, so whatever value is stored here is shared by every instance of this provider
        /// rather than held per connection.
        /// </summary>
        private static Type s_salesDeliveryGeneratorType;
        private static Type s_sboSalesDeliveryInterface;
        private static Type s_sboSalesDelivery2Interface;

        #region /* LEGACY CODE */
        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaSalesDeliveryNoteProvider"/> class.
        /// </summary>
        public TordeniaSalesDeliveryNoteProvider()
            : base()
        {
            //nothing
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaSalesDeliveryNoteProvider"/> class.
        /// </summary>
        /// <param name="conn">Database connection</param>
        public TordeniaSalesDeliveryNoteProvider(TordeniaDbConnection conn)
            : base()
        {
            // The connection is set after the base constructor has run, so anything the base
            // constructor does cannot see this connection yet.
            this.Connection = conn;
        }
        #endregion

        /// <summary>
        /// Adds the bo.
        /// </summary>
        /// <param name="bo">The bo.</param>
        /// <returns>System.String.</returns>
        public override string AddBO(TordeniaSalesDeliveryNote bo)
        {
            // Passing null means no item info cache is supplied, and returnable items are still
            // added by the overload chain.
            return this.AddBO(bo, null);
        }

        /// <summary>
        /// Adds the bo.
        /// </summary>
        /// <param name="bo">The bo.</param>
        /// <param name="itemInfosCache">The item infos cache.</param>
        /// <returns>System.String.</returns>
        public string AddBO(TordeniaSalesDeliveryNote bo, TordeniaDictionary<string, TordeniaItemInfo> itemInfosCache)
        {
            // Defaults to adding returnable items; the sales shipping conversion below calls the
            // three-argument overload with false instead.
            return this.AddBO(bo, itemInfosCache, true);
        }

        /// <summary>
        /// Adds the bo.
        /// </summary>
        /// <param name="bo">The bo.</param>
        /// <param name="itemInfosCache">The item infos cache.</param>
        /// <param name="addReturnableItems">if set to <c>true</c> [add returnable items].</param>
        /// <returns>System.String.</returns>
        public string AddBO(TordeniaSalesDeliveryNote bo, TordeniaDictionary<string, TordeniaItemInfo> itemInfosCache, bool addReturnableItems)
        {
            TordeniaGeneralProvider generalProvider = new TordeniaGeneralProvider(this.Connection);
            TordeniaItemAllConnectionsProvider itemConnectionsProvider = new TordeniaItemAllConnectionsProvider(this.Connection);
            string docObjectCode = bo.DocObjectCodeEx;
            // Reads Lines[0], so the document must have at least one line before this is called.
            // The first line's code is the starting value handed to the carrier check.
            string firstDocumentItemCode = bo.Lines[0].ItemCode;
            // IsLogisticCarrier is passed as a method group, so the helper can test each line's
            // item against the item connection data without this method knowing how carriers are
            // stored.
            firstDocumentItemCode = GetFirstNonLogisticCarrierItemCode(bo, itemConnectionsProvider.IsLogisticCarrier, firstDocumentItemCode);
            // The series is chosen here, before returnable items are appended in the next step, so
            // it depends only on the lines the caller supplied.
            SetDocumentSeriesIfNeeded(bo, generalProvider.GetDocumentSeries, docObjectCode, firstDocumentItemCode);
            if (addReturnableItems)
            {
                // Runs on SboConnection rather than Connection and may reuse the supplied item
                // info cache; with a null cache the helper receives null.
                SboDocumentHelper.AddReturnableItemsToDocument<TordeniaSalesDeliveryNote, TordeniaSalesDeliveryNoteLine>(this.SboConnection, bo, itemInfosCache);
            }

            // Only after the series and optional returnable lines are in place is the document
            // handed to the base provider, whose returned string is the new document key used by
            // callers.
            return base.AddBO(bo);
        }

        /// <summary>
        /// Adds the bo XML.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <param name="documentLines">The document lines.</param>
        /// <param name="docObjectType">The doc object type.</param>
        /// <param name="serializeBO">The serialize bo.</param>
        /// <returns>System.String.</returns>
        public override string AddBOXml(TordeniaBOMBODocumentRow document, List<TordeniaBOMBODocumentLinesRow> documentLines, string docObjectType, Func<string> serializeBO)
        {
            TordeniaGeneralProvider generalProvider = new TordeniaGeneralProvider(this.Connection);
            TordeniaItemAllConnectionsProvider itemConnectionsProvider = new TordeniaItemAllConnectionsProvider(this.Connection);
            // Same series selection as AddBO, but for raw XML rows; documentLines must not be
            // empty because element 0 is read. No returnable items are added on this path.
            string firstDocumentItemCode = documentLines[0].ItemCode;
            firstDocumentItemCode = GetFirstNonLogisticCarrierItemCode(documentLines, itemConnectionsProvider.IsLogisticCarrier, firstDocumentItemCode);
            SetDocumentSeriesIfNeeded(document, generalProvider.GetDocumentSeries, docObjectType, firstDocumentItemCode);
            // serializeBO is passed through untouched, so the XML is produced only inside the base
            // implementation, after the series has been set on the header row.
            return base.AddBOXml(document, documentLines, docObjectType, serializeBO);
        }

        /// <summary>
        /// Adds the sales delivery note.
        /// </summary>
        /// <param name="routeEntry">The route entry.</param>
        /// <param name="waveKey">The wave key.</param>
        /// <param name="pickListEntries">The pick list entries.</param>
        /// <param name="reasonInfo">The reason information.</param>
        /// <param name="deliveryHeaderData">The delivery header data.</param>
        /// <returns>DocumentRef[].</returns>
        public DocumentRef[] AddSalesDeliveryNote(int? routeEntry, int? waveKey, Collection<int> pickListEntries, ReasonInfo reasonInfo, TordeniaDictionary<string, object> deliveryHeaderData)
        {
            List<Exception> listOfErrors = null;
            // Convenience overload: no custom date, errors are thrown rather than collected, and
            // the local error list starting as null is discarded after the call.
            return this.AddSalesDeliveryNote(routeEntry, waveKey, pickListEntries, reasonInfo, deliveryHeaderData, default(DateTime?), true, ref listOfErrors);
        }

        /// <summary>
        /// Adds the sales delivery note.
        /// </summary>
        /// <param name="routeEntry">The route entry.</param>
        /// <param name="waveKey">The wave key.</param>
        /// <param name="pickListEntries">The pick list entries.</param>
        /// <param name="reasonInfo">The reason information.</param>
        /// <param name="deliveryHeaderData">The delivery header data.</param>
        /// <param name="returnDate">The custom date for document</param>
        /// <param name="throwException">If set to true, errors will generate exception</param>
        /// <param name="listOfErrors">List of errors in generator</param>
        /// <returns>DocumentRef[].</returns>
        public DocumentRef[] AddSalesDeliveryNote(int? routeEntry, int? waveKey, Collection<int> pickListEntries, ReasonInfo reasonInfo, TordeniaDictionary<string, object> deliveryHeaderData, DateTime? returnDate, bool throwException, ref List<Exception> listOfErrors)
        {
            // Starts as an empty array so that AddRange below is safe even when the generator or
            // its parameters are missing.
            DocumentRef[] documents = new DocumentRef[0];
            TordeniaPickListProvider pickListProvider = new TordeniaPickListProvider(this.Connection);
            // The base types decide which documents are created; a null or empty result skips both
            // steps and the method returns an empty array.
            List<string> pickListBaseTypes = pickListProvider.GetPickListBaseTypes(routeEntry, waveKey, pickListEntries);
            List<DocumentRef> resultDocuments = new List<DocumentRef>();
            // Only the exact string "Sales" triggers the generator; other base types in the same
            // selection do not stop it.
            if (pickListBaseTypes != null && pickListBaseTypes.Count > 0 && pickListBaseTypes.Contains("Sales"))
            {
                // Create instance of sales delivery generator
                ISalesDeliveryNoteGenerator generator = this.GetSalesDeliveryGenerator();
                TordeniaDictionary<string, TordeniaParameterValue> generatorParameters = GetParametersSalesDeliveryGenerator();
                // If either the generator or its parameter set is missing, no sales delivery is
                // created and no error is raised; documents stays empty.
                if (generatorParameters != null && generator != null)
                {
                    //// Call add sales delivery
                    documents = generator.AddSalesDeliveryNote(generatorParameters, routeEntry, waveKey, pickListEntries, reasonInfo, deliveryHeaderData, returnDate, throwException, ref listOfErrors);
                }

                // Sales delivery references are added first, so in the returned array they always
                // come before any stock transfers.
                resultDocuments.AddRange(documents);
            }

            // Process stock transfers in second step - create only stock transfer document in case of sales delivery note is not created, to prevent error
            if (pickListBaseTypes != null && pickListBaseTypes.Count > 0)
            {
                // Either warehouse transfer type triggers the stock transfer step. It runs
                // independently of whether the sales step above produced any documents, and
                // receives the same route, wave, pick lists, reason, header data and date.
                if (pickListBaseTypes.Contains("WhsTransfer") || pickListBaseTypes.Contains("WhsTransferProd"))
                {
                    TordeniaStockTransferProvider stockTransferProvider = new TordeniaStockTransferProvider(this.Connection);
                    // Unlike the generator call, this does not take throwException or
                    // listOfErrors, so failures here surface however the stock transfer provider
                    // handles them.
                    DocumentRef[] stockTransfers = stockTransferProvider.AddStockTransferForShipping(routeEntry, waveKey, pickListEntries, reasonInfo, deliveryHeaderData, returnDate);
                    if (stockTransfers != null && stockTransfers.Length > 0)
                    {
                        //// List of created documents
                        resultDocuments.AddRange(stockTransfers);
                    }
                }
            }

            // Returns sales deliveries followed by stock transfers, or an empty array when neither
            // step produced anything.
            return resultDocuments.ToArray();
        }

        /// <summary>
        /// Adds the sales delivery note for bulk shipping.
        /// </summary>
        /// <param name="docEntry">The document entry.</param>
        /// <param name="bulkShipItemInfos">The bulk ship item informations.</param>
        /// <param name="reasonInfo">The reason information for adjustment transaction.</param>
        /// <param name="deliveryHeaderData">The delivery header data.</param>
        /// <param name="returnDate">The return date.</param>
        /// <returns>The bulk shipping document references.</returns>
        public DocumentRef[] AddSalesDeliveryNoteForBulkShipping(
            int? docEntry,
            List<BulkShipItemInfo> bulkShipItemInfos,
            ReasonInfo reasonInfo,
            TordeniaDictionary<string, object> deliveryHeaderData,
            DateTime? returnDate)
        {
            // Empty by default; returned as is when the generator or its parameters cannot be
            // obtained.
            DocumentRef[] documents = new DocumentRef[0];

            // Create instance of sales delivery generator
            ISalesDeliveryNoteGenerator generator = this.GetSalesDeliveryGenerator();
            TordeniaDictionary<string, TordeniaParameterValue> generatorParameters = this.GetParametersSalesDeliveryGenerator();
            // No pick list base type check here: bulk shipping always goes through the sales
            // delivery generator when it is available.
            if (generatorParameters != null && generator != null)
            {
                //// Call add sales delivery
                documents = generator.AddSalesDeliveryNoteForBulkShipping(generatorParameters, docEntry, bulkShipItemInfos, reasonInfo, deliveryHeaderData, returnDate);
            }

            return documents;
        }

        /// <summary>
        /// Methods calculates if picklists should be grouped to one delivery by item.
        /// </summary>
        /// <returns>Boolean indicating whether similar picklists grouping should happen status of sales delivery generator.</returns>
        public bool GroupSimilarPicklists()
        {
            // Grouping is on unless configuration says otherwise: true is used both when the
            // parameter set is missing and as the default passed for the SDG-GSP parameter.
            bool group = true;
            TordeniaDictionary<string, TordeniaParameterValue> generatorParameters = this.GetParametersSalesDeliveryGenerator();
            if (generatorParameters != null)
            {
                group = TordeniaParameterValueProvider.GetParameterValue(generatorParameters, "SDG-GSP", true);
            }

            return group;
        }

        /// <summary>
        /// Adds sbo sales delivery from TORDENIA sales shipping.
        /// </summary>
        /// <param name="tordeniaDocEntry">The TORDENIA document entry.</param>
        /// <returns>System.Nullable<System.Int32>.</returns>
        public int? AddSboSalesDeliveryFromTordeniaSalesShipping(int tordeniaDocEntry)
        {
            int? sboDocEntry = null;
            // Everything below, including the SBO add, link updates, serial number links and
            // closing the shipping document, runs inside one ambient transaction. Resources that
            // enlist in it are rolled back if an exception leaves the scope before Complete is
            // called.
            using (TransactionScope scopeTrans = TordeniaDbConnection.GetNewTransactionScope())
            {
                // These four providers are built on SboConnection, while the packing, extension,
                // general and serial number data providers further down use Connection.
                TordeniaLinkSalesDeliveryNoteLinePickListLineProvider linkProvider = new TordeniaLinkSalesDeliveryNoteLinePickListLineProvider(this.SboConnection);
                TordeniaSalesShippingProvider sspProvider = new TordeniaSalesShippingProvider(this.SboConnection);
                TordeniaItemAllConnectionsProvider itemConnectionProvider = new TordeniaItemAllConnectionsProvider(this.SboConnection);
                TordeniaSerialNumberLinkToDocumentProvider serialNumberProvider = new TordeniaSerialNumberLinkToDocumentProvider(this.SboConnection);

                var packingGeneralProvider = new TordeniaPackingProvider(this.Connection);
                var packingGeneralParams = packingGeneralProvider.GetParametersPackingController();
                // PAC-CSTL defaults to false, in which case no transportation code is read from
                // the lines or written to the note or its lines.
                bool isTransportationCodeEnabled = TordeniaParameterValueProvider.GetParameterValue(packingGeneralParams, "PAC-CSTL", false);

                // These three maps start as null and are passed by ref to the line helper, so
                // whatever it assigns is what later reaches the serial number linking step.
                TordeniaDictionary<string, TordeniaSalesDeliveryNoteLine> mapAddLinesSalesShippingToSalesDeliveryLines = null;
                TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> listAddSerialNumberInfo = null;
                TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>> listReasonInfo = null;
                var extensionProvider = new TordeniaExtensionProvider(this.Connection);
                TordeniaOseCompanyProvider oseProvider = new TordeniaOseCompanyProvider(this.SboConnection);
                TordeniaOseCompanyInfo oseCompanyInfo = oseProvider.GetCompanyInfo();
                // The expense generator type comes from the company's configured code; a null type
                // means no additional expenses are generated for this note.
                Type additionalExpensesGeneratorType = extensionProvider.GetTypeForExpense(oseCompanyInfo.AdditionalExpensesGeneratorCode);

                int? transportationCode = null;
                string queryLines = SboCommands.GetQueryGetSalesShippingLines(tordeniaDocEntry, this.Connection.DbTool);
                // The recordset is read in two passes: the first collects item codes and the
                // transport code, the second builds the delivery lines after MoveFirst.
                using (ISboRecordset sspRecordset = SBO.RunQuery(s_log, queryLines, this.Connection))
                {
                    // With no shipping lines nothing is created; the scope still completes and the
                    // method returns null.
                    if (!sspRecordset.EoF)
                    {
                        Collection<string> itemList = new Collection<string>();
                        while (!sspRecordset.EoF)
                        {
                            string itemCode = Convert.ToString(sspRecordset["ItemCode"]);
                            // Keeps each item code once, so the item info lookup receives a
                            // distinct list. For example, rows for A, B, A give the list A, B.
                            if (!itemList.Contains(itemCode))
                            {
                                itemList.Add(itemCode);
                            }

                            // Assign transportation code - every item can have different shipping method, but document will have only one
                            if (isTransportationCodeEnabled && !transportationCode.HasValue)
                            {
                                string transportationCodeString = Convert.ToString(sspRecordset["ShippingType"]);
                                // Empty strings and "0" are treated as no shipping type. For
                                // example, rows "0", "", "5", "7" give a code of 5.
                                if (!string.IsNullOrEmpty(transportationCodeString) && transportationCodeString != "0")
                                {
                                    transportationCode = Convert.ToInt32(transportationCodeString);
                                }
                            }

                            sspRecordset.MoveNext();
                        }

                        // One bulk lookup for all distinct items. The second pass indexes this
                        // dictionary by each line's item code, so every code seen in the first
                        // pass must have an entry.
                        TordeniaDictionary<string, TordeniaItemInfo> itemInfoDic = itemConnectionProvider.GetCachedItemInfoInDictionary(itemList);

                        // Rewinds to the first row, because the loop above left the recordset at
                        // end of file.
                        sspRecordset.MoveFirst();

                        // Load BO from TORDENIA database
                        using (TordeniaSalesShipping tordeniaSaleShipping = sspProvider.GetBO(tordeniaDocEntry))
                        {
                            // create new sales delivery note object to save it in the SBO
                            using (TordeniaSalesDeliveryNote bo = this.GetNewBO())
                            {
                                //// sum of the total number of packets per line to add it to the packing info object
                                TordeniaDictionary<DocumentLineRef, double> totalNumberOfPacketsPerLine = new TordeniaDictionary<DocumentLineRef, double>();

                                //// fill general data from original sales picker
                                bo.CardCode = tordeniaSaleShipping.CardCode;

                                // Header texts are copied only when not empty, so any values the
                                // new object already carries are not overwritten with blanks.
                                if (!string.IsNullOrEmpty(tordeniaSaleShipping.DriverName))
                                {
                                    bo.DriverName = tordeniaSaleShipping.DriverName;
                                }

                                if (!string.IsNullOrEmpty(tordeniaSaleShipping.LicensePlate))
                                {
                                    bo.LicensePlate = tordeniaSaleShipping.LicensePlate;
                                }

                                if (!string.IsNullOrEmpty(tordeniaSaleShipping.TrailerNumber))
                                {
                                    bo.TrailerNumber = tordeniaSaleShipping.TrailerNumber;
                                }

                                if (!string.IsNullOrEmpty(tordeniaSaleShipping.TrackNo))
                                {
                                    bo.TrackingNumber = tordeniaSaleShipping.TrackNo;
                                }

                                // Both conditions are checked again because transportationCode can
                                // stay null even when the feature is enabled, if every row had an
                                // empty or "0" shipping type.
                                if (isTransportationCodeEnabled && transportationCode.HasValue)
                                {
                                    bo.TransportationCode = transportationCode.Value;
                                }

                                // Stores the source shipping entry on the note so the delivery can
                                // be traced back to it.
                                bo.TordeniaSalesShippingDocEntry = tordeniaSaleShipping.DocEntry;

                                List<TordeniaLinkSalesDeliveryNoteLinePickListLine> linkSDNoteLinePickListLine = new List<TordeniaLinkSalesDeliveryNoteLinePickListLine>();

                                //// loop items from a query get sales picker lines
                                while (!sspRecordset.EoF)
                                {
                                    DocumentLineInfo docLineInfo = new DocumentLineInfo();
                                    // A missing or unconvertible BaseType becomes -1 before the
                                    // cast. Base entry and line are read only for linked rows, so
                                    // unlinked rows keep null for both.
                                    docLineInfo.BaseType = (SboLinkDocumentType)SystemInt32Convertor.ObjectToInt(sspRecordset["BaseType"], -1);
                                    if (docLineInfo.BaseType != SboLinkDocumentType.NoLink)
                                    {
                                        docLineInfo.BaseEntry = sspRecordset.GetTypedValue<int?>("BaseEntry");
                                        docLineInfo.BaseLine = sspRecordset.GetTypedValue<int?>("BaseLine");
                                    }

                                    docLineInfo.ItemCode = Convert.ToString(sspRecordset["ItemCode"]);
                                    docLineInfo.ItemDescription = Convert.ToString(sspRecordset["Dscription"]);
                                    docLineInfo.WarehouseCode = Convert.ToString(sspRecordset["SboWhsCode"]);
                                    docLineInfo.StorageLocationCode = Convert.ToString(sspRecordset["StorLocCode"]);
                                    docLineInfo.BestBeforeDate = sspRecordset.GetTypedValue<DateTime?>("BestBeforeDate");
                                    if (docLineInfo.BestBeforeDate.HasValue)
                                    {
                                        // Dates before 1900 are treated as placeholders and
                                        // cleared, so no best before date is passed on for them.
                                        if (docLineInfo.BestBeforeDate.Value.Year < 1900)
                                        {
                                            docLineInfo.BestBeforeDate = null;
                                        }
                                    }

                                    docLineInfo.BatchNumber1 = Convert.ToString(sspRecordset["BatchNumber"]);
                                    docLineInfo.BatchNumber2 = Convert.ToString(sspRecordset["InternalBatchNumber"]);
                                    docLineInfo.QualityStatusCode = Convert.ToString(sspRecordset["QualityStatusCode"]);
                                    docLineInfo.LogisticUnitIdentKey = sspRecordset.GetTypedValue<int?>("LogUnitIdentKey");
                                    docLineInfo.SSCC = sspRecordset.GetTypedValue<string>("SSCC");
                                    docLineInfo.Quantity = sspRecordset.GetTypedValue<double>("Quantity");
                                    docLineInfo.Uom = Convert.ToString(sspRecordset["Uom"]);
                                    docLineInfo.QuantityPerUom = Convert.ToDouble(sspRecordset["QuantityPerUom"]);
                                    // The header's transportation code is copied to every line, so
                                    // all lines carry the same code as the document.
                                    if (isTransportationCodeEnabled && transportationCode.HasValue)
                                    {
                                        docLineInfo.TrnsCode = transportationCode.Value;
                                    }

                                    docLineInfo.QuantityUom2 = sspRecordset.GetTypedValue<double?>("QuantityUom2");
                                    docLineInfo.Uom2 = Convert.ToString(sspRecordset["Uom2"]);

                                    // Serial numbers are loaded only for items flagged with either
                                    // kind of serial number in the cached item info.
                                    if (itemInfoDic[docLineInfo.ItemCode].HasSAPSerialNumber || itemInfoDic[docLineInfo.ItemCode].HasSerialNumber)
                                    {
                                        int docEntry = SystemInt32Convertor.ObjectToInt(sspRecordset["PickListLineDocEntry"], 0);
                                        // A row tied to a pick list line takes its serials from
                                        // that pick list line; otherwise they come from the
                                        // shipping document's own line.
                                        if (docEntry > 0)
                                        {
                                            docLineInfo.ListOfSerialNumbers = serialNumberProvider.GetSerialNumbersLinkedToDocument("TORDENIA_PLHE", docEntry, sspRecordset.GetTypedValue<int?>("PickListLineLineNum"), null);
                                        }
                                        else
                                        {
                                            docLineInfo.ListOfSerialNumbers = serialNumberProvider.GetSerialNumbersLinkedToDocument("TORDENIA_SSHH", tordeniaDocEntry, sspRecordset.GetTypedValue<int?>("LineNum"), null);
                                        }

                                        // Passed by ref so the method can change the line info's
                                        // serial number data in place after loading, using the
                                        // same item info dictionary.
                                        this.SetEmptySerialNumbers(itemInfoDic, ref docLineInfo);
                                    }

                                    // Calculate sum of the total number of packets per line
                                    DocumentLineRef docLinkRef = new DocumentLineRef(((int)docLineInfo.BaseType).ToString(), docLineInfo.BaseEntry ?? -1, docLineInfo.BaseLine ?? -1);
                                    // Only the first row's QuantityPerUom is stored for each key;
                                    // later rows with the same base line leave the entry
                                    // unchanged.
                                    if (!totalNumberOfPacketsPerLine.ContainsKey(docLinkRef))
                                    {
                                        totalNumberOfPacketsPerLine.Add(docLinkRef, docLineInfo.QuantityPerUom);
                                    }

                                    // The helper adds the line to the note and returns it; the
                                    // returned line's LineNum and ItemCode are used for pricing
                                    // and for the pick list link below.
                                    TordeniaSalesDeliveryNoteLine line = DocumentInfoHelper.AddDocumentLineInfoToBO(docLineInfo, bo, this, itemInfoDic, ref listAddSerialNumberInfo, ref listReasonInfo, ref mapAddLinesSalesShippingToSalesDeliveryLines);
                                    // The price per base unit is Price divided by QuantityPerUom.
                                    // For example, a price of 12 with 4 per unit gives 3. A null
                                    // Price gives a null result.
                                    SetCatchWeightPrice(line, sspRecordset.GetTypedValue<double?>("Price") / sspRecordset.GetTypedValue<double>("QuantityPerUom"), itemInfoDic[line.ItemCode]);

                                    TordeniaLinkSalesDeliveryNoteLinePickListLine linkLine = new TordeniaLinkSalesDeliveryNoteLinePickListLine();
                                    linkLine.PickListLineDocEntry = SystemInt32Convertor.ObjectToInt(sspRecordset["PickListLineDocEntry"], 0);
                                    // A link record is built only for rows that come from a pick
                                    // list line; rows with a zero entry get no link.
                                    if (linkLine.PickListLineDocEntry != 0)
                                    {
                                        linkLine.InternalKey = sspRecordset.GetTypedValue<int>("InternalKey");
                                        linkLine.PickListLineLineNum = sspRecordset.GetTypedValue<int?>("PickListLineLineNum");
                                        // A line number of -1 from the query is normalised to
                                        // null, so the link stores no line number instead of -1.
                                        if (linkLine.PickListLineLineNum == -1)
                                        {
                                            linkLine.PickListLineLineNum = null;
                                        }

                                        linkLine.MoveLineDocEntry = sspRecordset.GetTypedValue<int>("MoveLineDocEntry");
                                        linkLine.MoveLineLineNum = sspRecordset.GetTypedValue<int>("MoveLineLineNum");
                                        // The delivery line number is known now, but the delivery
                                        // DocEntry is not, so it is filled in after AddBO.
                                        linkLine.SalesDeliveryNoteLineLineNum = line.LineNum;

                                        linkSDNoteLinePickListLine.Add(linkLine);
                                    }

                                    sspRecordset.MoveNext();
                                }

                                if (additionalExpensesGeneratorType != null)
                                {
                                    // Activator.CreateInstance needs a public parameterless
                                    // constructor, and the cast fails if the configured type does
                                    // not implement IAdditionalExpensesGenerator.
                                    IAdditionalExpensesGenerator additionalExpensesGeneratorInstance = (IAdditionalExpensesGenerator)Activator.CreateInstance(additionalExpensesGeneratorType);
                                    // The connection must be set before GenerateAdditionalExpenses
                                    // is called, because the instance is created without one.
                                    additionalExpensesGeneratorInstance.Connection = this.Connection;
                                    additionalExpensesGeneratorInstance.GenerateAdditionalExpenses(bo);
                                }

                                TordeniaDictionary<string, TordeniaParameterValue> generatorParameters = this.GetParametersSalesDeliveryGenerator();
                                // SDG-CTL defaults to false, so text lines are added only when the
                                // parameter is explicitly enabled.
                                if (TordeniaParameterValueProvider.GetParameterValue(generatorParameters, "SDG-CTL", false))
                                {
                                    this.AddTextLinesToDocument(bo);
                                }

                                // SDG-FPI defaults to false; when enabled, packing info is built
                                // from the per-line packet values collected above.
                                if (TordeniaParameterValueProvider.GetParameterValue(generatorParameters, "SDG-FPI", false))
                                {
                                    this.FillSBOPackingInfo(bo, totalNumberOfPacketsPerLine);
                                }

                                // Reuses the item info loaded earlier and passes false so no
                                // returnable items are added. The returned key string is converted
                                // to the new SBO DocEntry.
                                sboDocEntry = Convert.ToInt32(this.AddBO(bo, itemInfoDic, false));
                                foreach (TordeniaLinkSalesDeliveryNoteLinePickListLine linePickListLine in linkSDNoteLinePickListLine)
                                {
                                    // Every collected link gets the new delivery DocEntry, which
                                    // did not exist until the add above succeeded.
                                    linePickListLine.SalesDeliveryNoteLineDocEntry = sboDocEntry;
                                }

                                // All links are written in one call after the note exists, using
                                // the key of each pick list line.
                                linkProvider.UpdateSalesDeliveryLinkUsingDLPLKey(linkSDNoteLinePickListLine.ToArray());

                                var sbodataprovider = new TordeniaSerialNumberProvider(this.Connection);

                                DocumentRef newDocRef = new DocumentRef(((int)SboLinkDocumentType.SalesDeliveryNote).ToString(), sboDocEntry.Value);
                                // Links the serial numbers gathered by the line helper to the new
                                // note, using a reference typed as a sales delivery note.
                                CombinedSalesDeliveryNoteForMultipleSalesOrdersGenerator.AddSerialNumberLinks(serialNumberProvider, sbodataprovider, listAddSerialNumberInfo, sboDocEntry.Value, newDocRef);

                                // update transaction notifications
                                this.CallTransactionNotificationForProcessing(sboDocEntry.Value);
                            }

                            // The shipping document is closed only after the delivery note and its
                            // links exist, and still inside the transaction scope.
                            sspProvider.CloseDocumentDirectSQL(tordeniaSaleShipping);
                        }
                    }
                }

                // Reached only if no step threw; without it, disposing the scope rolls back the
                // enlisted work.
                scopeTrans.Complete();
            }

            // Holds the new SBO DocEntry, or null when the shipping document had no lines.
            return sboDocEntry;
        }
    }
}
