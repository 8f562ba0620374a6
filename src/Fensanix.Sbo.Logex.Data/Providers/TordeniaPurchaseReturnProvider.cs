/*
 * Builds, checks, adds, imports and exports purchase-return documents. Both add paths, AddBO for
 * business objects and AddBOXml for the XML row structure, attach returnable items and pick a
 * document series from the first line item that is not a logistic carrier before the base provider
 * saves the document. AddPurchaseReturn turns item infos into a DocumentInfo inside one
 * transaction scope, converts it to the XML structure, adds it through AddBOXml and then writes
 * serial-number link records for the new DocEntry. ImportPurchaseReturn, Export and Export2 call
 * pluggable interface types that are resolved lazily and cached in static fields, and record each
 * run in an interface monitor record over several separate retried transactions. BuildQuery
 * produces the SQL text that the import and export paths read with.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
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
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.DataObjects.Interfacing;
using Fensanix.Sbo.Logex.Data.Extensions.Interfacing;
using Fensanix.Sbo.Logex.Data.BusinessObjects.XmlSerializing;
using Fensanix.Sbo.Logex.Data.Utilities;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Extends the generic purchase-return provider with reason-code checks, series selection,
    /// serial-number linking and file-based interfacing, and keeps its SQL builders in the nested
    /// BuildQuery class.
    /// </summary>
    public class TordeniaPurchaseReturnProvider : SboPurchaseReturnProvider<TordeniaPurchaseReturn, TordeniaPurchaseReturnLine>
    {
        /// <summary>
        /// Besides logging, this logger instance is the lock object used by both interface getters
        /// when they resolve their types.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Holds the resolved import/export interface type once it has been found, and it is kept
        /// for the rest of the process. If resolution fails it stays null, so the next call runs
        /// the whole lookup again.
        /// </summary>
        private static Type s_sboPurchaseReturnInterface = null;
        /// <summary>
        /// Works the same way as the cache above, but for the interface used by Export2. The type
        /// name comes from a separate property.
        /// </summary>
        private static Type s_sboPurchaseReturn2Interface = null;

        public TordeniaPurchaseReturnProvider() { }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors",
        Justification = "The TordeniaProvider base class also has this constructor but does not execute overridable members in the body.")]
        public TordeniaPurchaseReturnProvider(TordeniaDbConnection conn)
        {
            // Every nested provider that this class creates is built from this connection, so they
            // all share it.
            Connection = conn;
        }

        /// <summary>
        /// Prepares the business-object document and then hands over to base.AddBO, returning
        /// whatever the base returns. bo.Lines[0] is read below, so the document must still have at
        /// least one line after returnable items have been added.
        /// </summary>
        public override string AddBO(TordeniaPurchaseReturn bo)
        {
            // Modifies the lines, therefore is done first
            SboDocumentHelper.AddReturnableItemsToDocument<TordeniaPurchaseReturn, TordeniaPurchaseReturnLine>(SboConnection, bo, null);

            // Both helper providers are created for each call and share this provider's
            // connection.
            TordeniaGeneralProvider generalProvider = new TordeniaGeneralProvider(Connection);
            TordeniaItemAllConnectionsProvider itemAllConnectionsProvider = new TordeniaItemAllConnectionsProvider(Connection);

            // DocObjectCodeEx becomes the object code for the series lookup. On the next line, the
            // first line's item code is passed in next to the logistic-carrier test as the
            // starting value for the search for the first non-carrier item code.
            string spvDocObjectCode = bo.DocObjectCodeEx;
            //find first item which is not the logistic carrier
            string firstItemCode = SboDocumentProvider<TordeniaPurchaseReturn, TordeniaPurchaseReturnLine>.GetFirstNonLogisticCarrierItemCode(bo, new Func<string, bool>(itemAllConnectionsProvider.IsLogisticCarrier), bo.Lines[0].ItemCode);

            //if document series is not set and image is clicked
            SboDocumentProvider<TordeniaPurchaseReturn, TordeniaPurchaseReturnLine>.SetDocumentSeriesIfNeeded(bo, generalProvider.GetDocumentSeries, spvDocObjectCode, firstItemCode);

            // The series is already set on bo when the base provider saves it.
            return base.AddBO(bo);
        }

        /// <summary>
        /// Adds one ReasonNotFound error for each line whose non-empty ReasonCode has no reason
        /// record. Null or empty codes are skipped. Errors are collected rather than thrown, so one
        /// call reports every bad line. For example, an unknown code used on three lines yields
        /// three errors.
        /// </summary>
        protected override void CheckBO(Collection<FensanixError> errors, TordeniaPurchaseReturn bo, bool baseDocumentIsClosing)
        {
            // Base checks run first, so their errors come before the reason errors in the
            // collection.
            base.CheckBO(errors, bo, baseDocumentIsClosing);

            foreach (TordeniaPurchaseReturnLine line in bo.Lines)
            {
                if (!string.IsNullOrEmpty(line.ReasonCode))
                {
                    // A fresh reason provider and a separate GetBO lookup are used for every line
                    // that carries a reason code.
                    TordeniaReasonProvider reasonProvider = new TordeniaReasonProvider(Connection);
                    if (reasonProvider.GetBO(line.ReasonCode) == null)
                    {
                        errors.Add(FensanixErrors.ReasonNotFound(s_log, line.ReasonCode));
                    }
                }
            }

        }

        /// <summary>
        /// Same reason check for the XML row structure, using the U_TORDENIA_RSNC user field on each
        /// line.
        /// </summary>
        protected override void CheckBO(Collection<FensanixError> errors, TordeniaBOMBODocumentRow document, List<TordeniaBOMBODocumentLinesRow> documentLines, bool baseDocumentIsClosing)
        {
            // Base row checks run first. The loop below reads the reason from the user field
            // instead of a typed property.
            base.CheckBO(errors, document, documentLines, baseDocumentIsClosing);

            foreach (TordeniaBOMBODocumentLinesRow documentLine in documentLines)
            {
                if (!string.IsNullOrEmpty(documentLine.U_TORDENIA_RSNC))
                {
                    TordeniaReasonProvider reasonProvider = new TordeniaReasonProvider(Connection);
                    if (reasonProvider.GetBO(documentLine.U_TORDENIA_RSNC) == null)
                    {
                        errors.Add(FensanixErrors.ReasonNotFound(s_log, documentLine.U_TORDENIA_RSNC));
                    }
                }
            }
        }

        /// <summary>
        /// Builds one document line per item info, validates and registers serial numbers, converts
        /// the result to the XML structure, adds it, and links the serials to the new document. It
        /// returns the new DocEntry. Everything runs inside one TransactionScope, so if any step
        /// throws, Complete is never reached and disposing the scope rolls back the work enlisted
        /// in it. An invalid serial number or a serial count above the quantity throws a
        /// FensanixException.
        /// </summary>
        public int AddPurchaseReturn(string cardCode, Collection<PurchaseReturnItemInfo> purchaseReturnItemInfos)
        {
            // Null arguments are rejected before any transaction starts. An empty item list passes
            // these checks, and the loop then adds no lines.
            Validate.IsNotNull(cardCode, "CardCode");
            Validate.IsNotNull(purchaseReturnItemInfos, "PurchaseReturnItemInfos");

            // This is assigned inside the scope and only returned after the scope has been
            // completed and disposed.
            int newDocEntry;

            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                DocumentInfo docInfo = new DocumentInfo();
                docInfo.CardCode = cardCode;

                // The providers below are created once per call and reused for every line.
                TordeniaOseProvider oseProvider = new TordeniaOseProvider(Connection);
                TordeniaItemAllConnectionsProvider itemAllConnectionProvider = new TordeniaItemAllConnectionsProvider(Connection);
                TordeniaLogisticUnitIDProvider luidProvider = new TordeniaLogisticUnitIDProvider(Connection);
                TordeniaItemTransactionalInfoProviderBase transProvider = new TordeniaItemTransactionalInfoProviderBase(Connection);
                TordeniaSerialNumberProvider serialProvider = new TordeniaSerialNumberProvider(Connection);
                TordeniaSerialNumberLinkToDocumentProvider serialLinkProvider = new TordeniaSerialNumberLinkToDocumentProvider(Connection);

                foreach (PurchaseReturnItemInfo purchaseReturnItemInfo in purchaseReturnItemInfos)
                {
                    DocumentLineInfo docLineInfo = new DocumentLineInfo();
                    // The line is appended before it is filled, so docInfo.DocumentLines keeps the
                    // input order.
                    docInfo.DocumentLines.Add(docLineInfo);

                    // Both sides are cast to int to compare values of two enum types. A linked
                    // line must have LinkDocEntry and LinkLineNum set, because Nullable.Value
                    // throws InvalidOperationException when they are empty.
                    if ((int)purchaseReturnItemInfo.LinkType != (int)SboLinkDocumentType.NoLink)
                    {
                        docLineInfo.BaseType = purchaseReturnItemInfo.LinkType;
                        docLineInfo.BaseEntry = purchaseReturnItemInfo.LinkDocEntry.Value;
                        docLineInfo.BaseLine = purchaseReturnItemInfo.LinkLineNum.Value;
                    }

                    // Item identity, reason, quantities and units are copied directly from the
                    // input.
                    docLineInfo.ItemCode = purchaseReturnItemInfo.ItemCode;
                    docLineInfo.ItemDescription = purchaseReturnItemInfo.ItemDescription;
                    docLineInfo.ReasonInfo = purchaseReturnItemInfo.ReasonInfo;
                    docLineInfo.Quantity = purchaseReturnItemInfo.Quantity;
                    docLineInfo.QuantityUom2 = purchaseReturnItemInfo.QuantityUom2;
                    docLineInfo.Uom = purchaseReturnItemInfo.Uom;
                    docLineInfo.Uom = purchaseReturnItemInfo.Uom2;
                    docLineInfo.QuantityPerUom = purchaseReturnItemInfo.QuantityPerUom;

                    // Looked up for every line because the serial number checks below need the TORDENIA
                    // warehouse code, even for non-inventory items.
                    TordeniaOseWarehouseInfo whs = oseProvider.GetTordeniaWarehouseInfo(purchaseReturnItemInfo.LocationCode);

                    // Only inventory items get a warehouse, a storage location and a quality
                    // status. For other items these fields stay unset, while whs is still used by
                    // the serial checks.
                    if (itemAllConnectionProvider.GetCachedItemInfo(purchaseReturnItemInfo.ItemCode).IsInventoryItem)
                    {
                        docLineInfo.WarehouseCode = whs.SboWarehouseCode;
                        docLineInfo.StorageLocationCode = purchaseReturnItemInfo.LocationCode;
                        docLineInfo.QualityStatusCode = purchaseReturnItemInfo.QualityStatusCode;
                    }

                    // The batch data source is chosen in order. If a key is given and its record
                    // exists, batch numbers and best-before date come from that stored record. If
                    // the key is null, or the record for it is not found, the input's own batch
                    // fields are used.
                    if (purchaseReturnItemInfo.ItemTransactionalInfoKey != null)
                    {
                        // The transactional info is disposed when the block ends. The using
                        // statement accepts a null result.
                        using (var tInfo = transProvider.GetBO(purchaseReturnItemInfo.ItemTransactionalInfoKey.Value))
                        {
                            if (tInfo != null)
                            {
                                docLineInfo.BestBeforeDate = tInfo.BestBeforeDate;
                                docLineInfo.BatchNumber1 = tInfo.BatchNumber1;
                                docLineInfo.BatchNumber2 = tInfo.BatchNumber2;
                            }
                            else
                            {
                                docLineInfo.BestBeforeDate = purchaseReturnItemInfo.BestBeforeDate;
                                docLineInfo.BatchNumber1 = purchaseReturnItemInfo.BatchNumber;
                                docLineInfo.BatchNumber2 = purchaseReturnItemInfo.BatchNumber2;
                            }
                        }
                    }
                    else
                    {
                        docLineInfo.BestBeforeDate = purchaseReturnItemInfo.BestBeforeDate;
                        docLineInfo.BatchNumber1 = purchaseReturnItemInfo.BatchNumber;
                        docLineInfo.BatchNumber2 = purchaseReturnItemInfo.BatchNumber2;
                    }

                    // The SSCC is resolved from the logistic unit key only when the input supplies
                    // one.
                    docLineInfo.LogisticUnitIdentKey = purchaseReturnItemInfo.LUID;

                    if (docLineInfo.LogisticUnitIdentKey != null)
                    {
                        docLineInfo.SSCC = luidProvider.GetSSCCByLUID(docLineInfo.LogisticUnitIdentKey.Value);
                    }

                    Collection<string> serialNumbers = purchaseReturnItemInfo.ListOfSerialNumbers;

                    // Serial handling runs only when a list is given. An empty list still goes
                    // through validation and key creation.
                    if (serialNumbers != null)
                    {
                        // The key is found or created from the input's batch fields, not from the
                        // stored values that may have been chosen above.
                        int? itemTransactionalInfoKey = transProvider.GetCreateItemTransactionalInfoKey(purchaseReturnItemInfo.ItemCode, purchaseReturnItemInfo.BatchNumber, purchaseReturnItemInfo.BatchNumber2, purchaseReturnItemInfo.BestBeforeDate);

                        // Validate each SN to be added
                        Collection<FensanixError> snErrors = serialProvider.IsSerialNumberAllowed(
                            "21",
                            null, null,
                            serialNumbers,
                            itemTransactionalInfoKey,
                            true,
                            whs.TordeniaWarehouseCode,
                            null,
                            purchaseReturnItemInfo.LocationCode,
                            null,
                            baseEntry: purchaseReturnItemInfo.LinkDocEntry,
                            baseType: ((int)purchaseReturnItemInfo.LinkType).ToString(),
                            itemCode: purchaseReturnItemInfo.ItemCode,
                            srcLuid: purchaseReturnItemInfo.LUID, dstLuid: null, listOfLineNumbers: null);

                        // A non-null error collection means the serial numbers are not allowed.
                        // Throwing here abandons the whole transaction scope. The message shows
                        // the serial itself when there is exactly one, and otherwise the text
                        // LIST.
                        if (snErrors != null)
                        {
                            throw new FensanixException(FensanixErrors.SerialNumberNotValid(s_log,
                                "21",
                                serialNumbers.Count == 1 ? serialNumbers[0] : "LIST",
                                snErrors));
                        }

                        // More serials than the quantity is rejected, but fewer is allowed. For
                        // example, quantity 3 with 4 serials throws, while quantity 3 with 2
                        // serials passes.
                        if (docLineInfo.Quantity < serialNumbers.Count)
                        {
                            //Quantity is smaller than the number of SNs
                            throw new FensanixException(FensanixErrors.SerialNumberQuantityDoesNotMatch(s_log, purchaseReturnItemInfo.ItemCode, purchaseReturnItemInfo.Quantity, serialNumbers.Count));
                        }

                        // Looks up or creates the internal key for each serial. The resulting
                        // dictionary travels with the line into the conversion below.
                        TordeniaDictionary<string, SerialNumberDetails> listOfSerialNumbers = serialProvider.GetCreateSerialNumberKeyList(purchaseReturnItemInfo.ItemCode, serialNumbers, itemTransactionalInfoKey, false, true, purchaseReturnItemInfo.LUID, whs.TordeniaWarehouseCode);
                        docLineInfo.ListOfSerialNumbers = listOfSerialNumbers;
                    }
                }

                TordeniaXmlPurchaseReturn xmlPurchaseReturn = new TordeniaXmlPurchaseReturn();
                TordeniaBOMBODocumentRow row = xmlPurchaseReturn.GetNewAddedDocument();
                // The conversion fills the new row, lines, batches and serials of the XML object.
                // It also returns the serial numbers grouped by XML line number, which
                // AddSerialNumberLinks needs after the add.
                DocumentInfoHelper.ConvertDocumentInfoToNewStructure(docInfo, row, xmlPurchaseReturn.BO.Document_Lines, xmlPurchaseReturn.BO.BatchNumbers, xmlPurchaseReturn.BO.SerialNumbers, Connection, null, false, xmlPurchaseReturn.BO.AdmInfo.Object, out TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> listOfSerialNumbersByLineNums, out TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>> listOfReasonsByLineNums);

                // Serialize is passed as a delegate, so the document is serialized inside the add,
                // after AddBOXml has set the series and returnable items. The returned key string
                // is parsed to int.
                newDocEntry = Convert.ToInt32(AddBOXml(row, xmlPurchaseReturn.BO.Document_Lines, SAPbobsCOM.BoObjectTypes.oPurchaseReturns.ToString(), xmlPurchaseReturn.Serialize));

                // The links can only be written after the add, because they need the new DocEntry.
                // The same value fills both entry parameters.
                AddSerialNumberLinks(serialLinkProvider, serialProvider, listOfSerialNumbersByLineNums, newDocEntry, newDocEntry);

                // The scope is marked complete only after the document and all serial links exist.
                scope.Complete();
            }

            return newDocEntry;
        }

        /// <summary>
        /// Applies the same preparation as AddBO, but to the XML row structure. Here the series is
        /// set before returnable items are added. documentLines[0] is read directly, so an empty
        /// line list throws ArgumentOutOfRangeException.
        /// </summary>
        public override string AddBOXml(TordeniaBOMBODocumentRow document, List<TordeniaBOMBODocumentLinesRow> documentLines, string docObjectType, Func<string> serializeBO)
        {
            TordeniaGeneralProvider generalProvider = new TordeniaGeneralProvider(Connection);
            TordeniaItemAllConnectionsProvider itemAllConnectionsProvider = new TordeniaItemAllConnectionsProvider(Connection);

            string firstItemCode = documentLines[0].ItemCode;
            // The first line's item code is the starting value for the search for the first
            // non-logistic-carrier item.
            firstItemCode = SboDocumentProvider<TordeniaPurchaseReturn, TordeniaPurchaseReturnLine>.GetFirstNonLogisticCarrierItemCode(documentLines, new Func<string, bool>(itemAllConnectionsProvider.IsLogisticCarrier), firstItemCode);

            //If document series is not set and image is clicked
            SboDocumentProvider<TordeniaPurchaseReturn, TordeniaPurchaseReturnLine>.SetDocumentSeriesIfNeeded(document, generalProvider.GetDocumentSeries, docObjectType, firstItemCode);

            // Returnable items are added only after the series has been chosen from the existing
            // lines.
            SboDocumentHelper.AddReturnableItemsToDocument<TordeniaPurchaseReturn>(SboConnection, document, documentLines, null);

            return base.AddBOXml(document, documentLines, docObjectType, serializeBO);
        }

        /// <summary>
        /// For every serial on every line, adds a link record pointing at newDocEntry, the line
        /// number, the purchase-return object type and the serial's internal key. It then reports
        /// all distinct serial keys once through SerialNumbersAdded for docEntry. A null or empty
        /// dictionary does nothing, not even the report. A serial found on two lines gets two links
        /// but is reported once.
        /// </summary>
        private static void AddSerialNumberLinks(TordeniaSerialNumberLinkToDocumentProvider seldProv, TordeniaSerialNumberProvider senuProv, TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> listOfSerialNumbersByLineNums, int newDocEntry, int docEntry)
        {
            if ((listOfSerialNumbersByLineNums != null) && (listOfSerialNumbersByLineNums.Count > 0))
            {
                Collection<string> allSerialKeys = new Collection<string>();

                foreach (KeyValuePair<int, TordeniaDictionary<string, SerialNumberDetails>> listLines in listOfSerialNumbersByLineNums)
                {
                    foreach (KeyValuePair<string, SerialNumberDetails> item in listLines.Value)
                    {
                        // Each link object is disposed as soon as it has been added.
                        using (TordeniaSerialNumberLinkToDocument senLink = seldProv.GetNewBO())
                        {
                            senLink.BaseEntry = newDocEntry;
                            senLink.BaseLine = listLines.Key;
                            senLink.BaseType = SboObjectTypes.PurchaseReturn;
                            senLink.SerialKey = item.Value.TordeniaInternalKey;
                            seldProv.AddBO(senLink);
                            // Collection.Contains is a linear scan that keeps allSerialKeys free
                            // of duplicates across lines.
                            if (!allSerialKeys.Contains(item.Key))
                            {
                                // added SNs are collected to raise change trigger value
                                allSerialKeys.Add(item.Key);
                            }
                        }
                    }
                }
                // The reference for the notification uses docEntry, while the link records use
                // newDocEntry. AddPurchaseReturn passes the same value for both.
                var docRef = new DocumentRef(SboObjectTypes.PurchaseReturn, docEntry);
                senuProv.SerialNumbersAdded(allSerialKeys, docRef);
            }

        }

        /// <summary>
        /// Converts the DocumentInfo into a new business object and adds it through AddBO above, so
        /// it also gets returnable items and series selection. The document is disposed once the
        /// add returns.
        /// </summary>
        public string AddBO(DocumentInfo bo)
        {
            using (TordeniaPurchaseReturn document = GetNewBO())
            {
                DocumentInfoHelper.ConvertDocumentInfoToNewBO(bo, document, this);
                return AddBO(document);
            }
        }

        /// <summary>
        /// Adds an XML document built from its Head row and lines, and returns a DocumentRef for
        /// the new entry. AddBOXml receives the name of the oReturns enum value as the object type.
        /// The returned reference carries the numeric oPurchaseReturns code as a string.
        /// </summary>
        private DocumentRef AddPurchaseReturn(TordeniaXmlPurchaseReturn purchaseReturn)
        {
            int newSalesReturnDocEntry = Convert.ToInt32(AddBOXml(purchaseReturn.BO.Head, purchaseReturn.BO.Document_Lines, SAPbobsCOM.BoObjectTypes.oReturns.ToString(), purchaseReturn.Serialize));
            return new DocumentRef(((int)SAPbobsCOM.BoObjectTypes.oPurchaseReturns).ToString(), newSalesReturnDocEntry);
        }

        #region Interface

        #region Import

        /// <summary>
        /// Resolves the interface type once, using double-checked locking on s_log. The ISBOPRTN
        /// property supplies an extension code, the extension supplies a type name, and
        /// TypeResolver turns that into a type. Each call then returns a new instance from the
        /// type's parameterless constructor, or null when no type was resolved.
        /// </summary>
        static ISboPurchaseReturnInterface GetSboPurchaseReturnInterface(TordeniaDbConnection conn)
        {
            if (s_sboPurchaseReturnInterface == null)
            {
                // The second null check inside the lock stops two threads that passed the first
                // check from both resolving the type.
                lock (s_log)
                {
                    if (s_sboPurchaseReturnInterface == null)
                    {
                        string interfaceExtensionKeyProperty = "ISBOPRTN";

                        TordeniaPropertyProvider propProv = new TordeniaPropertyProvider(conn);
                        TordeniaProperty prop = propProv.GetBO(interfaceExtensionKeyProperty);

                        TordeniaExtensionProvider extProv = new TordeniaExtensionProvider(conn);
                        using (TordeniaExtension ext = extProv.GetBO(prop.ExtensionCode))
                        {
                            // With no extension record, only an error is logged and the cache
                            // stays null.
                            if (ext != null)
                            {
                                string interfaceType = ext.Type;

                                s_sboPurchaseReturnInterface = TypeResolver.GetType(interfaceType, false);
                                if (s_sboPurchaseReturnInterface == null)
                                {
                                    s_log.ErrorFormat("Interfacing extension - The extension of type '{0}' can NOT be found.", interfaceType);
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

            // If the type could not be resolved, the cache is still null and null is returned;
            // the error is logged above.
            return s_sboPurchaseReturnInterface != null ? (ISboPurchaseReturnInterface)Activator.CreateInstance(s_sboPurchaseReturnInterface) : null;
        }

        /// <summary>
        /// Reads the source, processed and error folders from configuration, gets the interface,
        /// and makes sure the folders exist. Without intfLogDocEntry it imports every file the
        /// interface lists. With one, it re-imports the single file named by that monitor record
        /// from the error folder. Each file gets its own monitor, import and final-update
        /// transactions. Every exception is caught and logged at the outer level, so the method
        /// never throws to its caller.
        /// </summary>
        public void ImportPurchaseReturn(int? intfLogDocEntry)
        {
            try
            {
                TordeniaDbConnection conn = Connection;

                TordeniaConfigProvider confProv = new TordeniaConfigProvider(conn);
                // The converter taken from this first entry's ConvertorCode is reused for the
                // values of the two later entries.
                TordeniaConfig conf = confProv.GetBO("IM_I_PTH");
                TordeniaConvertorProvider convProv = new TordeniaConvertorProvider(conn);
                IConvertor conv = convProv.GetConvertor(conf.ConvertorCode);
                string fromFolder = Convert.ToString(conv.ConvertStringToObject(conf.ConfigValue));
                conf = confProv.GetBO("IM_I_A_P");
                string processedPath = Convert.ToString(conv.ConvertStringToObject(conf.ConfigValue));
                conf = confProv.GetBO("IM_I_E_P");
                string errorPath = Convert.ToString(conv.ConvertStringToObject(conf.ConfigValue));

                // This may return null. In that case the first call on intf throws: GetFiles is
                // caught by the outer handler, and ImportPurchaseReturn in reprocessing mode by
                // the per-file handler.
                ISboPurchaseReturnInterface intf = GetSboPurchaseReturnInterface(conn);

                //
                // Create directories if they don't exist
                //
                Directory.CreateDirectory(fromFolder);
                // CreateDirectory does nothing for a folder that already exists.
                Directory.CreateDirectory(processedPath);
                Directory.CreateDirectory(errorPath);
                string[] docsToImport;

                if (intfLogDocEntry.HasValue)
                {
                    // A single placeholder entry makes the loop run exactly once. Its FileInfo is
                    // replaced inside the first delegate by the monitor record's file name in the
                    // error folder.
                    docsToImport = new string[] { "REPROCESSING" };
                }
                else
                {
                    docsToImport = intf.GetFiles(fromFolder);
                }

                foreach (string file in docsToImport)
                {
                    TordeniaInterfaceMonitorProvider intfMonProv = new TordeniaInterfaceMonitorProvider(conn);
                    TordeniaInterfaceMonitor intfMon = null;
                    // fi is captured by the delegates below and may be reassigned inside the first
                    // one.
                    FileInfo fi = new FileInfo(file);

                    //
                    // Add initial Log
                    //
                    conn.InvokeMethodInTransactionWithRetries<bool>(delegate (TordeniaDbConnection c, object[] p)
                    {
                        // A new record starts with status Processed, the import direction and the
                        // file name. In reprocessing mode the existing record is loaded instead.
                        if (!intfLogDocEntry.HasValue)
                        {
                            intfMon = intfMonProv.GetNewBO();
                            intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;
                            intfMon.Direction = TordeniaInterfaceMonitorDirection.Import;
                            intfMon.InterfaceTypeCode = TordeniaInterfaceTypeCodes.PURCHASE_RETURN;
                            intfMon.FileName = fi.Name;
                            intfMonProv.AddBO(intfMon);
                        }
                        else
                        {
                            intfMon = intfMonProv.GetBO(intfLogDocEntry.Value);
                            fi = new FileInfo(Path.Combine(errorPath, intfMon.FileName));
                            // The retry count only changes in memory here. It is saved together
                            // with everything else by the final UpdateBO.
                            intfMon.NumberOfRetries++;
                        }

                        return true;
                    });

                    // This records whether the import transaction finished. A later failure, such
                    // as a missing file during the move, then still leaves the status at
                    // Processed.
                    bool imported = false;
                    try
                    {
                        int? linkedDocEntry = null;
                        //
                        // Import document and note new BO in the relations table
                        //
                        base.Connection.InvokeMethodInTransactionWithRetries<bool>(delegate (TordeniaDbConnection connInDelegate, object[] parameters)
                        {
                            // The import runs in its own retried transaction through the
                            // interface. The connection handed to the delegate must be an
                            // SboConnection, otherwise validation fails.
                            Validate.IsOfType(connInDelegate, "Connection", typeof(SboConnection));
                            SboConnection conndel = (SboConnection)connInDelegate;
                            linkedDocEntry = intf.ImportPurchaseReturn(fi.FullName, conndel);
                            return true;
                        });
                        // From here on, failures are about bookkeeping and moving the file, not
                        // about the imported document.
                        imported = true;

                        // update Monitor
                        intfMon.LinkedDocEntry = linkedDocEntry;
                        // The linked entry returned by the interface was stored just above and is
                        // used in the final transaction to read the DocNum.
                        intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;
                        // The new log line is only attached to the in-memory monitor record. It is
                        // persisted by the final UpdateBO.
                        TordeniaInterfaceMonitorLine intfLog = intfMonProv.GetNewAddedLine(intfMon, true);
                        intfLog.CreateDateTime = DateTime.Now;
                        intfLog.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;

                        //
                        // Move flatfile to processed folder
                        //
                        string newFile = Path.Combine(processedPath, fi.Name);

                        // Moving the file out of the source folder stops it from being picked up
                        // again; a missing file is recorded as an error line.
                        if (File.Exists(fi.FullName))
                        {
                            // A file of the same name already in the target folder is replaced.
                            if (File.Exists(newFile))
                            {
                                File.Delete(newFile);
                            }
                            File.Move(fi.FullName, newFile);
                        }
                        else
                        {
                            // This throw lands in the catch below, which adds an error line.
                            // Because imported is already true, the status stays Processed.
                            throw new FensanixException(FensanixErrors.FileNotFound(s_log, fi.FullName));
                        }
                    }
                    catch (Exception ex1)
                    {
                        // The first handler records an error line with the message from
                        // GetErrorMessage, then moves the file to the error folder.
                        s_log.Error(string.Empty, ex1);

                        try
                        {
                            // set error in the log
                            intfMon.InterfaceStatus = imported ? TordeniaInterfaceMonitorStatus.Processed : TordeniaInterfaceMonitorStatus.Error;
                            // The status is Error only if the import itself did not finish.
                            TordeniaInterfaceMonitorLine intfLog;
                            intfLog = intfMonProv.GetNewAddedLine(intfMon, true);
                            intfLog.CreateDateTime = DateTime.Now;
                            intfLog.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                            intfLog.Message = SboProvider.GetErrorMessage(ex1);

                            //
                            // Move flatfile to error folder
                            //
                            string newFile = Path.Combine(errorPath, fi.Name);
                            // This two-argument File.Move does not replace an existing target, so
                            // a file of the same name already in the error folder makes it throw
                            // IOException. That exception, like the FileNotFound below, is handled
                            // by the nested catch.
                            if (File.Exists(fi.FullName))
                            {
                                File.Move(fi.FullName, newFile);
                            }
                            else
                            {
                                throw new FensanixException(FensanixErrors.FileNotFound(s_log, fi.FullName));
                            }
                        }
                        catch (Exception ex2)
                        {
                            // The nested handler adds a second error line, this time with the
                            // plain exception message.
                            s_log.Error(string.Empty, ex2);

                            // set error in the log
                            intfMon.InterfaceStatus = imported ? TordeniaInterfaceMonitorStatus.Processed : TordeniaInterfaceMonitorStatus.Error;
                            TordeniaInterfaceMonitorLine intfLog;
                            intfLog = intfMonProv.GetNewAddedLine(intfMon, true);
                            intfLog.CreateDateTime = DateTime.Now;
                            intfLog.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                            intfLog.Message = ex2.Message;
                        }
                    }

                    //
                    // Update Logex
                    //
                    conn.InvokeMethodInTransactionWithRetries<bool>(delegate (TordeniaDbConnection connInDelegate, object[] parameters)
                    {
                        // The final transaction reads the new DocNum when a linked entry exists.
                        // It then saves the monitor record with its status, retry count and every
                        // line added above, in both the success and the error case.
                        if (intfMon.LinkedDocEntry != null)
                        {
                            // The query is built for LinkedDocEntry. If no row comes back,
                            // LinkedDocNum is left unchanged.
                            string q = SboCommands.GetQueryGetSalesReturn(intfMon.LinkedDocEntry.Value, connInDelegate.DbCultureInfo);
                            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, q, connInDelegate))
                            {
                                if (!rs.EoF)
                                {
                                    // get new docnum
                                    intfMon.LinkedDocNum = rs.GetTypedValue<int>("DocNum");
                                }
                            }
                        }

                        intfMonProv.UpdateBO(intfMon, false, false);
                        return true;
                    });

                } // foreach (string file in docsToImport) -- end

            }
            catch (Exception ex)
            {
                // Failures before or outside the per-file handling, such as configuration lookups
                // or listing files, end the run with only this log entry.
                s_log.Error(string.Empty, ex);
            }
        }

        /// <summary>
        /// Builds an XML purchase return from the data object: header fields, named user fields,
        /// and one XML line per sub-line of each data line. It adds the document through the
        /// private AddPurchaseReturn and returns its DocEntry. A data line without sub-lines
        /// produces no XML line.
        /// </summary>
        public int ImportPurchaseReturnData(SboPurchaseReturnData purchaseReturnData)
        {
            TordeniaXmlPurchaseReturn purchaseReturnDoc = new TordeniaXmlPurchaseReturn();
            TordeniaBOMBODocumentRow newSalesReturn = purchaseReturnDoc.GetNewAddedDocument();

            newSalesReturn.CardCode = purchaseReturnData.CardCode;
            newSalesReturn.Comments = purchaseReturnData.Comments;
            // The due date is turned into the XML date string by DateAsString.
            newSalesReturn.DocDueDate = TordeniaXmlBOHelper.DateAsString(purchaseReturnData.DocDueDate);
            newSalesReturn.NumAtCard = purchaseReturnData.NumAtCard;

            foreach (string key in purchaseReturnData.UserFields.Keys)
            {
                if (purchaseReturnData.UserFields[key] != null)
                {
                    // User fields are set by column name through the row indexer. Null values are
                    // skipped, so those columns keep their defaults.
                    newSalesReturn[key] = purchaseReturnData.UserFields[key];
                }
            }

            foreach (SboPurchaseReturnLineData line in purchaseReturnData.Lines)
            {
                // These dictionaries are reset for each data line and passed by ref to the line
                // conversion, so they accumulate only across the sub-lines of one data line.
                TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>> listOfReasons = null;
                TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> listOfSerialNumbersByLineNum = null;
                TordeniaDictionary<string, TordeniaBOMBODocumentLinesRow> newPurchaseReturnLines = null;

                // BaseEntry starts as the base document number. It is replaced by the delivery's
                // real DocEntry below only when the base type matches and the lookup finds a row.
                DocumentLineInfo newSalesReturnLine = new DocumentLineInfo
                {
                    WarehouseCode = line.WarehouseCode,
                    ItemCode = line.ItemCode,
                    Uom = line.Uom,
                    UnitPrice = line.UnitPrice,
                    BaseEntry = line.BaseDocNum,
                    BaseLine = line.BaseLine,
                    Quantity = line.Quantity
                };

                // A BaseType of 0 leaves the line's BaseType at its default.
                if (!line.BaseType.Equals(0))
                {
                    newSalesReturnLine.BaseType = (SboLinkDocumentType)line.BaseType;
                }

                // The units-per-measure lookup and every XML line depend on sub-lines being
                // present.
                if (line.Lines.Count > 0)
                {
                    // For base type 20 the units per measure and the DocEntry of the delivery its
                    // DocNum names come from the base line; in every other case they default to 1.
                    if (line.BaseType == (int)SboLinkDocumentType.PurchaseDeliveryNote)
                    {
                        string q = BuildQuery.GetPurchaseDeliveryQuantityPerUom(line.BaseDocNum, line.BaseLine, this.Connection.DbCultureInfo);
                        // The query matches the delivery on DocNum and line number, and the first
                        // row's NumPerMsr and DocEntry are used.
                        ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, q, this.Connection);
                        if (!rs.EoF)
                        {
                            newSalesReturnLine.QuantityPerUom = rs.GetTypedValue<double>("NumPerMsr");
                            newSalesReturnLine.BaseEntry = rs.GetTypedValue<int>("DocEntry");
                        }
                        else
                        {
                            newSalesReturnLine.QuantityPerUom = 1;
                        }
                    }
                    else
                    {
                        newSalesReturnLine.QuantityPerUom = 1;
                    }


                    // This captures the key before the loop, so each sub-line starts again from
                    // it. An SSCC match on one sub-line therefore does not carry over to the next.
                    var initialLogUnitIdentKey = newSalesReturnLine.LogisticUnitIdentKey;
                    // One DocumentLineInfo is reused for every sub-line. Each pass overwrites
                    // batches, date, location, quality status, SSCC, quantity and logistic unit
                    // key, while warehouse, item, unit, price and base fields stay as set above.
                    foreach (TordeniaDocumentLineData lineData in line.Lines)
                    {
                        newSalesReturnLine.BatchNumber1 = lineData.BatchNumber;
                        newSalesReturnLine.BatchNumber2 = lineData.BatchNumber2;
                        // The date is reset on every pass so a previous sub-line's expiry does not
                        // carry over.
                        newSalesReturnLine.BestBeforeDate = null;
                        if (lineData.ExpiryDate.HasValue)
                        {
                            // An expiry on 1 January of year 1, the date of DateTime.MinValue, is
                            // treated as no date, and BestBeforeDate stays null.
                            if (!lineData.ExpiryDate.Value.ToString("yyyyMMdd").Equals("00010101"))
                            {
                                newSalesReturnLine.BestBeforeDate = lineData.ExpiryDate;
                            }
                        }

                        newSalesReturnLine.StorageLocationCode = lineData.StorageLocationCode;
                        newSalesReturnLine.QualityStatusCode = lineData.QualityStatusCode;
                        newSalesReturnLine.SSCC = lineData.SSCC;
                        // The sub-line quantity replaces the line quantity. For example, a line of
                        // 10 with sub-lines of 4 and 6 yields two XML lines of 4 and 6.
                        newSalesReturnLine.Quantity = lineData.Quantity;

                        newSalesReturnLine.LogisticUnitIdentKey = initialLogUnitIdentKey;
                        // If the SSCC is not found, LogisticUnitIdentKey keeps the value it had
                        // before the sub-lines.
                        if (lineData.SSCC != null)
                        {
                            // The logistic unit key is looked up by SSCC. If no row is found, the
                            // key captured before the loop stays in place.
                            string q = SboCommands.GetLuidbySSCC(lineData.SSCC, this.Connection.DbCultureInfo);
                            ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, q, this.Connection);
                            if (!rs.EoF)
                            {
                                newSalesReturnLine.LogisticUnitIdentKey = rs.GetTypedValue<int>("LogUnitIdentKey");
                            }
                        }

                        // Appends a converted XML line for this sub-line. The object type is taken
                        // from the document's AdmInfo.
                        TordeniaBOMBODocumentLinesRow newLine = DocumentInfoHelper.AddDocumentLineInfoToBOMBO(newSalesReturnLine, (int)purchaseReturnDoc.BO.AdmInfo.Object, purchaseReturnDoc.BO.Document_Lines, null, null, this.Connection, null, ref listOfSerialNumbersByLineNum, ref listOfReasons, ref newPurchaseReturnLines, true);

                        // The data line's user fields are copied onto every XML line created from
                        // its sub-lines.
                        foreach (string key in line.UserFields.Keys)
                        {
                            if (line.UserFields[key] != null)
                            {
                                newLine.UserFields[key] = line.UserFields[key];
                            }
                        }
                    }
                }
            }

            // The document is added only after all lines have been built, so a failing add leaves
            // nothing from this call behind.
            DocumentRef docRef = AddPurchaseReturn(purchaseReturnDoc);
            return docRef.DocEntry;
        }

        #endregion

        #region Export

        /// <summary>
        /// Runs three retried transactions. The first creates or loads the monitor record. The
        /// second reads the document, lets the interface turn it into a file and writes that file.
        /// The third saves the record, or deletes it when no file was produced. Errors in the
        /// second step are caught inside its delegate, which still returns true, and are recorded
        /// as an Error line on the record.
        /// </summary>
        public void Export(int purchaseReturnDocEntry, int? intfLogDocEntry, TordeniaDbConnection conn)
        {
            TordeniaInterfaceMonitorProvider intfMonProv = new TordeniaInterfaceMonitorProvider(conn);
            TordeniaInterfaceMonitor intfMon = null;

            //
            // Add initial Log
            //
            conn.InvokeMethodInTransactionWithRetries<bool>(delegate (TordeniaDbConnection c, object[] p)
            {
                // A new record is linked to the exported DocEntry. In reprocessing mode the
                // existing record is loaded and its retry count raised.
                if (!intfLogDocEntry.HasValue)
                {
                    intfMon = intfMonProv.GetNewBO();
                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;
                    intfMon.Direction = TordeniaInterfaceMonitorDirection.Export;
                    // The type code is the numeric oPurchaseReturns value written as a string.
                    intfMon.InterfaceTypeCode = ((int)SAPbobsCOM.BoObjectTypes.oPurchaseReturns).ToString();
                    intfMon.LinkedDocEntry = purchaseReturnDocEntry;
                    intfMonProv.AddBO(intfMon);
                }
                else
                {
                    intfMon = intfMonProv.GetBO(intfLogDocEntry.Value);
                    intfMon.NumberOfRetries++;
                }

                return true;
            });

            // This becomes false only when no file is produced. An exception leaves it true, so
            // the error record is kept.
            bool doExportDocument = true;

            conn.InvokeMethodInTransactionWithRetries<bool>(delegate (TordeniaDbConnection connInDelegate, object[] parameters)
            {
                try
                {
                    TordeniaConfigProvider confProv = new TordeniaConfigProvider(connInDelegate);

                    //
                    // Export Transformation Service output folder
                    //
                    TordeniaConfig conf = confProv.GetBO("IM_O_PTH");
                    // The target folder is the converted value of the output folder configuration
                    // entry.
                    TordeniaConvertorProvider convProv = new TordeniaConvertorProvider(connInDelegate);
                    IConvertor conv = convProv.GetConvertor(conf.ConvertorCode);
                    string targetFolder = Convert.ToString(conv.ConvertStringToObject(conf.ConfigValue));

                    SboPurchaseReturnData purchaseReturnData = new SboPurchaseReturnData();

                    string q = BuildQuery.GetSboPurchaseReturnHeader(purchaseReturnDocEntry, connInDelegate.DbCultureInfo);

                    // Header values are read from the current row of the header query, which is
                    // filtered to the single DocEntry.
                    using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, q, connInDelegate))
                    {
                        purchaseReturnData.DocEntry = rs.GetTypedValue<int>("DocEntry");
                        purchaseReturnData.DocCur = rs.GetTypedValue<string>("DocCur");
                        purchaseReturnData.DocNum = rs.GetTypedValue<int>("DocNum");
                        purchaseReturnData.CardCode = rs.GetTypedValue<string>("CardCode");
                        purchaseReturnData.CardName = rs.GetTypedValue<string>("CardName");
                        purchaseReturnData.NumAtCard = rs.GetTypedValue<string>("NumAtCard");
                        purchaseReturnData.DocDueDate = rs.GetTypedValue<DateTime>("DocDueDate");
                        purchaseReturnData.DocDate = rs.GetTypedValue<DateTime>("DocDate");
                        purchaseReturnData.Comments = rs.GetTypedValue<string>("Comments");
                        purchaseReturnData.FederalTaxID = rs.GetTypedValue<string>("LicTradNum");
                        purchaseReturnData.GLN = rs.GetTypedValue<string>("GlblLocNum");
                        purchaseReturnData.DocTotal = rs.GetTypedValue<double>("DocTotal");
                        purchaseReturnData.VatSum = rs.GetTypedValue<double>("VatSum");
                        purchaseReturnData.DiscSum = rs.GetTypedValue<double>("DiscSum");

                        purchaseReturnData.ShipTo.CardCode = purchaseReturnData.CardCode;
                        purchaseReturnData.ShipTo.ContactName = rs.GetTypedValue<string>("Name");
                        purchaseReturnData.ShipTo.CardName = rs.GetTypedValue<string>("CardName");
                        // Street and house number are joined with a space and trimmed. A missing
                        // number leaves just the street, and two empty parts give an empty string.
                        purchaseReturnData.ShipTo.Street = String.Format("{0} {1}", rs.GetTypedValue<string>("StreetS"), rs.GetTypedValue<string>("StreetNoS")).Trim();
                        purchaseReturnData.ShipTo.PostalCode = rs.GetTypedValue<string>("ZipCodeS");
                        purchaseReturnData.ShipTo.City = rs.GetTypedValue<string>("CityS");
                        purchaseReturnData.ShipTo.CountryCode = rs.GetTypedValue<string>("CountryS");
                        purchaseReturnData.ShipTo.GLN = rs.GetTypedValue<string>("GlbLocNumS");

                        purchaseReturnData.BillTo.CardCode = purchaseReturnData.CardCode;
                        purchaseReturnData.BillTo.ContactName = rs.GetTypedValue<string>("Name");
                        purchaseReturnData.BillTo.CardName = rs.GetTypedValue<string>("CardName");
                        purchaseReturnData.BillTo.Street = String.Format("{0} {1}", rs.GetTypedValue<string>("StreetB"), rs.GetTypedValue<string>("StreetNoB")).Trim();
                        purchaseReturnData.BillTo.PostalCode = rs.GetTypedValue<string>("ZipCodeB");
                        purchaseReturnData.BillTo.City = rs.GetTypedValue<string>("CityB");
                        purchaseReturnData.BillTo.CountryCode = rs.GetTypedValue<string>("CountryB");
                        purchaseReturnData.BillTo.GLN = rs.GetTypedValue<string>("GlbLocNumB");

                        // Every column whose name starts with U_ is copied into UserFields by
                        // name. Given the ORPD.* selection, these are the document's own user
                        // columns.
                        for (int i = 0; i < rs.FieldCount; i++)
                        {
                            string fieldName = rs.GetFieldName(i);
                            if (fieldName.StartsWith("U_"))
                            {
                                purchaseReturnData.UserFields.Add(fieldName, rs[i]);
                            }
                        }
                    }

                    q = BuildQuery.GetSboPurchaseReturnLines(purchaseReturnDocEntry, connInDelegate.DbCultureInfo);

                    using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, q, connInDelegate))
                    {
                        // User column names are collected once and then read for every row.
                        if (!rs.EoF)
                        {
                            List<string> fieldNames = new List<string>();
                            for (int i = 0; i < rs.FieldCount; i++)
                            {
                                string fieldName = rs.GetFieldName(i);
                                if (fieldName.StartsWith("U_"))
                                {
                                    fieldNames.Add(fieldName);
                                }
                            }

                            // Each query row becomes one data line. Because the line query
                            // left-joins batch rows, a line with several batches appears several
                            // times with the same LineNr.
                            while (!rs.EoF)
                            {
                                SboPurchaseReturnLineData line = new SboPurchaseReturnLineData
                                {
                                    LineNr = rs.GetTypedValue<int>("LineNum"),
                                    ItemCode = rs.GetTypedValue<string>("ItemCode"),
                                    ItemDescr = rs.GetTypedValue<string>("Dscription"),
                                    Quantity = rs.GetTypedValue<double>("Quantity"),
                                    Uom = rs.GetTypedValue<string>("unitMsr"),
                                    UnitPrice = rs.GetTypedValue<double>("Price"),
                                    VatPct = rs.GetTypedValue<double>("VatPrcnt"),
                                    DiscPct = rs.GetTypedValue<double>("DiscPrcnt"),
                                    Currency = rs.GetTypedValue<string>("Currency"),
                                    LineTotal = rs.GetTypedValue<double>("LineTotal"),
                                    LineVat = rs.GetTypedValue<double>("LineVat"),
                                    PriceBeforeDiscount = rs.GetTypedValue<double>("PriceBefDi"),
                                    WarehouseCode = rs.GetTypedValue<string>("WhsCode"),
                                    BaseEntry = rs.GetTypedValue<int>("BaseEntry"),
                                    BaseLine = rs.GetTypedValue<int>("BaseLine"),
                                    BaseType = rs.GetTypedValue<int>("BaseType"),
                                    BaseRef = rs.GetTypedValue<string>("BaseRef"),
                                    BaseDocNum = rs.GetTypedValue<int>("BaseDocNum")
                                };

                                foreach (string fieldName in fieldNames)
                                {
                                    line.UserFields.Add(fieldName, rs[fieldName]);
                                }

                                purchaseReturnData.Lines.Add(line);

                                rs.MoveNext();
                            }
                        }
                    }

                    // Use our interface specific to PurchaseReturn to get the file
                    // Write the file to the directory
                    ISboPurchaseReturnInterface intf = GetSboPurchaseReturnInterface(connInDelegate);
                    byte[] data;
                    string filename;

                    // If the interface is missing or its Export returns false, no file is written
                    // and the monitor record is deleted at the end.
                    if (intf != null && intf.Export(purchaseReturnData, out data, out filename, connInDelegate))
                    {
                        // If FileName is already set, re-use it instead of creating a new one
                        // With this condition we protect against exporting the same message over and over again when an error occurs later on
                        if (string.IsNullOrEmpty(intfMon.FileName))
                        {
                            intfMon.FileName = filename;
                        }
                        else
                        {
                            filename = intfMon.FileName;
                        }

                        //
                        // Create directories if they don't exist
                        //
                        Directory.CreateDirectory(targetFolder);
                        // The file name, whether new or reused from the monitor record, is
                        // combined with the target folder.
                        string path = Path.Combine(targetFolder, filename);

                        // An existing file is never overwritten. Writing to a .tmp file and then
                        // moving it means a partly written file never appears under the final
                        // name.
                        if (!File.Exists(path))
                        {
                            File.WriteAllBytes($"{path}.tmp", data);
                            File.Move($"{path}.tmp", path);
                        }
                    }
                    else
                    {
                        doExportDocument = false;
                    }

                    // update Monitor
                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;
                    // The Processed status and log line stay in memory until the final transaction
                    // saves them.
                    TordeniaInterfaceMonitorLine intfLog;
                    intfLog = intfMonProv.GetNewAddedLine(intfMon, true);
                    intfLog.CreateDateTime = DateTime.Now;
                    intfLog.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;
                }
                catch (Exception ex)
                {
                    // The error message is kept on a new log line. doExportDocument stays true
                    // here unless it was already set false, so the error record is saved.
                    s_log.Error(string.Empty, ex);
                    // update Monitor
                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Error;
                    TordeniaInterfaceMonitorLine intfLog;
                    intfLog = intfMonProv.GetNewAddedLine(intfMon, true);
                    intfLog.CreateDateTime = DateTime.Now;
                    intfLog.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                    intfLog.Message = ex.Message;
                }

                return true;
            });

            //
            // Add final Log
            //
            conn.InvokeMethodInTransactionWithRetries<bool>(delegate (TordeniaDbConnection c, object[] p)
            {
                // The record is kept with its lines when a file was produced or an error occurred.
                // When the interface produced nothing, it is removed, and in reprocessing mode
                // that includes the loaded existing record.
                if (doExportDocument)
                {
                    intfMonProv.UpdateBO(intfMon, false, false);
                }
                else
                {
                    intfMonProv.DeleteBO(intfMon);
                }

                return true;
            });
        }

        #endregion

        #region Export2

        /// <summary>
        /// Uses the same lazy, double-checked resolution as the import interface getter, but reads
        /// the ISBOPRTN2 property and caches the result in its own static field.
        /// </summary>
        static ISboPurchaseReturn2Interface GetSboPurchaseReturn2Interface(TordeniaDbConnection conn)
        {
            if (s_sboPurchaseReturn2Interface == null)
            {
                lock (s_log)
                {
                    if (s_sboPurchaseReturn2Interface == null)
                    {
                        string interfaceExtensionKeyProperty = "ISBOPRTN2";

                        TordeniaPropertyProvider propProv = new TordeniaPropertyProvider(conn);
                        TordeniaProperty prop = propProv.GetBO(interfaceExtensionKeyProperty);

                        TordeniaExtensionProvider extProv = new TordeniaExtensionProvider(conn);
                        using (TordeniaExtension ext = extProv.GetBO(prop.ExtensionCode))
                        {
                            if (ext != null)
                            {
                                string interfaceType = ext.Type;

                                s_sboPurchaseReturn2Interface = TypeResolver.GetType(interfaceType, false);
                                if (s_sboPurchaseReturn2Interface == null)
                                {
                                    s_log.ErrorFormat("Interfacing extension - The extension of type '{0}' can NOT be found.", interfaceType);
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

            // A new instance is created on every call, or null is returned while the type is
            // unresolved.
            return s_sboPurchaseReturn2Interface != null ? (ISboPurchaseReturn2Interface)Activator.CreateInstance(s_sboPurchaseReturn2Interface) : null;
        }

        /// <summary>
        /// Follows the same three-transaction flow as Export, but the interface builds the export
        /// from docEntry on its own, so no header or line queries run here.
        /// </summary>
        public void Export2(int docEntry, int? intfLogDocEntry, TordeniaDbConnection conn)
        {
            TordeniaInterfaceMonitorProvider intfMonProv = new TordeniaInterfaceMonitorProvider(conn);
            TordeniaInterfaceMonitor intfMon = null;

            //
            // Add initial Log
            //
            conn.InvokeMethodInTransactionWithRetries<bool>(delegate (TordeniaDbConnection c, object[] p)
            {
                if (!intfLogDocEntry.HasValue)
                {
                    intfMon = intfMonProv.GetNewBO();
                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;
                    intfMon.Direction = TordeniaInterfaceMonitorDirection.Export;
                    intfMon.InterfaceTypeCode = ((int)SAPbobsCOM.BoObjectTypes.oPurchaseReturns).ToString();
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

            conn.InvokeMethodInTransactionWithRetries<bool>(delegate (TordeniaDbConnection connInDelegate, object[] parameters)
            {
                try
                {
                    TordeniaConfigProvider confProv = new TordeniaConfigProvider(connInDelegate);

                    //
                    // Export Transformation Service output folder
                    //
                    TordeniaConfig conf = confProv.GetBO("IM_O_PTH");
                    TordeniaConvertorProvider convProv = new TordeniaConvertorProvider(connInDelegate);
                    IConvertor conv = convProv.GetConvertor(conf.ConvertorCode);
                    string targetFolder = Convert.ToString(conv.ConvertStringToObject(conf.ConfigValue));

                    // A null interface or a false Export result leads to no file and deletion of
                    // the monitor record.
                    ISboPurchaseReturn2Interface intf = GetSboPurchaseReturn2Interface(connInDelegate);

                    // Use our interface specific to PurchaseReturn to get the file
                    // Write the file to the directory
                    if (intf != null && intf.Export(docEntry, out var data, out var filename, connInDelegate))
                    {
                        // If FileName is already set, re-use it instead of creating a new one
                        // With this condition we protect against exporting the same message over and over again when an error occurs later on
                        if (string.IsNullOrEmpty(intfMon.FileName))
                        {
                            intfMon.FileName = filename;
                        }
                        else
                        {
                            filename = intfMon.FileName;
                        }

                        //
                        // Create directories if they don't exist
                        //
                        Directory.CreateDirectory(targetFolder);
                        string path = Path.Combine(targetFolder, filename);

                        // The file is not overwritten if it already exists. The .tmp file is
                        // written first and then moved to the final name.
                        if (!File.Exists(path))
                        {
                            File.WriteAllBytes($"{path}.tmp", data);
                            File.Move($"{path}.tmp", path);
                        }
                    }
                    else
                    {
                        // Without a file the record is deleted rather than saved, even though a
                        // Processed line is added just below.
                        doExportDocument = false;
                    }

                    // update Monitor
                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;
                    TordeniaInterfaceMonitorLine intfLog;
                    intfLog = intfMonProv.GetNewAddedLine(intfMon, true);
                    intfLog.CreateDateTime = DateTime.Now;
                    intfLog.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;
                }
                catch (Exception ex)
                {
                    // The failure is recorded as an Error line, and the record is kept by the
                    // final update.
                    s_log.Error(string.Empty, ex);
                    // update Monitor
                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Error;
                    TordeniaInterfaceMonitorLine intfLog;
                    intfLog = intfMonProv.GetNewAddedLine(intfMon, true);
                    intfLog.CreateDateTime = DateTime.Now;
                    intfLog.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                    intfLog.Message = ex.Message;
                }

                return true;
            });

            //
            // Add final Log
            //
            conn.InvokeMethodInTransactionWithRetries<bool>(delegate (TordeniaDbConnection c, object[] p)
            {
                // The monitor record is saved when an export happened or failed, and deleted
                // otherwise.
                if (doExportDocument)
                {
                    intfMonProv.UpdateBO(intfMon, false, false);
                }
                else
                {
                    intfMonProv.DeleteBO(intfMon);
                }

                return true;
            });
        }
        #endregion

        /// <summary>
        /// Builds SQL text only; nothing is executed here. Identifiers are escaped, and values are
        /// formatted with the caller's culture through SqlCommandHelper.
        /// </summary>
        private static class BuildQuery
        {
            /// <summary>
            /// Header with addresses (RPD12) and contact person (OCPR) joined by LEFT JOIN, so
            /// missing ones give nulls rather than no row. The card is an INNER JOIN, so the card
            /// must exist.
            /// </summary>
            public static string GetSboPurchaseReturnHeader(int docEntry, CultureInfo cultInfo)
            {
                StringBuilder html = new StringBuilder();

                // ORPD.* comes first, so every document column, including the U_ user columns read
                // by Export, is returned along with the named address and contact columns.
                html.AppendFormat(@"SELECT {0}.*", SqlCommandHelper.EscapeTableName("ORPD"));
                html.AppendFormat(@", {0}", SqlCommandHelper.EscapeTableColumnName("RPD12", "StreetB"));
                html.AppendFormat(@", {0}", SqlCommandHelper.EscapeTableColumnName("RPD12", "StreetS"));
                html.AppendFormat(@", {0}", SqlCommandHelper.EscapeTableColumnName("RPD12", "StreetNoB"));
                html.AppendFormat(@", {0}", SqlCommandHelper.EscapeTableColumnName("RPD12", "StreetNoS"));
                html.AppendFormat(@", {0}", SqlCommandHelper.EscapeTableColumnName("RPD12", "CityB"));
                html.AppendFormat(@", {0}", SqlCommandHelper.EscapeTableColumnName("RPD12", "CityS"));
                html.AppendFormat(@", {0}", SqlCommandHelper.EscapeTableColumnName("RPD12", "ZipCodeB"));
                html.AppendFormat(@", {0}", SqlCommandHelper.EscapeTableColumnName("RPD12", "ZipCodeS"));
                html.AppendFormat(@", {0}", SqlCommandHelper.EscapeTableColumnName("RPD12", "CountryB"));
                html.AppendFormat(@", {0}", SqlCommandHelper.EscapeTableColumnName("RPD12", "CountryS"));
                html.AppendFormat(@", {0}", SqlCommandHelper.EscapeTableColumnName("RPD12", "GlbLocNumB"));
                html.AppendFormat(@", {0}", SqlCommandHelper.EscapeTableColumnName("RPD12", "GlbLocNumS"));
                html.AppendFormat(@", {0}", SqlCommandHelper.EscapeTableColumnName("OCRD", "GlblLocNum"));
                html.AppendFormat(@", {0}", SqlCommandHelper.EscapeTableColumnName("OCPR", "CntctCode"));
                html.AppendFormat(@", {0}", SqlCommandHelper.EscapeTableColumnName("OCPR", "Name"));
                html.AppendFormat(@"
 FROM {0}", SqlCommandHelper.EscapeTableName("ORPD"));
                html.AppendFormat(@"
 INNER JOIN {0}", SqlCommandHelper.EscapeTableName("OCRD"));
                html.AppendFormat(@"
 ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OCRD", "CardCode"), SqlCommandHelper.EscapeTableColumnName("ORPD", "CardCode"));
                html.AppendFormat(@"
 LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("RPD12"));
                html.AppendFormat(@"
 ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("RPD12", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("ORPD", "DocEntry"));

                html.AppendFormat(@"
 LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("OCPR"));
                html.AppendFormat(@" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OCPR", "CntctCode"), SqlCommandHelper.EscapeTableColumnName("ORPD", "CntctCode"));

                // The DocEntry value is formatted and escaped for the given culture rather than
                // concatenated raw.
                html.AppendFormat(@"
 WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("ORPD", "DocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultInfo));

                return html.ToString();
            }

            /// <summary>
            /// Looks up the base delivery line; the docNum argument is compared with OPDN.DocNum.
            /// </summary>
            public static string GetPurchaseDeliveryQuantityPerUom(int docNum, int lineNr, CultureInfo cultInfo)
            {
                StringBuilder html = new StringBuilder();

                // Every PDN1 column is returned. The caller reads NumPerMsr and DocEntry from the
                // first row.
                html.AppendFormat(@"SELECT {0}.*", SqlCommandHelper.EscapeTableName("PDN1"));
                html.AppendFormat(@"
FROM {0}", SqlCommandHelper.EscapeTableName("PDN1"));
                html.AppendFormat(@"
 INNER JOIN {0}", SqlCommandHelper.EscapeTableName("OPDN"));
                html.AppendFormat(@"
 ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OPDN", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("PDN1", "DocEntry"));
                html.AppendFormat(@"
WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OPDN", "DocNum"), SqlCommandHelper.FormatAndEscapeColumnValue(docNum, cultInfo));
                html.AppendFormat(@"
AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("PDN1", "LineNum"), SqlCommandHelper.FormatAndEscapeColumnValue(lineNr, cultInfo));

                return html.ToString();
            }

            /// <summary>
            /// Returns every RPD1 line of the document, left-joined with the positive allocated
            /// batch quantities from the inventory log, ordered by line. A line without batch rows
            /// appears once with null batch columns, and a line with N batches appears N times.
            /// </summary>
            public static string GetSboPurchaseReturnLines(int docEntry, CultureInfo cultInfo)
            {
                StringBuilder html = new StringBuilder();

                html.AppendFormat(@"SELECT {0}.*", SqlCommandHelper.EscapeTableName("RPD1"));
                html.AppendFormat(@", {0}", SqlCommandHelper.EscapeTableColumnName("batches", "DistNumber"));
                html.AppendFormat(@", {0}", SqlCommandHelper.EscapeTableColumnName("batches", "ExpDate"));
                html.AppendFormat(@", {0}", SqlCommandHelper.EscapeTableColumnName("batches", "AllocQty"));

                html.AppendFormat(@"
 FROM {0}", SqlCommandHelper.EscapeTableName("RPD1"));
                html.Append(@"
 LEFT JOIN (");

                #region Subquery

                // The subquery sums ITL1.AllocQty per entry, line, type, batch number and expiry
                // date over the log rows of this DocEntry.
                html.AppendFormat(@"
    SELECT {0}", SqlCommandHelper.EscapeTableColumnName("OITL", "DocEntry"));
                html.AppendFormat(@", {0}", SqlCommandHelper.EscapeTableColumnName("OITL", "DocLine"));
                html.AppendFormat(@", {0}", SqlCommandHelper.EscapeTableColumnName("OITL", "DocType"));
                html.AppendFormat(@", {0}", SqlCommandHelper.EscapeTableColumnName("OBTN", "DistNumber"));
                html.AppendFormat(@", {0}", SqlCommandHelper.EscapeTableColumnName("OBTN", "ExpDate"));
                html.AppendFormat(@", SUM( {0} ) AS {1}", SqlCommandHelper.EscapeTableColumnName("ITL1", "AllocQty"), SqlCommandHelper.EscapeColumnName("AllocQty"));
                html.AppendFormat(@"
    FROM {0}", SqlCommandHelper.EscapeTableName("OITL"));
                html.AppendFormat(@"
    INNER JOIN {0}", SqlCommandHelper.EscapeTableName("ITL1"));
                html.AppendFormat(@" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("ITL1", "LogEntry"), SqlCommandHelper.EscapeTableColumnName("OITL", "LogEntry"));
                html.AppendFormat(@"
    INNER JOIN {0}", SqlCommandHelper.EscapeTableName("OBTN"));
                // OBTN is matched on item code and SysNumber to supply the batch number and expiry
                // date.
                html.AppendFormat(@" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OBTN", "ItemCode"), SqlCommandHelper.EscapeTableColumnName("ITL1", "ItemCode"));
                html.AppendFormat(@" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OBTN", "SysNumber"), SqlCommandHelper.EscapeTableColumnName("ITL1", "SysNumber"));
                html.AppendFormat(@"
    WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OITL", "DocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultInfo));
                // Only log rows whose StockEff equals 2 are summed.
                html.AppendFormat(@"
 AND {0} = 2", SqlCommandHelper.EscapeTableColumnName("OITL", "StockEff"));
                html.AppendFormat(@"
    GROUP BY {0}", SqlCommandHelper.EscapeTableName("DocEntry"));
                html.AppendFormat(@", {0}", SqlCommandHelper.EscapeTableName("DocLine"));
                html.AppendFormat(@", {0}", SqlCommandHelper.EscapeTableName("DocType"));
                html.AppendFormat(@", {0}", SqlCommandHelper.EscapeTableName("DistNumber"));
                html.AppendFormat(@", {0}", SqlCommandHelper.EscapeTableName("ExpDate"));

                // Only positive sums are kept. For example, allocations of +5 and -5 on one batch
                // add up to 0, and that batch drops out.
                html.AppendFormat(@" HAVING SUM( {0} ) > 0", SqlCommandHelper.EscapeTableColumnName("ITL1", "AllocQty"));
                #endregion

                // The join key includes DocType equal to RPD1.ObjType, so log rows of other
                // document types with the same entry and line are excluded.
                html.AppendFormat(@"
 ) {0} ON {1} = {2}", SqlCommandHelper.EscapeTableName("batches"), SqlCommandHelper.EscapeTableColumnName("batches", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("RPD1", "DocEntry"));
                html.AppendFormat(@" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("batches", "DocLine"), SqlCommandHelper.EscapeTableColumnName("RPD1", "LineNum"));
                html.AppendFormat(@" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("batches", "DocType"), SqlCommandHelper.EscapeTableColumnName("RPD1", "ObjType"));

                html.AppendFormat(@"
 WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("RPD1", "DocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultInfo));

                // Ordering by entry and line number keeps the repeated batch rows of one line next
                // to each other.
                html.AppendFormat(@"
 ORDER BY {0}", SqlCommandHelper.EscapeTableColumnName("RPD1", "DocEntry"));
                html.AppendFormat(@", {0}", SqlCommandHelper.EscapeTableColumnName("RPD1", "LineNum"));

                return html.ToString();
            }
        }

        #endregion Interface
    }

}
