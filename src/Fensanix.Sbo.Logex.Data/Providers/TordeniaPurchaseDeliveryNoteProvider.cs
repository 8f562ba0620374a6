/*
 * Creates, checks, exports and imports purchase delivery notes on top of the generic SBO delivery
 * provider. Deliveries can be built from logistic units or from advance-shipping-notice rows, and
 * both paths hand off to a pluggable generator. That generator, the sample generator and the
 * interfacing extension are each found once through a configured property and extension type. The
 * resolved type is cached in a static field and a fresh instance is created per call. CheckBO
 * overrides total "|"-separated quantities per storage location and item, then ask the storage
 * location provider whether they fit. Export and import each run as separate retried transactions
 * that create or load an interface monitor record, do the work, add an outcome line and then save
 * the record.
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
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.BusinessObjects.XmlSerializing;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.DataObjects.Interfacing;
using Fensanix.Sbo.Logex.Data.Extensions.Interfacing;
using Fensanix.Sbo.Logex.Data.Generators.PurchaseDeliveryGenerators;
using Fensanix.Sbo.Logex.Data.Generators.SampleGenerators;
using Fensanix.Sbo.Logex.Data.Utilities;
using Fensanix.Sbo.Logex.Shared.Interfaces;
using SAPbobsCOM;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;

namespace Fensanix.Sbo.Logex.Data.Providers {
    /// <summary>
    /// Every helper provider and generator created here gets this instance's Connection, while the
    /// cached extension types in the static fields are shared by all instances.
    /// </summary>
    public class TordeniaPurchaseDeliveryNoteProvider : SboPurchaseDeliveryNoteProvider<TordeniaPurchaseDeliveryNote, TordeniaPurchaseDeliveryNoteLine>,
        ITordeniaPurchaseDeliveryNoteProvider {
        /// <summary>
        /// Static, so GetSboPurchaseDeliveryInterface also uses it as the lock object for its
        /// static cache.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set by GetGenerator after the first successful lookup and then reused by every instance.
        /// While it is null, each call repeats the property and extension lookup.
        /// </summary>
        private static Type s_generatorType;
        private static Type s_sampleGeneratorType;
        /// <summary>
        /// Separates parallel values in TordeniaQuantity, StorageLocationCode and
        /// TordeniaQuantityUOM2. Values at the same position belong together, so "A|B" with "2|3"
        /// means 2 on A and 3 on B.
        /// </summary>
        private const char SPLITTER = '|';
        private static Type s_sboPurchaseDeliveryInterface;

        /// <summary>
        /// Connection is left unset, so it must be assigned before any method that reads it is
        /// called.
        /// </summary>
        public TordeniaPurchaseDeliveryNoteProvider() {
        }

        public TordeniaPurchaseDeliveryNoteProvider(TordeniaDbConnection conn) {
            Connection = conn;
        }

        /// <summary>
        /// Gets the generator and the PDNGEN parameter set, applies any overrides, and lets the
        /// generator create the deliveries. The result's Key holds the created document references.
        /// Its Value is the int collection the shared-contract overload returns as ListOfLUIDs.
        /// Without a configured generator nothing is created and two empty collections come back.
        /// </summary>
        public KeyValuePair<Collection<DocumentRef>, Collection<int>> AddPurchaseDeliveryNoteListOfLogisticUnits(string cardCode,
            FolioNumbering folioNumbering, string storageLocationCode, Collection<LogisticUnitGoodsReceipt> logisticUnits, string supplierRef,
            int? containerDocEntry, TordeniaDictionary<TordeniaMomentOfCapture, Collection<QualityValueInfo>> listOfQualityValueInfos,
            IDictionary<string, TordeniaParameterValue> overruleParameters, bool reserveInvoicesAreAllowed) {
      // Null when no PDNGEN extension is configured or its type cannot be resolved; the method
      // then returns the empty pair at the end.
      IPurchaseDeliveryGenerator generator = GetGenerator();

            IDictionary<string, TordeniaParameterValue> listOfParameterValues = GetParametersPurchaseOrderGenerator(Connection);

      if (generator != null) {
                if (overruleParameters != null) {
                    // Overrides are written into the result of RuntimeHelper.DeepCopy rather than
                    // into the loaded dictionary. A same-key entry is replaced and a new key is
                    // added, e.g. {A:1, B:2} with overrides {B:5, C:7} gives {A:1, B:5, C:7}. The
                    // overrides are also passed to the generator as a separate argument.
                    IDictionary<string, TordeniaParameterValue> listOfParameterValuesCopy = RuntimeHelper.DeepCopy<IDictionary<string, TordeniaParameterValue>>(listOfParameterValues);

                    foreach (var parameter in overruleParameters) {
                        listOfParameterValuesCopy[parameter.Key] = parameter.Value;
                    }

                    listOfParameterValues = listOfParameterValuesCopy;
                }
                return generator.AddPurchaseDeliveryNoteListOfLogisticUnits(listOfParameterValues, cardCode, folioNumbering,
                    storageLocationCode, logisticUnits, supplierRef, containerDocEntry, listOfQualityValueInfos, overruleParameters, reserveInvoicesAreAllowed);
            }

            // An empty pair instead of null lets callers read Key and Value without a null check.
            return new KeyValuePair<Collection<DocumentRef>, Collection<int>>(new Collection<DocumentRef>(), new Collection<int>());
        }

        /// <summary>
        /// Reads ASN rows and groups them into logistic-unit receipts with one item per row. Inside
        /// a single transaction scope it then lets the generator create the deliveries and passes
        /// the InternalKey of every row read to CloseASN. Settings and overrides are handled as in
        /// AddPurchaseDeliveryNoteListOfLogisticUnits.
        /// </summary>
        public KeyValuePair<Collection<DocumentRef>, Collection<int>> AddPurchaseDeliveryNoteBasedOnASN(string cardCode,
            FolioNumbering folioNumbering, string storageLocationCode, string supplierRef, int? containerDocEntry, DocumentRef docRef,
            TordeniaDictionary<TordeniaMomentOfCapture, Collection<QualityValueInfo>> listOfQualityValueInfos, List<int> listOfAsnKeys, bool isAutoSelectPO,
            IDictionary<string, TordeniaParameterValue> overruleParameters, bool reserveInvoicesAreAllowed) {
            // Stays two empty collections if no generator is found later on.
            KeyValuePair<Collection<DocumentRef>, Collection<int>> docRefs = new KeyValuePair<Collection<DocumentRef>, Collection<int>>(new Collection<DocumentRef>(), new Collection<int>());
            Collection<LogisticUnitGoodsReceipt> listOfLogisticUnitGoodsReceipts =
                new Collection<LogisticUnitGoodsReceipt>();

            TordeniaAdvanceShippingNoticeProvider asnProvider = new TordeniaAdvanceShippingNoticeProvider(Connection);
            TordeniaItemAllConnectionsProvider allConnProvider = new TordeniaItemAllConnectionsProvider(Connection);
            TordeniaSerialNumberLinkToDocumentProvider serialNumbersLinkedToDocumentProvider =
                new TordeniaSerialNumberLinkToDocumentProvider(Connection);

            // Picks the ASN query. AUTO_PO rows for the card code are used when isAutoSelectPO is
            // set. Otherwise, without explicit keys, rows are linked to the container or the
            // document reference, and a non-null containerDocEntry wins over docRef. For example,
            // containerDocEntry 42 gives GetAsnInfo("TORDENIA_COHE", 42, ...). When keys are
            // given, exactly those rows are read.
            string cmd;
            if (isAutoSelectPO) {
                cmd = SboCommands.GetAsnInfoForAutoSelectPO("AUTO_PO", cardCode, Connection.InternalKeySboUser, Connection.DbTool);
            } else if (listOfAsnKeys == null) {
                cmd = SboCommands.GetAsnInfo(containerDocEntry != null ? "TORDENIA_COHE" : docRef.DocType,
                    containerDocEntry != null ? (int)containerDocEntry : docRef.DocEntry, Connection.InternalKeySboUser,
                    Connection.DbTool);
            } else {
                cmd = SboCommands.GetAsnInfo(listOfAsnKeys, Connection.DbTool);
            }
            // One InternalKey per row read, so a unit with three items adds three keys. The list
            // is used after generation to close exactly the rows that were turned into receipts.
            List<int> loadedAsnListInternalKeys = new List<int>();
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, cmd, Connection, null)) {
                // The unit being filled. It collects rows until the grouping test below closes it.
                LogisticUnitGoodsReceipt lug = null;

                while (!rs.EoF) {
                    // Only an exact "Y" counts as a system-generated SSCC, so null, empty or "N"
                    // all count as not system-generated.
                    bool systemSSCC = rs.GetTypedValue<string>("U_TORDENIA_CSOR") == "Y";
                    int? logUnitIdentKey = rs.GetTypedValue<int?>("LogUnitIdentKey");

                    // Rows are grouped into logistic units by LogUnitIdentKey, so the query must
                    // return rows of one unit next to each other. A new unit starts when the key
                    // changes. A row with no key whose SSCC is not system-generated (U_TORDENIA_CSOR
                    // not "Y") always gets a unit of its own, so such rows are never merged.
                    if (lug != null && ((lug.LogisticUnitId != logUnitIdentKey) || (!systemSSCC && logUnitIdentKey == null))) {
                        // The finished unit goes into the list through RuntimeHelper.DeepCopy, and
                        // lug is cleared so that the current row opens a new unit.
                        listOfLogisticUnitGoodsReceipts.Add(RuntimeHelper.DeepCopy<LogisticUnitGoodsReceipt>(lug));
                        lug = null;
                    }

                    if (lug == null) {
                        // Unit-level fields come only from the first row of each group.
                        // SpecificLocationCode is null when the row's location equals
                        // storageLocationCode, so only a different location becomes an override. A
                        // unit whose SSCC is not system-generated may be received without a LUID.
                        lug = new LogisticUnitGoodsReceipt {
                            MasterLUID = rs.GetTypedValue<int?>("MasterLogUnitIdentKey"),
                            SSCC = rs.GetTypedValue<string>("SSCC"),
                            LogisticUnitId = logUnitIdentKey,
                            SpecificLocationCode = storageLocationCode == rs.GetTypedValue<string>("StorLocCode")
                                ? null
                                : rs.GetTypedValue<string>("StorLocCode"),
                            AllowReceptionWithoutLUID = !systemSSCC
                        };
                    }

                    // AutoSelectPO is taken from BaseType here and is set again in the
                    // base-document branch below, so both places agree on "AUTO_PO".
                    LogisticUnitItemGoodReceipt lugi = new LogisticUnitItemGoodReceipt {
                        AutoSelectPO = rs.GetTypedValue<string>("BaseType") == "AUTO_PO",
                        BatchNumber1 = rs.GetTypedValue<string>("BatchNumber"),
                        BatchNumber2 = rs.GetTypedValue<string>("InternalBatchNumber"),
                        BestBeforeDate = rs.GetTypedValue<DateTime?>("BestBeforeDate"),
                        ItemCode = rs.GetTypedValue<string>("ItemCode"),
                        UnitPrice = rs.GetTypedValue<double?>("UnitPrice"),
                        BeasItemVersion = rs.GetTypedValue<string>("BeasItemVersion")
                    };

                    // The cached item settings decide the logistic-carrier, serial number and
                    // catch-weight branches below.
                    TordeniaItemInfo itemInfo = allConnProvider.GetCachedItemInfo(lugi.ItemCode);

                    string baseObjectType = rs.GetTypedValue<string>("BaseType");
                    int? baseObjectEntry = rs.GetTypedValue<int?>("BaseEntry");
                    int? baseObjectLine = rs.GetTypedValue<int?>("BaseLine");
                    // A purchase document reference is set only for a real base document. TORDENIA_COHE
                    // and AUTO_PO are not document types, and a BaseLine of -1 means no line is
                    // linked.
                    if (!string.IsNullOrEmpty(baseObjectType) && baseObjectType != "TORDENIA_COHE" && baseObjectType != "AUTO_PO"
                        && baseObjectEntry != null && baseObjectLine != -1) {
                        lugi.PurchaseDocRef = new DocumentRef(baseObjectType, (int) baseObjectEntry);
                    } else if (baseObjectType == "AUTO_PO") {
                        lugi.AutoSelectPO = true;
                    } 
                    // Copied even when no PurchaseDocRef was set, so an unlinked row keeps its
                    // BaseLine value, such as -1.
                    lugi.PurchaseDocumentLineNum = baseObjectLine;

                    // Both the item master and the ASN row must mark the item as a carrier. A
                    // carrier item on a row not flagged "Y" is received as a normal item.
                    if (itemInfo.IsLogisticCarrier && rs.GetTypedValue<string>("IsLogisticCarrier") == "Y") {
                        lugi.IsLogisticCarrierForLogisticUnit = true;
                        lugi.IsLogisticCarrier = true;
                    }

                    // Serial numbers are read from the link table of this ASN row (TORDENIA_ASND,
                    // InternalKey). They are only assigned when at least one exists.
                    if (itemInfo.HasSAPSerialNumber || itemInfo.HasSerialNumber) {
                        TordeniaDictionary<string, SerialNumberDetails> serialNumbers = serialNumbersLinkedToDocumentProvider.GetSerialNumbersLinkedToDocument("TORDENIA_ASND",
                            rs.GetTypedValue<int>("InternalKey"), null);

                        if (serialNumbers != null && serialNumbers.Keys.Count > 0) {
                            lugi.ListOfSerialNumbers = new Collection<string>(serialNumbers.Keys.ToList());
                        }
                    }

                    // Each item inherits its unit's location override, which is null when the unit
                    // uses storageLocationCode.
                    lugi.OverrideLocationCode = lug.SpecificLocationCode;
                    lugi.QuantityPerUom = rs.GetTypedValue<double>("QuantityPerUom");
                    // The row quantity is in base units, and dividing by QuantityPerUom gives UoM
                    // units: 24 with 6 per UoM gives 4. This is double division, so a
                    // QuantityPerUom of 0 gives Infinity or NaN rather than an exception.
                    lugi.Quantity = rs.GetTypedValue<double>("Quantity") / lugi.QuantityPerUom;
                    // Catch-weight items also carry the second-UoM quantity from the row and the
                    // second unit from the item settings.
                    if (itemInfo.IsCatchWeightItem) {
                        lugi.QuantityUom2 = rs.GetTypedValue<double?>("QuantityUom2");
                        lugi.Uom2 = itemInfo.Uom2;
                    }

                    // A reason is attached only for a non-empty code, and the free text travels
                    // with it.
                    string reasonCode = rs.GetTypedValue<string>("ReasonCode");
                    if (!string.IsNullOrEmpty(reasonCode)) {
                        lugi.ReasonInfo = new ReasonInfo(reasonCode, rs.GetTypedValue<string>("ReasonFreeText"));
                    }

                    lugi.Usage = rs.GetTypedValue<string>("Usage");
                    lug.ItemsOnLogisticUnit.Add(lugi);
                    loadedAsnListInternalKeys.Add(rs.GetTypedValue<int>("InternalKey"));

                    rs.MoveNext();
                }
                // The last unit is added after the loop because no key change follows it. When the
                // query returns no rows, the list stays empty.
                if (lug != null) {
                    listOfLogisticUnitGoodsReceipts.Add(RuntimeHelper.DeepCopy<LogisticUnitGoodsReceipt>(lug));
                }


            }

            // Delivery creation and closing of the ASN rows share one scope. If either throws,
            // Complete is never reached and the scope is disposed uncompleted.
            using (TransactionScope tranScope = TordeniaDbConnection.GetNewTransactionScope()) {
                IPurchaseDeliveryGenerator generator = GetGenerator();
                // Parameters are loaded inside the scope and overlaid exactly as in the
                // logistic-unit overload.
                IDictionary<string, TordeniaParameterValue> listOfParameterValues = GetParametersPurchaseOrderGenerator(Connection);
                if (generator != null) {
                    if (overruleParameters != null) {
                        IDictionary<string, TordeniaParameterValue> listOfParameterValuesCopy = RuntimeHelper.DeepCopy<IDictionary<string, TordeniaParameterValue>>(listOfParameterValues);

                        foreach (var parameter in overruleParameters) {
                            listOfParameterValuesCopy[parameter.Key] = parameter.Value;
                        }

                        listOfParameterValues = listOfParameterValuesCopy;
                    }

                    docRefs = generator.AddPurchaseDeliveryNoteListOfLogisticUnits(listOfParameterValues, cardCode, folioNumbering,
                        storageLocationCode, listOfLogisticUnitGoodsReceipts, supplierRef, containerDocEntry, listOfQualityValueInfos, overruleParameters, reserveInvoicesAreAllowed);
                    // Runs only when a generator exists. Without one, no delivery is created and
                    // the ASN rows are not closed.
                    asnProvider.CloseASN(loadedAsnListInternalKeys);
                }

                // The scope is completed even when no generator was found; in that case it holds
                // only the read-only work above, and the empty pair is returned.
                tranScope.Complete();
            }
            return docRefs;
        }

        /// <summary>
        /// Same as the nine-argument overload, with reserve invoices not allowed.
        /// </summary>
        public KeyValuePair<Collection<DocumentRef>, Collection<int>> AddPurchaseDeliveryNoteListOfLogisticUnits(string cardCode,
            FolioNumbering folioNumbering, string storageLocationCode, Collection<LogisticUnitGoodsReceipt> logisticUnits, string supplierRef,
            int? containerDocEntry, TordeniaDictionary<TordeniaMomentOfCapture, Collection<QualityValueInfo>> listOfQualityValueInfos,
            IDictionary<string, TordeniaParameterValue> overruleParameters) {
            return this.AddPurchaseDeliveryNoteListOfLogisticUnits(cardCode, folioNumbering, storageLocationCode, logisticUnits, supplierRef,
                containerDocEntry, listOfQualityValueInfos, overruleParameters, false);
        }

        /// <summary>
        /// Adapts the shared data objects. Parameters are mapped to local types, overrides are
        /// passed as null so only the configured PDNGEN values apply, and the created references
        /// are mapped back. connectionParams is not read here, so this instance's Connection is
        /// used.
        /// </summary>
        public Fensanix.Sbo.Logex.Shared.DataObjects.AddPurchaseDeliveryNoteListOfLogisticUnitsResult AddPurchaseDeliveryNoteListOfLogisticUnits(
            Fensanix.Sbo.Logex.Shared.DataObjects.ConnectionParams connectionParams,
            Fensanix.Sbo.Logex.Shared.DataObjects.AddPurchaseDeliveryNoteListOfLogisticUnitsParams p) {
            var result = this.AddPurchaseDeliveryNoteListOfLogisticUnits(p.CardCode, p.FolioNumbering, p.StorageLocationCode,
                Mapper.LocalCollectionOfLogisticUnitGoodsReceipts(p.LogisticUnits), p.SupplierRef, p.ContainerDocEntry,
                Mapper.LocalDictionaryOfQualityValueInfoCollections(p.ListOfQualityValueInfos), null, p.ReserveInvoicesAreAllowed);
            return new Fensanix.Sbo.Logex.Shared.DataObjects.AddPurchaseDeliveryNoteListOfLogisticUnitsResult {
                CreatedDeliveries = Mapper.SharedCollectionOfDocumentRefs(result.Key), ListOfLUIDs = result.Value };
        }

        /// <summary>
        /// Answered by the generator from the PDNGEN parameters; false when no generator is
        /// configured.
        /// </summary>
        public bool ReceiveAllItemsOnOnePurchaseDelivery() {
      IPurchaseDeliveryGenerator generator = this.GetGenerator();
            TordeniaDictionary<string, TordeniaParameterValue> listOfParameterValues = this.GetParametersPurchaseOrderGenerator(this.Connection);

            if (generator != null) {
                return generator.ReceiveAllItemsOnOnePurchaseDelivery(listOfParameterValues);
            }

            return false;
        }

        /// <summary>
        /// Reads PD-ASBN from the PDNGEN parameters, defaulting to false. No generator is needed
        /// for this.
        /// </summary>
        public bool AllowToSelectBatches() {
            TordeniaDictionary<string, TordeniaParameterValue> listOfParameterValues = this.GetParametersPurchaseOrderGenerator(this.Connection);

            if (listOfParameterValues != null) {
                return TordeniaParameterValueProvider.GetParameterValue<bool>(listOfParameterValues, "PD-ASBN", false);
            }

            return false;
        }

        /// <summary>
        /// Reads PD-ARS and defaults to true, both when the parameter is absent and when no
        /// parameter set is returned.
        /// </summary>
        public bool AutoReserveStockWhenPurchaseOrderLinkedToSalesOrder() {
            TordeniaDictionary<string, TordeniaParameterValue> listOfParameterValues = this.GetParametersPurchaseOrderGenerator(this.Connection);

            if (listOfParameterValues != null) {
                return TordeniaParameterValueProvider.GetParameterValue<bool>(listOfParameterValues, "PD-ARS", true);
            }

            return true;
        }

        /// <summary>
        /// Resolves the generator type through the PDNGEN property, its extension code and the
        /// extension's Type name. The type is checked again under the lock so that it is resolved
        /// once. A type that cannot be found, or a missing extension, is logged and leaves the
        /// cache null, so the next call tries again.
        /// </summary>
        public IPurchaseDeliveryGenerator GetGenerator() {
            if (s_generatorType == null) {
                lock (this) {
                    if (s_generatorType == null) {
                        TordeniaProperty sboProperty = new TordeniaPropertyProvider(this.Connection).GetBO("PDNGEN");
                        using (TordeniaExtension extension = new TordeniaExtensionProvider(this.Connection).GetBO(sboProperty.ExtensionCode)) {
                            if (extension != null) {
                                string extName = extension.Type;
                                s_generatorType = TypeResolver.GetType(extName, false);

                                if (s_generatorType == null) {
                                    s_log.ErrorFormat("Purchase delivery - The purchase delivery generator of type '{0}' can NOT be found.", extName);
                                }
                            }
                            else {
                                s_log.ErrorFormat("Purchase delivery - No purchase delivery generator is set.");
                            }
                        }
                    }
                }
            }

            if (s_generatorType != null) {
                // A new instance is created per call, which needs a public parameterless
                // constructor. The cast throws InvalidCastException if the configured type does
                // not implement IPurchaseDeliveryGenerator.
                IPurchaseDeliveryGenerator generator = (IPurchaseDeliveryGenerator)Activator.CreateInstance(s_generatorType);
                generator.Connection = this.Connection;
                return generator;
            }

            return null;
        }

        /// <summary>
        /// Loaded fresh on every call from the PDNGEN parameter values. The public methods each
        /// call it once per operation, so parameter changes take effect on the next call.
        /// </summary>
        public TordeniaDictionary<string, TordeniaParameterValue> GetParametersPurchaseOrderGenerator(TordeniaDbConnection dbConn) {
            TordeniaParameterValueProvider valueProvider = new TordeniaParameterValueProvider(dbConn);
            return valueProvider.GetParameterValuesAsDictionary("PDNGEN", true, true, true, true);
        }

        /// <summary>
        /// Needs both a configured generator and a parameter set. PD-ROL defaults to false.
        /// </summary>
        public bool ReceiveGoodsOnSelectedLocation() {
      IPurchaseDeliveryGenerator generator = this.GetGenerator();
            TordeniaDictionary<string, TordeniaParameterValue> listOfParameterValues = this.GetParametersPurchaseOrderGenerator(this.Connection);

            if (generator != null && listOfParameterValues != null) {
                return TordeniaParameterValueProvider.GetParameterValue<bool>(listOfParameterValues, "PD-ROL", false);
            }

            return false;
        }

        /// <summary>
        /// Adds returnable items to the document first, so they take part in series selection and
        /// the base add. The document series is then set from the object code and the first
        /// non-carrier item. bo.Lines must not be empty, because Lines[0] is read before anything
        /// else.
        /// </summary>
        public override string AddBO(TordeniaPurchaseDeliveryNote bo) {
            // check returnable items
            SboDocumentHelper.AddReturnableItemsToDocument<TordeniaPurchaseDeliveryNote, TordeniaPurchaseDeliveryNoteLine>(this.SboConnection, bo, null);

            TordeniaGeneralProvider generalProvider = new TordeniaGeneralProvider(this.Connection);
            TordeniaItemAllConnectionsProvider itemConnectionProvider = new TordeniaItemAllConnectionsProvider(this.Connection);

            string docObjectCode = bo.DocObjectCodeEx;
            // Serves as the starting value passed to GetFirstNonLogisticCarrierItemCode along with
            // the carrier test.
            string firstItemCode = bo.Lines[0].ItemCode;

            firstItemCode = GetFirstNonLogisticCarrierItemCode(bo, itemConnectionProvider.IsLogisticCarrier, firstItemCode);
            SetDocumentSeriesIfNeeded(bo, generalProvider.GetDocumentSeries, docObjectCode, firstItemCode);

            return base.AddBO(bo);
        }

        /// <summary>
        /// AddBOXml returns the new key as a string. Convert.ToInt32 turns it into the DocEntry,
        /// and a non-numeric value throws FormatException.
        /// </summary>
        public DocumentRef AddPurchaseDeliveryNote(TordeniaXmlPurchaseDeliveryNote delNote) {
            int docEntry = Convert.ToInt32(AddBOXml(delNote.BO.Head, delNote.BO.Document_Lines, SboObjectTypes.PurchaseDelivery, delNote.Serialize));

            return new DocumentRef(SboObjectTypes.PurchaseDelivery, docEntry);
        }

        /// <summary>
        /// XML counterpart of AddBO with the same returnable-item and series steps. documentLines
        /// must contain at least one row.
        /// </summary>
        public override string AddBOXml(TordeniaBOMBODocumentRow document, List<TordeniaBOMBODocumentLinesRow> documentLines,
            string docObjectType, Func<string> serializeBO) {

            // check returnable items
            SboDocumentHelper.AddReturnableItemsToDocument<TordeniaPurchaseDeliveryNote>(this.SboConnection, document, documentLines, null);

            TordeniaGeneralProvider generalProvider = new TordeniaGeneralProvider(this.Connection);
            TordeniaItemAllConnectionsProvider itemConnectionProvider = new TordeniaItemAllConnectionsProvider(this.Connection);

            string firstItemCode = documentLines[0].ItemCode;

            firstItemCode = GetFirstNonLogisticCarrierItemCode(documentLines, itemConnectionProvider.IsLogisticCarrier, firstItemCode);
            SetDocumentSeriesIfNeeded(document, generalProvider.GetDocumentSeries, docObjectType, firstItemCode);

            return base.AddBOXml(document, documentLines, docObjectType, serializeBO);
        }

        /// <summary>
        /// Runs the base checks, then totals quantities per storage location and item over all
        /// lines and adds capacity errors to the collection instead of throwing. Example: item X on
        /// "A|B" with "2|3", plus another X line on "A" with 4, gives A:{X:6} and B:{X:3}.
        /// </summary>
        protected override void CheckBO(Collection<FensanixError> errors, TordeniaPurchaseDeliveryNote bo, bool baseDocumentIsClosing) {
            base.CheckBO(errors, bo, baseDocumentIsClosing);

            var splitByStorageLocation = new TordeniaDictionary<string, TordeniaDictionary<string, double>>();
            foreach (TordeniaPurchaseDeliveryNoteLine line in bo.Lines) {
                if (!string.IsNullOrEmpty(line.StorageLocationCode)) {
                    // The "|"-separated TordeniaQuantity takes precedence over Quantity. Lines without
                    // a storage location are left out of the capacity check.
                    SplitLinesByStorageLocation(splitByStorageLocation, line.ItemCode, line.StorageLocationCode, line.TordeniaQuantity ?? line.Quantity.ToString());
                }
            }

            CanItemsBeStoredOnStorageLocations(errors, splitByStorageLocation);
        }

        /// <summary>
        /// Same aggregation as the object overload, but every row is passed to the split, with no
        /// filter on StorageLocationCode.
        /// </summary>
        protected override void CheckBO(Collection<FensanixError> errors, TordeniaBOMBODocumentRow document,
            List<TordeniaBOMBODocumentLinesRow> documentLines, bool baseDocumentIsClosing) {

            base.CheckBO(errors, document, documentLines, baseDocumentIsClosing);

            var splitByStorageLocation = new TordeniaDictionary<string, TordeniaDictionary<string, double>>();
            foreach (TordeniaBOMBODocumentLinesRow row in documentLines) {
                SplitLinesByStorageLocation(splitByStorageLocation, row.ItemCode, row.StorageLocationCode, row.TordeniaQuantity ?? row.Quantity.ToString());
            }

            CanItemsBeStoredOnStorageLocations(errors, splitByStorageLocation);
        }

        /// <summary>
        /// Adds one line's quantities into the running totals, pairing the split values by
        /// position. Each part is parsed with the invariant culture, so "2.5" means two and a half
        /// on any machine. Repeated item and location pairs add up, and the split does not drop
        /// empty parts.
        /// </summary>
        private void SplitLinesByStorageLocation(TordeniaDictionary<string, TordeniaDictionary<string, double>> itemCodesByStorageLocation, string itemCode, string storageLocationCode, string tordeniaQuantity) {
            string[] splitQty = tordeniaQuantity.Split(TordeniaPurchaseDeliveryNoteProvider.SPLITTER);
            string[] storageLocationCodes = storageLocationCode.Split(TordeniaPurchaseDeliveryNoteProvider.SPLITTER);

            // For example, "A|B" with quantity "5" gives two locations against one quantity and
            // throws.
            if (splitQty.Length != storageLocationCodes.Length) {
                throw new Exception("Storage location doesn't have same amount of values like tordenia quantity");
            }

            for (int i = 0; i < storageLocationCodes.Length; i++) {
                if (!itemCodesByStorageLocation.ContainsKey(storageLocationCodes[i])) {
                    itemCodesByStorageLocation.Add(storageLocationCodes[i], new TordeniaDictionary<string, double>());
                }

                if (!itemCodesByStorageLocation[storageLocationCodes[i]].ContainsKey(itemCode)) {
                    itemCodesByStorageLocation[storageLocationCodes[i]].Add(itemCode, 0);
                }

                itemCodesByStorageLocation[storageLocationCodes[i]][itemCode] += Convert.ToDouble(splitQty[i], CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// For each location, all items are first checked together. Only when that combined check
        /// fails is each item checked alone, and only items that fail alone get an error. If the
        /// combination fails but every item passes alone, no error is recorded for that location.
        /// </summary>
        private void CanItemsBeStoredOnStorageLocations(Collection<FensanixError> errors, TordeniaDictionary<string, TordeniaDictionary<string, double>> itemCodesByStorageLocation) {
            TordeniaOseStorageLocationProvider storageLocationProvider = new TordeniaOseStorageLocationProvider(Connection);
            
            foreach (string storageLocationCode in itemCodesByStorageLocation.Keys) {
                var storageLocationCanItemBeStoredInfos = new TordeniaDictionary<string, TordeniaStorageLocationCanItemBeStoredInfo>();

                foreach (string itemCode in itemCodesByStorageLocation[storageLocationCode].Keys) {
                    double quantity = itemCodesByStorageLocation[storageLocationCode][itemCode];

                    // Only the quantity is filled in; the other two values are passed as null.
                    storageLocationCanItemBeStoredInfos.Add(itemCode, new TordeniaStorageLocationCanItemBeStoredInfo(quantity, null, null));
                }

                bool canItemsBeStoredOnStorageLocation = storageLocationProvider.CanItemsBeStoredOnStorageLocation(storageLocationCode, storageLocationCanItemBeStoredInfos);

                if (!canItemsBeStoredOnStorageLocation) {
                    foreach (string itemCode in itemCodesByStorageLocation[storageLocationCode].Keys) {
                        double quantity = itemCodesByStorageLocation[storageLocationCode][itemCode];
                        bool canItemBeStoredOnStorageLocation = storageLocationProvider.CanItemBeStoredOnStorageLocation(storageLocationCode, itemCode,  new TordeniaStorageLocationCanItemBeStoredInfo(quantity, null, null));
                        if (!canItemBeStoredOnStorageLocation) {
                            errors.Add(FensanixErrors.ItemCanNotBeStoredOnStorageLocation(s_log, itemCode, storageLocationCode, quantity));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns one entry per row of the open-quantity query for the delivery, item and SSCC.
        /// Quantity feeds OpenQuantity and OpenQty feeds FullOpenQuantity. LogUnitIdentKey may be
        /// null, while the other fields go through Convert, which throws InvalidCastException on
        /// DBNull.
        /// </summary>
        public Collection<OpenQuantityByPurchaseDeliveryLineNum> GetOpenQuantityListForItemByLineNum(int docEntry, string itemCode, string sscc, TordeniaDbConnection dbConn) {
            Collection<OpenQuantityByPurchaseDeliveryLineNum> result = new Collection<OpenQuantityByPurchaseDeliveryLineNum>();

            // Uses the dbConn argument, not this instance's Connection, for both the command and
            // the value culture.
            using (var dbReader = dbConn.CreateCommand(SboCommands.GetQueryGetOpenQtyFromPurchaseDelivery(docEntry, itemCode, sscc, dbConn.DbCultureInfo)).ExecuteReader()) {
                while (dbReader.Read()) {
                    OpenQuantityByPurchaseDeliveryLineNum curOpenQuantity = new OpenQuantityByPurchaseDeliveryLineNum();
                    curOpenQuantity.OpenQuantity = Convert.ToDouble(dbReader["Quantity"]);
                    curOpenQuantity.FullOpenQuantity = Convert.ToDouble(dbReader["OpenQty"]);
                    curOpenQuantity.LineNum = Convert.ToInt32(dbReader["LineNum"]);
                    curOpenQuantity.LUID = Convertor.ConvertToInt32Nullable(dbReader["LogUnitIdentKey"]);
                    curOpenQuantity.QuantityPerUom = Convert.ToDouble(dbReader["QuantityPerUom"]);
                    curOpenQuantity.Uom = Convert.ToString(dbReader["Uom"]);
                    result.Add(curOpenQuantity);
                }
            }

            return result;
        }

        /// <summary>
        /// Copies the DocumentInfo into a new business object and adds it through the AddBO
        /// override, so returnable items and series selection apply. The object is disposed after
        /// the add.
        /// </summary>
        public string AddBO(DocumentInfo bo) {
            using (TordeniaPurchaseDeliveryNote newBo = this.GetNewBO()) {
                DocumentInfoHelper.ConvertDocumentInfoToNewBO<TordeniaPurchaseDeliveryNote, TordeniaPurchaseDeliveryNoteLine>(bo, newBo, this);
                return this.AddBO(newBo);
            }
        }

        /// <summary>
        /// Totals each item's quantity over all units and multiplies it by the batch count. It
        /// returns true at the first item the inventory provider reports as exceeding its maximum.
        /// Example: X with 4 on each of two units and count 3 is checked as 24. Convert.ToInt32
        /// rounds halves to even, so 2.5 becomes 2 and 3.5 becomes 4.
        /// </summary>
        public bool IsMaximumQtyExceededForBatchReceiving(Collection<LogisticUnitGoodsReceipt> logisticUnits, double batchReceivingCount) {
            int batchReceivingCountInt = Convert.ToInt32(batchReceivingCount);

            TordeniaInventoryProvider inventoryProvider = new TordeniaInventoryProvider(this.Connection);
            TordeniaDictionary<string, double> itemCodes = new TordeniaDictionary<string, double>();
            foreach (LogisticUnitGoodsReceipt lug in logisticUnits) {
                foreach (LogisticUnitItemGoodReceipt lugi in lug.ItemsOnLogisticUnit) {
                    if (!itemCodes.ContainsKey(lugi.ItemCode)) {
                        itemCodes.Add(lugi.ItemCode, 0);
                    }

                    itemCodes[lugi.ItemCode] += lugi.Quantity;
                }
            }

            foreach (string itemCode in itemCodes.Keys) {
                if (inventoryProvider.IsMaximumQuantityExceed(itemCode, itemCodes[itemCode] * batchReceivingCountInt)) {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Changes the price only for a non-null price on a price-by-weight catch-weight item with
        /// second-UoM quantities and a SalesOrder base type. The price is first divided by the
        /// default weight per piece. It is then multiplied by the total second-UoM quantity and
        /// divided by the line quantity. Example: price 10, weight 2 and UOM2 "3|4.5" give 5 × 7.5
        /// = 37.5, and over Quantity 3 that is 12.5.
        /// </summary>
        public void SetCatchWeightPrice(TordeniaPurchaseDeliveryNoteLine line, double? unitPrice, TordeniaItemInfo itemInfo) {
            if (unitPrice != null && itemInfo.IsCatchWeightItem && itemInfo.CatchWeightPriceCalculationForSales ==
                TordeniaCatchWeightPriceCalculation.PriceByWeight && !string.IsNullOrEmpty(line.TordeniaQuantityUOM2) && line.BaseType == SboLinkDocumentType.SalesOrder) {

                string[] splitQtyUOM2 = line.TordeniaQuantityUOM2.Split(TordeniaPurchaseDeliveryNoteProvider.SPLITTER);
                double qty = 0;

                foreach (string qtyUOM2 in splitQtyUOM2) {
                    qty += Convert.ToDouble(qtyUOM2, CultureInfo.InvariantCulture);
                }

                line.UnitPrice = ((double)unitPrice / itemInfo.DefaultWeightForPiece) * qty / line.Quantity;
            }
        }

        /// <summary>
        /// Does nothing unless both a sample generator and a SAMPLEGE parameter set are available.
        /// </summary>
        public void AddSampleOrder(int purchaseDeliveryDocEntry) {
            ISampleGenerator generator = GetSampleGenerator();
            TordeniaDictionary<string, TordeniaParameterValue> listOfParameterValues = GetParametersSampleGenerator();

            if (generator != null && listOfParameterValues != null) {
                generator.AddSampleOrder(listOfParameterValues, purchaseDeliveryDocEntry);
            }
        }

        /// <summary>
        /// Same cached lookup as GetGenerator, keyed on the SAMPLEGE property and stored in its own
        /// static field.
        /// </summary>
        public ISampleGenerator GetSampleGenerator() {
            if (s_sampleGeneratorType == null) {
                lock (this) {
                    if (s_sampleGeneratorType == null) {
                        TordeniaProperty sboProperty = new TordeniaPropertyProvider(this.Connection).GetBO("SAMPLEGE");
                        using (TordeniaExtension extension = new TordeniaExtensionProvider(this.Connection).GetBO(sboProperty.ExtensionCode)) {
                            if (extension != null) {
                                string extName = extension.Type;
                                s_sampleGeneratorType = TypeResolver.GetType(extName, false);

                                if (s_sampleGeneratorType == null) {
                                    s_log.ErrorFormat("Sample generator - The sample generator of type '{0}' can NOT be found.", extName);
                                }
                            } else {
                                s_log.ErrorFormat("Sample generator - No sample generator is set.");
                            }
                        }
                    }
                }
            }

            if (s_sampleGeneratorType != null) {
                ISampleGenerator generator = (ISampleGenerator)Activator.CreateInstance(s_sampleGeneratorType);
                generator.Connection = this.Connection;
                return generator;
            }

            return null;
        }

        /// <summary>
        /// Loads SAMPLEGE with one flag, unlike the four flags used for PDNGEN.
        /// </summary>
        public TordeniaDictionary<string, TordeniaParameterValue> GetParametersSampleGenerator() {
            TordeniaParameterValueProvider valueProvider = new TordeniaParameterValueProvider(this.Connection);
            return valueProvider.GetParameterValuesAsDictionary("SAMPLEGE", true);
        }

        /// <summary>
        /// Static, so it locks on the static logger instead of an instance. It returns a new
        /// extension instance on each call, or null while no type is resolved.
        /// </summary>
        private static ISboPurchaseDeliveryInterface GetSboPurchaseDeliveryInterface(TordeniaDbConnection conn) {
            if (s_sboPurchaseDeliveryInterface == null) {
                lock (s_log) {
                    if (s_sboPurchaseDeliveryInterface == null) {
                        TordeniaProperty sboProperty = new TordeniaPropertyProvider(conn).GetBO("ISBOPDLN");
                        using (TordeniaExtension extension = new TordeniaExtensionProvider(conn).GetBO(sboProperty.ExtensionCode)) {
                            if (extension != null) {
                                string extName = extension.Type;
                                s_sboPurchaseDeliveryInterface = TypeResolver.GetType(extName, false);

                                if (s_sboPurchaseDeliveryInterface == null) {
                                    s_log.ErrorFormat("Interfacing extension - The extension of type '{0}' can NOT be found.", extName);
                                }
                            } else {
                                s_log.ErrorFormat("Interfacing extension - No extension is set");
                            }
                        }
                    }
                }
            }

            return s_sboPurchaseDeliveryInterface != null ? (ISboPurchaseDeliveryInterface)Activator.CreateInstance(s_sboPurchaseDeliveryInterface) : null;
        }

        /// <summary>
        /// Works in three retried transactions that share intfMon and doExportDocument through
        /// closures. The first creates or loads the monitor record, and the second builds the data
        /// and writes the file while recording the outcome on intfMon. The third saves the record,
        /// or deletes it when nothing was exported.
        /// </summary>
        public static void Export(int purchaseDeliveryDocEntry, int? intfLogDocEntry, TordeniaDbConnection conn) {
            TordeniaInterfaceMonitorProvider intfMonProv = new TordeniaInterfaceMonitorProvider(conn);
            TordeniaInterfaceMonitor intfMon = null;

            // Create the interface log monitor document, if not set contains the entry of the monitor document
            conn.InvokeMethodInTransactionWithRetries<bool>((c, e) => {
                // With no entry given, a new Export record linked to the delivery is created with
                // status New. Otherwise the existing record is loaded and its retry count is
                // raised; that count is saved only by the last transaction.
                if (intfLogDocEntry == null) {
                    intfMon = intfMonProv.GetNewBO();
                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.New;
                    intfMon.Direction = TordeniaInterfaceMonitorDirection.Export;
                    intfMon.InterfaceTypeCode = TordeniaInterfaceTypeCodes.PURCHASE_DELIVERY;
                    intfMon.LinkedDocEntry = purchaseDeliveryDocEntry;

                    intfMonProv.AddBO(intfMon);
                } else {
                    intfMon = intfMonProv.GetBO((int)intfLogDocEntry);
                    intfMon.NumberOfRetries++;
                }

                return true;
            });

            // Becomes false only when no interface extension exists or its Export returns false.
            // An exception leaves it true, so the Error status is saved rather than deleted.
            bool doExportDocument = true;

            // Create the interface document file
            conn.InvokeMethodInTransactionWithRetries<bool>((connInDelegate, parameters) => {
                // Any exception while loading or writing is caught and recorded as an Error line,
                // so this transaction still returns true and the last step still runs.
                try {
                    // Build objects \\
                    TordeniaConfig config = new TordeniaConfigProvider(connInDelegate).GetBO("IM_O_PTH");
                    // The IM_O_PTH value is turned into the output folder through its configured
                    // convertor.
                    IConvertor convertor = new TordeniaConvertorProvider(connInDelegate).GetConvertor(config.ConvertorCode);
                    string filePath = Convert.ToString(convertor.ConvertStringToObject(config.ConfigValue));

                    // Load purchase delivery data
                    SboPurchaseDeliveryData purchaseDeliveryData = new SboPurchaseDeliveryData();

                    // Load the purchase delivery header
                    string query = BuildQuery.GetSboPurchaseDeliveryHeader(purchaseDeliveryDocEntry, connInDelegate.DbCultureInfo);
                    // Values are read from the current row of a query filtered on one DocEntry,
                    // without a check for an empty result.
                    using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, connInDelegate, null)) {
                        purchaseDeliveryData.DocEntry = rs.GetTypedValue<int>("DocEntry");
                        purchaseDeliveryData.DocNum = rs.GetTypedValue<int>("DocNum");
                        purchaseDeliveryData.CardCode = rs.GetTypedValue<string>("CardCode");
                        purchaseDeliveryData.CardName = rs.GetTypedValue<string>("CardName");
                        purchaseDeliveryData.NumAtCard = rs.GetTypedValue<string>("NumAtCard");
                        purchaseDeliveryData.DocDueDate = rs.GetTypedValue<DateTime>("DocDueDate");
                        purchaseDeliveryData.DocDate = rs.GetTypedValue<DateTime>("DocDate");
                        purchaseDeliveryData.Comments = rs.GetTypedValue<string>("Comments");
                        purchaseDeliveryData.FederalTaxID = rs.GetTypedValue<string>("LicTradNum");
                        purchaseDeliveryData.GLN = rs.GetTypedValue<string>("GlblLocNum");
                        purchaseDeliveryData.DocTotal = rs.GetTypedValue<double>("DocTotal");
                        purchaseDeliveryData.VatSum = rs.GetTypedValue<double>("VatSum");
                        purchaseDeliveryData.DiscSum = rs.GetTypedValue<double>("DiscSum");
                        purchaseDeliveryData.DocCur = rs.GetTypedValue<string>("DocCur");

                        // Ship-to and bill-to both use the delivery's card code and name. Street
                        // and number are joined and trimmed, so "Street" and "12" give "Street
                        // 12", and a missing number leaves just "Street".
                        purchaseDeliveryData.ShipTo.CardCode = purchaseDeliveryData.CardCode;
                        purchaseDeliveryData.ShipTo.CardName = rs.GetTypedValue<string>("CardName");
                        purchaseDeliveryData.ShipTo.Street = String.Format("{0} {1}", rs.GetTypedValue<string>("StreetS"), rs.GetTypedValue<string>("StreetNoS")).Trim();
                        purchaseDeliveryData.ShipTo.PostalCode = rs.GetTypedValue<string>("ZipCodeS");
                        purchaseDeliveryData.ShipTo.City = rs.GetTypedValue<string>("CityS");
                        purchaseDeliveryData.ShipTo.CountryCode = rs.GetTypedValue<string>("CountryS");
                        purchaseDeliveryData.ShipTo.GLN = rs.GetTypedValue<string>("GlbLocNumS");

                        purchaseDeliveryData.BillTo.CardCode = purchaseDeliveryData.CardCode;
                        purchaseDeliveryData.BillTo.CardName = rs.GetTypedValue<string>("CardName");
                        purchaseDeliveryData.BillTo.Street = String.Format("{0} {1}", rs.GetTypedValue<string>("StreetB"), rs.GetTypedValue<string>("StreetNoB")).Trim();
                        purchaseDeliveryData.BillTo.PostalCode = rs.GetTypedValue<string>("ZipCodeB");
                        purchaseDeliveryData.BillTo.City = rs.GetTypedValue<string>("CityB");
                        purchaseDeliveryData.BillTo.CountryCode = rs.GetTypedValue<string>("CountryB");
                        purchaseDeliveryData.BillTo.GLN = rs.GetTypedValue<string>("GlbLocNumB");

                        // Load custom fields
                        for (int i = 0; i < rs.FieldCount; i++) {
                            // Every column whose name starts with "U_" is copied under its column
                            // name, including any that come in through the joins.
                            string fieldName = rs.GetFieldName(i);

                            if (fieldName.StartsWith("U_")) {
                                purchaseDeliveryData.UserFields.Add(fieldName, rs[i]);
                            }
                        }
                    }

                    // Load the purchase delivery lines
                    query = BuildQuery.GetSboPurchaseDeliveryLines(purchaseDeliveryDocEntry, connInDelegate.DbCultureInfo);
                    using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, connInDelegate, null)) {
                        // The user field names are collected once from the column list and then
                        // read from each line row.
                        if (!rs.EoF) {
                            List<string> customFields = new List<string>();

                            // Retrieve the names of the custom fields
                            for (int i = 0; i < rs.FieldCount; i++) {
                                string fieldName = rs.GetFieldName(i);

                                if (fieldName.StartsWith("U_")) {
                                    customFields.Add(fieldName);
                                }
                            }

                            while (!rs.EoF) {
                                var line = new SboPurchaseDeliveryLineData {
                                    LineNr = rs.GetTypedValue<int>("LineNum"),
                                    ItemCode = rs.GetTypedValue<string>("ItemCode"),
                                    ItemDescr = rs.GetTypedValue<string>("Dscription"),
                                    Quantity = rs.GetTypedValue<double>("Quantity"),
                                    Uom = rs.GetTypedValue<string>("unitMsr"),
                                    UnitPrice = rs.GetTypedValue<double>("Price"),
                                    VatPct = rs.GetTypedValue<double>("VatPrcnt"),
                                    DiscPct = rs.GetTypedValue<double>("DiscPrcnt"),
                                    LineTotal = rs.GetTypedValue<double>("LineTotal"),
                                    LineVat = rs.GetTypedValue<double>("LineVat"),
                                    PriceBeforeDiscount = rs.GetTypedValue<double>("PriceBefDi"),
                                    WarehouseCode = rs.GetTypedValue<string>("WhsCode"),
                                    BaseEntry = rs.GetTypedValue<int>("BaseEntry"),
                                    BaseDocNum = rs.GetTypedValue<int>("BaseDocNum"),
                                    BaseLine = rs.GetTypedValue<int>("BaseLine"),
                                    BaseType = rs.GetTypedValue<int>("BaseType"),
                                    BaseRef = rs.GetTypedValue<string>("BaseRef")
                                };
                                // Reads the inventory detail rows for this line. Because the query
                                // starts from PDN1 with left joins, an existing line returns at
                                // least one row, and the detail columns are empty when nothing is
                                // linked.
                                var query2 = BuildQuery.GetSboPurchaseDeliveryTordeniaLines(purchaseDeliveryDocEntry, line.LineNr, connInDelegate.DbCultureInfo);

                                using (var rs2 = SboRecordsetHelper.RunQuery(s_log, query2, connInDelegate, null)) {
                                    if (!rs2.EoF) {
                                        while (!rs2.EoF) {
                                            var tordeniaLine = new TordeniaDocumentLineData {
                                                Quantity = rs2.GetTypedValue<double>("Quantity"),
                                                QualityStatusCode = rs2.GetTypedValue<string>("QualityStatusCode"),
                                                SSCC = rs2.GetTypedValue<string>("SSCC"),
                                                StorageLocationCode = rs2.GetTypedValue<string>("StorLocCode"),
                                                BatchNumber = rs2.GetTypedValue<string>("BatchNumber"),
                                                BatchNumber2 = rs2.GetTypedValue<string>("InternalBatchNumber"),
                                                ExpiryDate = rs2.GetTypedValue<DateTime>("BestBeforeDate")
                                            };
                                            line.Lines.Add(tordeniaLine);

                                            rs2.MoveNext();
                                        }
                                    }
                                }
                                // Add custom fields
                                foreach (string customField in customFields) {
                                    line.UserFields.Add(customField, rs[customField]);
                                }

                                purchaseDeliveryData.Lines.Add(line);

                                rs.MoveNext();
                            }
                        }
                    }

                    // Write the file \\
                    ISboPurchaseDeliveryInterface implSboPDLN = GetSboPurchaseDeliveryInterface(connInDelegate);
                    byte[] data;
                    string fileName;
                    // The extension fills data and fileName only when it returns true. Otherwise
                    // nothing is written and the record is deleted at the end.
                    if (implSboPDLN != null && implSboPDLN.Export(purchaseDeliveryData, out data, out fileName, connInDelegate)) {
                        // The first file name is kept on the record, so a retry writes under the
                        // name already recorded rather than a new one.
                        if (String.IsNullOrEmpty(intfMon.FileName)) {
                            intfMon.FileName = fileName;
                        } else {
                            fileName = intfMon.FileName;
                        }

                        Directory.CreateDirectory(filePath);
                        string fullFileName = Path.Combine(filePath, fileName);
                        // An existing file is never overwritten. Writing to ".tmp" and then moving
                        // means the final name appears only once all bytes are written.
                        if (!File.Exists(fullFileName)) {
                            File.WriteAllBytes(fullFileName + ".tmp", data);
                            File.Move(fullFileName + ".tmp", fullFileName);
                        }
                    } else {
                        doExportDocument = false;
                    }

                    // Process exporting successfully \\
                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;
                    // The Processed status and line are also set when doExportDocument is false;
                    // that record is deleted in the last step anyway.
                    var intfMonLine = intfMonProv.GetNewAddedLine(intfMon);
                    intfMonLine.CreateDateTime = DateTime.Now;
                    intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;
                } catch (Exception ex) {
                    // The error is logged, then recorded on the record with the exception message
                    // so that the last step saves it with Error status.
                    s_log.Error(String.Empty, ex);

                    // Log that the exporting process has failed \\
                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Error;
                    var intfMonLine = intfMonProv.GetNewAddedLine(intfMon);
                    intfMonLine.CreateDateTime = DateTime.Now;
                    intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                    intfMonLine.Message = ex.Message;
                }

                return true;
            });

            // Saves or deletes the record in its own retried transaction, after the file work has
            // finished.
            conn.InvokeMethodInTransactionWithRetries<bool>((c, e) => {
                if (doExportDocument) {
                    intfMonProv.UpdateBO(intfMon, false, false);
                } else {
                    intfMonProv.DeleteBO(intfMon);
                }
                return true;
            });
        }

        /// <summary>
        /// Reads the input, archive and error folders, then handles each file the extension lists.
        /// Per file it creates a monitor record, imports the delivery in a retried transaction,
        /// moves the file to the archive or error folder and saves the record with the linked
        /// DocNum. When reprocessing, a single placeholder entry stands for the file that the
        /// record names in the error folder. Exceptions are logged and not rethrown.
        /// </summary>
        public void ImportPurchaseDelivery(int? intfLogDocEntry) {
            try {
                // Build objects \\
                TordeniaDbConnection conn = this.Connection;
                TordeniaConfigProvider configProvider = new TordeniaConfigProvider(conn);
                TordeniaConfig config = configProvider.GetBO("IM_I_PTH");
                IConvertor convertor = new TordeniaConvertorProvider(conn).GetConvertor(config.ConvertorCode);
                string filePath = Convert.ToString(convertor.ConvertStringToObject(config.ConfigValue));

                // The archive and error folders are converted with the convertor taken from
                // IM_I_PTH, not from their own configuration records.
                config = configProvider.GetBO("IM_I_A_P");
                string archivePath = Convert.ToString(convertor.ConvertStringToObject(config.ConfigValue));

                config = configProvider.GetBO("IM_I_E_P");
                string errorPath = Convert.ToString(convertor.ConvertStringToObject(config.ConfigValue));

                ISboPurchaseDeliveryInterface implSboPDLN = GetSboPurchaseDeliveryInterface(conn);

                // Create directories if they don't exist
                Directory.CreateDirectory(filePath);
                Directory.CreateDirectory(archivePath);
                Directory.CreateDirectory(errorPath);

                // Retrieve file locations
                string[] files = intfLogDocEntry != null ? new[] { "REPROCESSING" } : implSboPDLN.GetFiles(filePath);

                // Process each individual file
                foreach (string file in files) {
                    // Each file gets its own monitor provider and record, so one file's failure
                    // does not change another file's record.
                    TordeniaInterfaceMonitorProvider intfMonProv = new TordeniaInterfaceMonitorProvider(conn);
                    TordeniaInterfaceMonitor intfMon = null;
                    // For the "REPROCESSING" placeholder this FileInfo is replaced in the next
                    // step with the file in the error folder.
                    var currentFile = new FileInfo(file);

                    // Create the interface log monitor document, if not set contains the entry of the monitor document
                    conn.InvokeMethodInTransactionWithRetries<bool>((c, e) => {
                        // A new Import record takes its file name from the file. A reprocessed
                        // record rebuilds the path from the error folder and its stored FileName,
                        // because failed files are moved there.
                        if (intfLogDocEntry == null) {
                            intfMon = intfMonProv.GetNewBO();
                            intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.New;
                            intfMon.Direction = TordeniaInterfaceMonitorDirection.Import;
                            intfMon.InterfaceTypeCode = TordeniaInterfaceTypeCodes.PURCHASE_DELIVERY;
                            intfMon.FileName = currentFile.Name;

                            intfMonProv.AddBO(intfMon);
                        } else {
                            intfMon = intfMonProv.GetBO((int)intfLogDocEntry);
                            currentFile = new FileInfo(Path.Combine(errorPath, intfMon.FileName));
                            intfMon.NumberOfRetries++;
                        }

                        return true;
                    });

                    // Process message \\
                    bool imported = false;
                    // imported tells failures before delivery creation, which get Error status,
                    // apart from failures after it, which stay Processed.
                    try {
                        int? linkedDocEntry = null;

                        // Create SBO Purchase Delivery Document
                        this.Connection.InvokeMethodInTransactionWithRetries<bool>((connInDelegate, parameters) => {
                            // The extension imports on the SboConnection that the retry wrapper
                            // passes in, and the delivery is created in that transaction.
                            Validate.IsOfType(connInDelegate, "Connection", typeof(SboConnection));
                            SboConnection sboConnection = (SboConnection)connInDelegate;
                            linkedDocEntry = implSboPDLN.ImportPurchaseDelivery(currentFile.FullName, sboConnection);

                            return true;
                        });
                        // Set only when the retried import returns without throwing.
                        imported = true;

                        // The monitor changes are only in memory here; the last transaction for
                        // this file saves them.
                        intfMon.LinkedDocEntry = linkedDocEntry;
                        intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;
                        var intfMonLine = intfMonProv.GetNewAddedLine(intfMon);
                        intfMonLine.CreateDateTime = DateTime.Now;
                        intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;

                        string archiveFile = Path.Combine(archivePath, currentFile.Name);

                        if (File.Exists(currentFile.FullName)) {
                            // Moving the file into the archive marks it as done. If the file is
                            // missing, an error line is added; the entry stays Processed because
                            // the delivery was created.
                            File.Move(currentFile.FullName, archiveFile);
                        } else {
                            // A missing file is traced like this: the catch below keeps status
                            // Processed and adds an error line, then File.Exists fails again and
                            // throws. The inner catch then adds a second error line, so the record
                            // gets two lines.
                            throw new FensanixException(FensanixErrors.FileNotFound(s_log, currentFile.FullName));
                        }
                    } catch (Exception ex) {
                        s_log.Error(String.Empty, ex);
                        try {
                            // Status follows imported. The message comes from
                            // SboProvider.GetErrorMessage in the first attempt and from the raw
                            // exception in the fallback.
                            intfMon.InterfaceStatus = imported ? TordeniaInterfaceMonitorStatus.Processed : TordeniaInterfaceMonitorStatus.Error;
                            var intfMonLine = intfMonProv.GetNewAddedLine(intfMon);
                            intfMonLine.CreateDateTime = DateTime.Now;
                            intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                            intfMonLine.Message = SboProvider.GetErrorMessage(ex);

                            // A failed file goes to the error folder, which is where reprocessing
                            // looks for it by name.
                            string failureFile = Path.Combine(errorPath, currentFile.Name);
                            if (File.Exists(currentFile.FullName)) {
                                File.Move(currentFile.FullName, failureFile);
                            } else {
                                throw new FensanixException(FensanixErrors.FileNotFound(s_log, currentFile.FullName));
                            }
                        } catch (Exception exc) {
                            s_log.Error(String.Empty, exc);
                            intfMon.InterfaceStatus = imported ? TordeniaInterfaceMonitorStatus.Processed : TordeniaInterfaceMonitorStatus.Error;
                            var intfMonLine = intfMonProv.GetNewAddedLine(intfMon);
                            intfMonLine.CreateDateTime = DateTime.Now;
                            intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                            intfMonLine.Message = exc.Message;
                        }
                    }

                    // Runs for every file whatever the outcome. DocNum is looked up only when a
                    // delivery was linked, and the record is saved in the same transaction.
                    conn.InvokeMethodInTransactionWithRetries<bool>((connInDelegate, parameters) => {
                        if (intfMon.LinkedDocEntry != null) {
                            string query = SboCommands.GetQueryGetPurchaseDeliveryNote((int)intfMon.LinkedDocEntry, connInDelegate.DbCultureInfo);
                            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, connInDelegate, null)) {
                                if (!rs.EoF) {
                                    intfMon.LinkedDocNum = rs.GetTypedValue<int>("DocNum");
                                }
                            }
                        }

                        intfMonProv.UpdateBO(intfMon, false, false);

                        return true;
                    });
                }

            } catch (Exception ex) {
                // Catches failures in reading settings or listing files, and any error not handled
                // per file. It ends the loop for the remaining files.
                s_log.Error(String.Empty, ex);
            }
        }

        /// <summary>
        /// Builds an XML delivery from the data and adds it through AddPurchaseDeliveryNote,
        /// returning the new DocEntry. Header fields and non-null header user fields are copied.
        /// Lines with base types other than purchase order, purchase invoice or no link are
        /// skipped. Each detail row of a line becomes its own document line, so a line without
        /// detail rows adds nothing.
        /// </summary>
        public int ImportPurchaseDeliveryData(SboPurchaseDeliveryData purchaseDeliveryData) {
            // Create sbo purchase delivery xml object
            TordeniaXmlPurchaseDeliveryNote deliveryNote = new TordeniaXmlPurchaseDeliveryNote();
            TordeniaBOMBODocumentRow docRow = deliveryNote.GetNewAddedDocument();
            docRow.CardCode = purchaseDeliveryData.CardCode;
            docRow.Comments = purchaseDeliveryData.Comments;
            docRow.DocDueDate = TordeniaXmlBOHelper.DateAsString(purchaseDeliveryData.DocDueDate);
            docRow.NumAtCard = purchaseDeliveryData.NumAtCard;

            foreach (string key in purchaseDeliveryData.UserFields.Keys) {
                if (purchaseDeliveryData.UserFields[key] != null) {
                    // User field keys are used as column names on the document row, and null
                    // values are left out.
                    docRow[key] = purchaseDeliveryData.UserFields[key];
                }
            }

            // Create document lines
            foreach (SboPurchaseDeliveryLineData purchaseDeliveryLineData in purchaseDeliveryData.Lines) {
                DocumentLineInfo lineInfo = new DocumentLineInfo {
                    WarehouseCode = purchaseDeliveryLineData.WarehouseCode,
                    ItemCode = purchaseDeliveryLineData.ItemCode,
                    Uom = purchaseDeliveryLineData.Uom,
                    Quantity = purchaseDeliveryLineData.Quantity,
                    UnitPrice = purchaseDeliveryLineData.UnitPrice
                };

                // A positive BaseType links the line to its base document, whose DocEntry is read
                // below from the base line its DocNum names. A line with -1 is a free line, and
                // other types are skipped below.
                if (purchaseDeliveryLineData.BaseType > 0) {
                    // BaseEntry holds the DocNum for now; the lookups below replace it with the
                    // DocEntry when the base line is found.
                    lineInfo.BaseEntry = purchaseDeliveryLineData.BaseDocNum;
                    lineInfo.BaseLine = purchaseDeliveryLineData.BaseLine;
                    lineInfo.BaseType = (SboLinkDocumentType) purchaseDeliveryLineData.BaseType;
                } else if (purchaseDeliveryLineData.BaseType == (int)SboLinkDocumentType.NoLink) {
                    purchaseDeliveryLineData.BaseType = (int)SboLinkDocumentType.NoLink;
                }

                if ((purchaseDeliveryLineData.BaseType == (int)SboLinkDocumentType.PurchaseOrder || purchaseDeliveryLineData.BaseType == (int)SboLinkDocumentType.PurchaseInvoice) ||
                    purchaseDeliveryLineData.BaseType == (int)SboLinkDocumentType.NoLink) {
                    // Retrieve Quantity per UOM
                    if (purchaseDeliveryLineData.BaseType == (int)SboLinkDocumentType.NoLink) {
                        // An unlinked line uses 1 as its quantity per UoM.
                        lineInfo.QuantityPerUom = 1;
                    } else if (purchaseDeliveryLineData.BaseType == (int)SboLinkDocumentType.PurchaseOrder) {
                        string query = BuildQuery.GetPurchaseOrderQuantityPerUom(purchaseDeliveryLineData.BaseDocNum,
                            purchaseDeliveryLineData.BaseLine, this.Connection.DbCultureInfo);
                        ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, this.Connection, null);

                        if (!rs.EoF) {
                            lineInfo.QuantityPerUom = rs.GetTypedValue<double>("NumPerMsr");
                            lineInfo.BaseEntry = rs.GetTypedValue<int>("DocEntry");
                        } else {
                            lineInfo.QuantityPerUom = 1;
                        }
                    } else if (purchaseDeliveryLineData.BaseType == (int)SboLinkDocumentType.PurchaseInvoice) {
                        // Same lookup and fallback as for orders, against purchase invoice lines.
                        string query = BuildQuery.GetPurchaseInvoiceQuantityPerUom(purchaseDeliveryLineData.BaseDocNum,
                            purchaseDeliveryLineData.BaseLine, this.Connection.DbCultureInfo);
                        ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, this.Connection, null);

                        if (!rs.EoF) {
                            lineInfo.QuantityPerUom = rs.GetTypedValue<double>("NumPerMsr");
                            lineInfo.BaseEntry = rs.GetTypedValue<int>("DocEntry");
                        } else {
                            lineInfo.QuantityPerUom = 1;
                        }
                    }
                } else {
                    // Any other base type is skipped entirely.
                    continue;
                }

                // The same lineInfo object is reused for each detail row, and each row's values
                // overwrite the previous ones before the line is added.
                if (purchaseDeliveryLineData.Lines.Count > 0) {
                    // Each detail row starts from this value, so one row's SSCC match cannot carry
                    // over to the next row.
                    var initialLogUnitIdentKey = lineInfo.LogisticUnitIdentKey;
                    foreach (TordeniaDocumentLineData tordeniaLine in purchaseDeliveryLineData.Lines) {
                        lineInfo.Quantity = tordeniaLine.Quantity;
                        lineInfo.BatchNumber1 = tordeniaLine.BatchNumber;
                        lineInfo.BatchNumber2 = tordeniaLine.BatchNumber2;
                        // Reset for each row. A default DateTime, which formats as "00010101", is
                        // treated as having no best-before date.
                        lineInfo.BestBeforeDate = null;
                        if (tordeniaLine.ExpiryDate != null) {
                            if (!((DateTime)tordeniaLine.ExpiryDate).ToString("yyyyMMdd").Equals("00010101")) {
                                lineInfo.BestBeforeDate = tordeniaLine.ExpiryDate;
                            }
                        }

                        lineInfo.StorageLocationCode = tordeniaLine.StorageLocationCode;

                        lineInfo.QualityStatusCode = tordeniaLine.QualityStatusCode;

                        // Retrieve LUID by SSCC
                        lineInfo.LogisticUnitIdentKey = initialLogUnitIdentKey;
                        // An SSCC with no matching unit leaves the initial LUID in place.
                        if (tordeniaLine.SSCC != null) {
                            string cmdSscc = SboCommands.GetLuidbySSCC(tordeniaLine.SSCC, this.Connection.DbCultureInfo);
                            ISboRecordset rsSscc = SboRecordsetHelper.RunQuery(s_log, cmdSscc, this.Connection, null);

                            if (!rsSscc.EoF) {
                                lineInfo.LogisticUnitIdentKey = rsSscc.GetTypedValue<int>("LogUnitIdentKey");
                            }
                        }

                        // These ref dictionaries start as null for each row and are passed by
                        // reference to the line helper.
                        TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>> listOfReasonInfos = null;
                        TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> listOfSerialNumberInfos = null;
                        TordeniaDictionary<string, TordeniaBOMBODocumentLinesRow> additionalRowsForByProduct = null;

                        // Add the document line
                        TordeniaBOMBODocumentLinesRow tordeniaRow = DocumentInfoHelper.AddDocumentLineInfoToBOMBO(lineInfo, (int)deliveryNote.BO.AdmInfo.Object,
                            deliveryNote.BO.Document_Lines, null, null, this.Connection, null, ref listOfSerialNumberInfos, ref listOfReasonInfos, ref additionalRowsForByProduct,
                            true);

                        // The line's non-null user fields are copied onto every row created from
                        // it.
                        foreach (string fieldName in purchaseDeliveryLineData.UserFields.Keys) {
                            if (purchaseDeliveryLineData.UserFields[fieldName] != null) {
                                tordeniaRow.UserFields[fieldName] = purchaseDeliveryLineData.UserFields[fieldName];
                            }
                        }
                    }
                }
            }

            // Add sbo purchase delivery
            return AddPurchaseDeliveryNote(deliveryNote).DocEntry;
        }

        /// <summary>
        /// Builds SQL text for the export and import paths. Table and column names go through the
        /// escaping helpers, and values are formatted with the given culture.
        /// </summary>
        private static class BuildQuery {
            /// <summary>
            /// Returns all delivery header columns, plus the address columns, the partner's GLN and
            /// the contact name. The inner join drops a delivery whose card code has no partner
            /// row. The left joins keep a delivery that has no address or contact row.
            /// </summary>
            public static string GetSboPurchaseDeliveryHeader(int docEntry, CultureInfo cultInfo) {
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("SELECT {0}.*", SqlCommandHelper.EscapeTableName("OPDN"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("PDN12", "StreetB"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("PDN12", "StreetS"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("PDN12", "StreetNoB"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("PDN12", "StreetNoS"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("PDN12", "CityB"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("PDN12", "CityS"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("PDN12", "ZipCodeB"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("PDN12", "ZipCodeS"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("PDN12", "CountryB"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("PDN12", "CountryS"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("PDN12", "GlbLocNumB"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("PDN12", "GlbLocNumS"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OCRD", "GlblLocNum"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OCPR", "Name"));
                sb.AppendFormat("\r\nFROM {0}", SqlCommandHelper.EscapeTableName("OPDN"));
                sb.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("OCRD"));
                sb.AppendFormat("\r\n ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OCRD", "CardCode"), SqlCommandHelper.EscapeTableColumnName("OPDN", "CardCode"));
                sb.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("PDN12"));
                sb.AppendFormat("\r\n ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("PDN12", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("OPDN", "DocEntry"));
                sb.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("OCPR"));
                sb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OCPR", "CntctCode"), SqlCommandHelper.EscapeTableColumnName("OPDN", "CntctCode"));
                sb.AppendFormat("\r\nWHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OPDN", "DocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultInfo));
                return sb.ToString();
            }

            /// <summary>
            /// Lines are ordered by LineNum, so exported lines keep document order.
            /// </summary>
            public static string GetSboPurchaseDeliveryLines(int docEntry, CultureInfo cultInfo) {
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("SELECT {0}.*", SqlCommandHelper.EscapeTableName("PDN1"));
                sb.AppendFormat("\r\nFROM {0}", SqlCommandHelper.EscapeTableName("PDN1"));
                sb.AppendFormat("\r\nWHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("PDN1", "DocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultInfo));
                sb.AppendFormat("\r\nORDER BY {0}", SqlCommandHelper.EscapeTableColumnName("PDN1", "LineNum"));
                return sb.ToString();
            }

            /// <summary>
            /// Starts from the one delivery line and left-joins the detail rows matched on object
            /// type, DocEntry and line number. Batch numbers and best-before date are then added
            /// through ItemTransactionalInfoKey.
            /// </summary>
            public static string GetSboPurchaseDeliveryTordeniaLines(int docEntry, int lineNr, CultureInfo cultInfo) {
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("SELECT {0}.*", SqlCommandHelper.EscapeTableName("TORDENIA_INVD"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", "BatchNumber"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", "InternalBatchNumber"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", "BestBeforeDate"));
                sb.AppendFormat("\r\nFROM {0}", SqlCommandHelper.EscapeTableName("PDN1"));
                sb.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_INVD"));
                sb.AppendFormat("\r\n ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVD", "TransType"), SqlCommandHelper.EscapeTableColumnName("PDN1", "ObjType"));
                sb.AppendFormat("\r\nAND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVD", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("PDN1", "DocEntry"));
                sb.AppendFormat("\r\nAND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVD", "DocLineNum"), SqlCommandHelper.EscapeTableColumnName("PDN1", "LineNum"));
                sb.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
                sb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", "InternalKey"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVD", "ItemTransactionalInfoKey"));
                sb.AppendFormat("\r\nWHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("PDN1", "DocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultInfo));
                sb.AppendFormat("\r\nAND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("PDN1", "LineNum"), SqlCommandHelper.FormatAndEscapeColumnValue(lineNr, cultInfo));
                return sb.ToString();
            }

            /// <summary>
            /// Filters on the header DocNum, which needs the header join, together with the line
            /// number. The caller reads NumPerMsr and DocEntry from the first row.
            /// </summary>
            public static string GetPurchaseInvoiceQuantityPerUom(int docNum, int lineNr, CultureInfo cultInfo) {
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("SELECT {0}.*", SqlCommandHelper.EscapeTableName("PCH1"));
                sb.AppendFormat("\r\nFROM {0}", SqlCommandHelper.EscapeTableName("PCH1"));
                sb.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("OPCH"));
                sb.AppendFormat("\r\n ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OPCH", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("PCH1", "DocEntry"));
                sb.AppendFormat("\r\nWHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OPCH", "DocNum"), SqlCommandHelper.FormatAndEscapeColumnValue(docNum, cultInfo));
                sb.AppendFormat("\r\nAND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("PCH1", "LineNum"), SqlCommandHelper.FormatAndEscapeColumnValue(lineNr, cultInfo));
                return sb.ToString();
            }

            /// <summary>
            /// Same shape as the invoice query, over purchase order lines and their header.
            /// </summary>
            public static string GetPurchaseOrderQuantityPerUom(int docNum, int lineNr, CultureInfo cultInfo) {
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("SELECT {0}.*", SqlCommandHelper.EscapeTableName("POR1"));
                sb.AppendFormat("\r\nFROM {0}", SqlCommandHelper.EscapeTableName("POR1"));
                sb.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("OPOR"));
                sb.AppendFormat("\r\n ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OPOR", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("POR1", "DocEntry"));
                sb.AppendFormat("\r\nWHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OPOR", "DocNum"), SqlCommandHelper.FormatAndEscapeColumnValue(docNum, cultInfo));
                sb.AppendFormat("\r\nAND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("POR1", "LineNum"), SqlCommandHelper.FormatAndEscapeColumnValue(lineNr, cultInfo));
                return sb.ToString();
            }
        }
    }
}
