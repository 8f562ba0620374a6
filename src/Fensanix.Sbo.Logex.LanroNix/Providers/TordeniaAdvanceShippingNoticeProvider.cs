/*
 * Imports advance shipping notice files and turns received logistic units into purchase delivery
 * notes. The import path reads three folders from configuration and creates an interface object
 * from an extension type resolved once per process. It runs each file through that object and
 * records every attempt in an interface monitor entry. Files then move to an archive or error
 * folder. The reception path groups item lines by supplier and base document type and splits
 * quantities over open purchase document lines. Inside one transaction scope it adds a note per
 * group, with serial links, quality values and quality logs. The generator type and its parameter
 * dictionary are cached in static fields shared by all instances.
 */
using System.Collections.ObjectModel;
using System;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Sbo.Logex.LanroNix.DataObjects;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Extensions.Interfacing;
using Fensanix.Sbo.Logex.Data.Generators.AdditionalExpensesGenerators;
using Fensanix.Sbo.Logex.Data.Generators.PurchaseDeliveryGenerators;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.Utilities;
using Fensanix.Foundation;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using System.Data.Common;
using System.Transactions;

namespace  Fensanix.Sbo.Logex.LanroNix.Providers
{
    /// <summary>
    /// Provider for the PurchaseDeliveryNote documents
    /// </summary>
    public class TordeniaAdvanceShippingNoticeProvider : TordeniaDataInternalKeyProvider<TordeniaAdvanceShippingNotice>
    {
        #region Static Fields

        /// <summary>
        /// Logger shared by every instance. GetTordeniaAdvanceShippingNoticeInterface also locks on
        /// it while it resolves the interface type, so only one thread performs that resolution.
        /// The other static fields hold the resolved types and the generator parameters. Whatever
        /// the first successful call stores in them is reused by every provider instance in the
        /// process until it ends.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        //static field for the last generator dll type
        private static Type s_generatorType = null;
        // static field to share the parameters for the purchase order generator
        private static TordeniaDictionary<string, TordeniaParameterValue> s_parametersPurchaseDeliveryGenerator = null;
        //static field for the last tordenia advance shipping notice interface dll type
        private static Type s_tordeniaAdvanceShippingNoticeInterface = null;

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public TordeniaAdvanceShippingNoticeProvider()
        {
        }

        /// <summary>
        /// Constructor with the current connection to the database
        /// </summary>
        /// <param name="conn">the current connection</param>
        public TordeniaAdvanceShippingNoticeProvider(TordeniaDbConnection conn)
        {
            // The import and reception methods build all their helper providers from this
            // Connection property, so every database call of one method goes through this
            // connection.
            this.Connection = conn;
        }

        #endregion

        #region Methods

        /// <summary>
        /// import advance shipping notice
        /// </summary>
        public void ImportTordeniaAdvanceShippingNotice(int? intfLogDocEntry)
        {
            // Written as InterfaceTypeCode on each monitor entry this method creates, so entries
            // made by this import share one interface type code in the monitor table.
            const string monitorCodeAdvancedShippingNoticeImport = "TORDENIA_ASND";

            // The outer catch receives any failure the per-file handling does not absorb. Examples
            // are a missing configuration entry, a folder that cannot be created or read, or a
            // failing final monitor update. It only logs, so files the loop has not reached yet
            // are not processed in this run.
            try
            {
                TordeniaDbConnection conn = this.Connection;
                TordeniaConfigProvider tordeniaConfigProvider = new TordeniaConfigProvider(conn);
                // Three configuration entries supply the inbound, archive and error folders in
                // that order. All three raw values are decoded by the convertor chosen from the
                // first entry's ConvertorCode, so the three entries share one value format.
                TordeniaConfig path = tordeniaConfigProvider.GetBO("IM_I_PTH");
                IConvertor convertor = new TordeniaConvertorProvider(conn).GetConvertor(path.ConvertorCode);
                var inboundPath = Convert.ToString(convertor.ConvertStringToObject(path.ConfigValue));
                path = tordeniaConfigProvider.GetBO("IM_I_A_P");
                var archivePath = Convert.ToString(convertor.ConvertStringToObject(path.ConfigValue));
                path = tordeniaConfigProvider.GetBO("IM_I_E_P");
                var errorPath = Convert.ToString(convertor.ConvertStringToObject(path.ConfigValue));

                // A new interface object is created for each run. The type behind it is resolved
                // once and cached statically, so changing the configured extension has no effect
                // until the process restarts.
                ITordeniaAdvanceShippingNoticeInterface intf = GetTordeniaAdvanceShippingNoticeInterface(conn);

                //create directories if needed
                Directory.CreateDirectory(inboundPath);
                // Directory.CreateDirectory does nothing for a folder that already exists. These
                // calls are harmless on every run and make sure the archive and error folders
                // exist before File.Move targets them.
                Directory.CreateDirectory(archivePath);
                Directory.CreateDirectory(errorPath);

                string[] filePaths = null;
                // With an entry number, the run reprocesses one existing monitor entry. The
                // placeholder path only makes the loop run exactly once. The first transaction
                // replaces it with the file stored in the error folder under the entry's FileName.
                if (intfLogDocEntry != null)
                {
                    filePaths = new string[] { "REPROCESSING" };
                }
                else
                {
                    // Without an entry number, every path the interface returns for the inbound
                    // folder is processed in the returned order, each in its own iteration with
                    // its own monitor entry.
                    filePaths = intf.GetFiles(inboundPath);
                }

                foreach (string filePath in filePaths)
                {
                    // A fresh monitor provider per file. The delegates below capture intfMon, the
                    // first transaction fills it, and every later step of this iteration works on
                    // that same entry.
                    TordeniaInterfaceMonitorProvider intfMonProv = new TordeniaInterfaceMonitorProvider(conn);
                    TordeniaInterfaceMonitor intfMon = null;

                    // Building a FileInfo does not touch the disk, so the placeholder path used
                    // for reprocessing causes no error before it is replaced.
                    FileInfo fi = new FileInfo(filePath);

                    // First transaction. For a new file it adds a monitor entry with status New,
                    // direction Import and the file name. When reprocessing, it loads the given
                    // entry, points fi at the copy in the error folder and increments
                    // NumberOfRetries in memory. The UpdateBO at the end of the iteration persists
                    // that increment.
                    conn.InvokeMethodInTransactionWithRetries(delegate(TordeniaDbConnection connInDelegate, Object[] parameters)
                    {
                        if (intfLogDocEntry == null)
                        {
                            //create new interface log entry
                            intfMon = intfMonProv.GetNewBO();
                            intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.New;
                            intfMon.Direction = TordeniaInterfaceMonitorDirection.Import;
                            intfMon.InterfaceTypeCode = monitorCodeAdvancedShippingNoticeImport;
                            intfMon.FileName = fi.Name;

                            intfMonProv.AddBO(intfMon);
                        }
                        else
                        {
                            intfMon = intfMonProv.GetBO((int)intfLogDocEntry);
                            fi = new FileInfo(Path.Combine(errorPath, intfMon.FileName));
                            intfMon.NumberOfRetries += 1;
                        }
                        return true;
                    });

                    // Becomes true only after the import transaction has returned. The catch
                    // blocks use it to tell a failed import from a failure that happened
                    // afterwards, such as the archive move.
                    bool imported = false;
                    try
                    {
                        List<DocumentRef> linkedDocEntries = null;
                        // The interface performs the actual import on the delegate's connection
                        // inside a retrying transaction and returns the documents it created. Any
                        // exception from the import skips everything up to the catch, so the
                        // status, link and archive move below only happen after a successful
                        // import.
                        base.Connection.InvokeMethodInTransactionWithRetries(delegate(TordeniaDbConnection connInDelegate, Object[] parameters)
                        {
                            linkedDocEntries = intf.ImportAdvanceShippingNotice(fi.FullName, connInDelegate);
                            return true;
                        });
                        imported = true;

                        // The monitor entry is linked to a document only when exactly one came
                        // back. With none or several, LinkedDocEntry and LinkedDocNum keep
                        // whatever values the entry already had.
                        if (linkedDocEntries != null && linkedDocEntries.Count == 1)
                        {
                            intfMon.LinkedDocEntry = linkedDocEntries[0].DocEntry;
                            intfMon.LinkedDocNum = linkedDocEntries[0].DocEntry;
                        }

                        // The status is set before the move. A later failure in the move still
                        // leaves Processed, because the catch recomputes it from the imported
                        // flag.
                        intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;

                        // Every attempt appends a line to the monitor entry, so an entry
                        // reprocessed several times keeps one line per attempt with its time and
                        // outcome. The archive target keeps the original file name: inbound/a.xml
                        // moves to archive/a.xml. File.Move throws when a file of that name
                        // already exists at the target, which also leads into the catch below.
                        TordeniaInterfaceMonitorLine tordeniaInterfaceLog = intfMonProv.GetNewAddedLine(intfMon, true);
                        tordeniaInterfaceLog.CreateDateTime = DateTime.Now;
                        tordeniaInterfaceLog.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;

                        string fileArchivePath = Path.Combine(archivePath, fi.Name);
                        // The file is moved to the archive only after a successful import. If it
                        // is no longer in place, the throw sends the run into the error branch,
                        // where the entry stays Processed because the import itself succeeded.
                        if (File.Exists(fi.FullName))
                            File.Move(fi.FullName, fileArchivePath);
                        else throw new FensanixException(Fensanix.Foundation.FensanixErrors.FileNotFound(s_log, fi.FullName));

                    }
                    catch (Exception ex)
                    {
                        // The log receives the full exception with its stack. The monitor line
                        // below stores only the innermost message, which GetErrorMessage extracts.
                        s_log.Error(string.Empty, ex);

                        // Recording the failure can fail in turn, for example when the file cannot
                        // be moved to the error folder. The nested handler still adds an error
                        // line.
                        try
                        {
                            // Worked case: the import succeeded but the archive move threw.
                            // imported is true, so the entry stays Processed, yet an Error line is
                            // still added and the file goes to the error folder.
                            intfMon.InterfaceStatus = imported ? TordeniaInterfaceMonitorStatus.Processed : TordeniaInterfaceMonitorStatus.Error;

                            TordeniaInterfaceMonitorLine tordeniaInterfaceLog = intfMonProv.GetNewAddedLine(intfMon, true);
                            tordeniaInterfaceLog.CreateDateTime = DateTime.Now;
                            tordeniaInterfaceLog.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                            tordeniaInterfaceLog.Message = GetErrorMessage(ex);

                            // The failed file is kept in the error folder under its own name.
                            // Reprocessing later finds it there by combining the error folder with
                            // the FileName stored on the monitor entry.
                            string fileErrorPath = Path.Combine(errorPath, fi.Name);
                            if (File.Exists(fi.FullName))
                                File.Move(fi.FullName, fileErrorPath);
                            else throw new FensanixException(Fensanix.Sbo.Logex.Data.FensanixErrors.FileNotFound(s_log, fi.FullName));
                        }
                        catch (Exception ex2)
                        {
                            // Reached when recording the first failure itself failed, for example
                            // when the file is not found or cannot be moved to the error folder.
                            // The status is set with the same rule as above. This line stores only
                            // the second exception's message, because the first one is already in
                            // the log.
                            s_log.Error(string.Empty, ex2);
                            intfMon.InterfaceStatus = imported ? TordeniaInterfaceMonitorStatus.Processed : TordeniaInterfaceMonitorStatus.Error;

                            TordeniaInterfaceMonitorLine tordeniaInterfaceLogError = intfMonProv.GetNewAddedLine(intfMon, true);
                            tordeniaInterfaceLogError.CreateDateTime = DateTime.Now;
                            tordeniaInterfaceLogError.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                            tordeniaInterfaceLogError.Message = ex2.Message;
                        }
                    }

                    // Third transaction. It persists the status, link fields, retry count and the
                    // lines added during this iteration in one UpdateBO. It runs after both
                    // success and handled failure. If it throws, the outer catch ends the whole
                    // run, including the remaining files.
                    base.Connection.InvokeMethodInTransactionWithRetries(delegate(TordeniaDbConnection connInDelegate, Object[] parameters)
                    {
                        intfMonProv.UpdateBO(intfMon, false, false);

                        return true;
                    });
                }
            }
            catch (Exception ex)
            {
                // Logs without rethrowing, so callers of the import never see an exception from
                // it.
                s_log.Error(string.Empty, ex);
            }
        }

        /// <summary>
        /// Get tordenia advance shipping notice interface
        /// </summary>
        /// <param name="conn"></param>
        /// <returns></returns>
        static private ITordeniaAdvanceShippingNoticeInterface GetTordeniaAdvanceShippingNoticeInterface(TordeniaDbConnection conn)
        {
            // Double-checked locking. The unlocked check skips the lock once the type is cached,
            // and the check inside the lock keeps two threads from both resolving it. When
            // resolution fails the field stays null, so the lookup is tried again on the next
            // call.
            if (s_tordeniaAdvanceShippingNoticeInterface == null)
            {
                lock (s_log)
                {
                    if (s_tordeniaAdvanceShippingNoticeInterface == null)
                    {
                        // The property record names an extension code, and that extension's Type
                        // string is resolved with Type.GetType. Types outside the calling assembly
                        // and mscorlib need an assembly-qualified name there, or GetType returns
                        // null and only an error is logged.
                        TordeniaProperty prop = new TordeniaPropertyProvider(conn).GetBO("IPMXASN");
                        using (TordeniaExtension extension = new TordeniaExtensionProvider(conn).GetBO(prop.ExtensionCode))
                        {
                            if (extension != null)
                            {
                                var typeName = extension.Type;
                                // A null from GetType is logged and not thrown. The failure only
                                // surfaces when CreateInstance is reached below.
                                s_tordeniaAdvanceShippingNoticeInterface = Type.GetType(typeName);
                                if (s_tordeniaAdvanceShippingNoticeInterface == null)
                                    s_log.ErrorFormat("The controller of type '{0}' can NOT be found.", typeName);
                            }
                            else
                            {
                                s_log.ErrorFormat("TordeniaAdvanceShippingNoticeInterface interface: No controller is set.");
                            }
                        }
                    }
                }
            }


            // A new interface instance is created on every call. If no type was resolved,
            // CreateInstance receives null and throws ArgumentNullException. In the import method
            // the outer catch logs that and no file is processed.
            return (ITordeniaAdvanceShippingNoticeInterface) Activator.CreateInstance(s_tordeniaAdvanceShippingNoticeInterface);
        }

        /// <summary>
        /// Walks InnerException recursively and returns the innermost message. For a wrapper around
        /// a data error around a timeout, only the timeout's message is returned. An exception
        /// without an inner exception yields its own message.
        /// </summary>
        private string GetErrorMessage(Exception ex)
        {
            if (ex.InnerException != null)
            {
                return GetErrorMessage(ex.InnerException);
            }
            return ex.Message;
        }
        

        /// <summary>
        /// Add a new purchase delivery note with at once a list of logistic units (so a more performant way for the remote application)
        /// </summary>
        /// <param name="cardCode"></param>
        /// <param name="locationCode"></param>
        /// <param name="groupById"></param>
        /// <param name="purchaseDeliveryNoteList"></param>
        /// <returns>
        /// key = the deliverynote created
        /// value = the logistic unit id's of the delivery notes created
        /// </returns>
        /// <exception cref="FensanixException"></exception>        
        public KeyValuePair<Collection<DocumentRef>, Collection<int>> AddPurchaseDeliveryNoteListOfLogisticUnitsForASNReception(
            string cardCode, string locationCode, int groupById, Collection<LogisticUnitGoodsReceiptTT> purchaseDeliveryNoteList)
        {
            #region checking group by

            
            // Only a default. It is overwritten by the reception call below before anything reads
            // it.
            KeyValuePair<Collection<DocumentRef>, Collection<int>> toReturn = new KeyValuePair<Collection<DocumentRef>, Collection<int>>();
            
            TordeniaPurchaseDeliveryNoteProvider tordeniaPurchaseDeliveryNoteProv = new TordeniaPurchaseDeliveryNoteProvider(this.SboConnection);
            List<TordeniaAdvanceShippingNotice> tordeniaAdvanceShippingNoticeList = new List<TordeniaAdvanceShippingNotice>();
            // Filters the notice table on supplier and group. Both values are formatted and
            // escaped by SqlCommandHelper in the connection's database culture before they are
            // placed into the clause.
            string sqlWhereClause = string.Format("{0} = {1} AND {2} = {3}"
                , SqlCommandHelper.EscapeTableColumnName("TORDENIA_ASND", "CardCode"), SqlCommandHelper.FormatAndEscapeColumnValue(cardCode, base.Connection.DbCultureInfo)
                , SqlCommandHelper.EscapeTableColumnName("TORDENIA_ASND", "GroupBy"), SqlCommandHelper.FormatAndEscapeColumnValue(groupById, base.Connection.DbCultureInfo));

            
                // Fills the list in place with the matching notice records. This happens before
                // reception, so exactly the records that matched at that point are the ones closed
                // afterwards.
                GetBOsByWhereClause(typeof(TordeniaAdvanceShippingNotice), sqlWhereClause, "", false, tordeniaAdvanceShippingNoticeList);
                // Delegates to the seven-argument overload with no supplier reference, container,
                // quality values or parameter overrides. That overload in turn fixes
                // reserveInvoicesAreAllowed to false.
                toReturn = this.AddPurchaseDeliveryNoteListOfLogisticUnits(cardCode, locationCode, purchaseDeliveryNoteList, null, null, null, null);
                // The loaded notices are closed only when at least one delivery note was created.
                // If no generator is configured, the overload returns empty collections and the
                // notices stay open. If reception throws, this code is not reached at all.
                if (toReturn.Key != null && toReturn.Key.Count > 0)
                {   
                    foreach (TordeniaAdvanceShippingNotice tordeniaAdvanceShippingNotice in tordeniaAdvanceShippingNoticeList)
                    {
                        tordeniaAdvanceShippingNotice.LineStatus = TordeniaDocumentLineStatus.Closed;
                        // Each notice is closed and saved on its own with UpdateBO, one call per
                        // record.
                        this.UpdateBO(tordeniaAdvanceShippingNotice, true, true);
                    }
                }               
            

            return toReturn;
            #endregion
        }       

        /// <summary>
        /// Add a new purchase delivery note with at once a list of logistic units and the logistic unit ids
        /// (so a more performant way for the remote application)
        /// </summary>
        /// <param name="cardCode"></param>
        /// <param name="storageLocationCode"></param>
        /// <param name="logisticUnits"></param>
        /// <param name="containerDocEntry">if the oertus is created out of a container, you can pass the container doc entry</param>
        /// <returns>
        /// key = the deliverynote created
        /// value = the logistic unit id's of the delivery notes created
        /// </returns>
        /// <exception cref="FensanixException"></exception>
        public KeyValuePair<Collection<DocumentRef>, Collection<int>> AddPurchaseDeliveryNoteListOfLogisticUnits(
            string cardCode, string storageLocationCode,
            Collection<LogisticUnitGoodsReceiptTT> logisticUnits, string supplierRef, int? containerDocEntry,
            TordeniaDictionary<TordeniaMomentOfCapture, Collection<QualityValueInfo>> listOfQualityValueInfos, IDictionary<string, TordeniaParameterValue> overruleParameters)
        {
            // Convenience overload that fixes reserveInvoicesAreAllowed to false. That value is
            // only passed through to the open-line query further down.
            return AddPurchaseDeliveryNoteListOfLogisticUnits(
                cardCode, storageLocationCode, logisticUnits, supplierRef,
                containerDocEntry, listOfQualityValueInfos, overruleParameters, false);
        }

        /// <summary>
        /// Add a new purchase delivery note with at once a list of logistic units and the logistic unit ids
        /// (so a more performant way for the remote application)
        /// </summary>
        /// <param name="cardCode"></param>
        /// <param name="storageLocationCode"></param>
        /// <param name="logisticUnits"></param>
        /// <param name="containerDocEntry">if the oertus is created out of a container, you can pass the container doc entry</param>
        /// <param name="reserveInvoicesAreAllowed"></param>
        /// <returns>
        /// key = the deliverynote created
        /// value = the logistic unit id's of the delivery notes created
        /// </returns>
        /// <exception cref="FensanixException"></exception>
        public KeyValuePair<Collection<DocumentRef>, Collection<int>> AddPurchaseDeliveryNoteListOfLogisticUnits(
            string cardCode, string storageLocationCode,
            Collection<LogisticUnitGoodsReceiptTT> logisticUnits, string supplierRef, int? containerDocEntry,
            TordeniaDictionary<TordeniaMomentOfCapture, Collection<QualityValueInfo>> listOfQualityValueInfos, IDictionary<string, TordeniaParameterValue> overruleParameters,
            bool reserveInvoicesAreAllowed)
        {
            // The generator instance only decides whether reception proceeds and is not handed on.
            // The parameters come from the static cache, which the first caller in the process
            // loads with its connection.
            IPurchaseDeliveryGenerator gen = GetGenerator();
            IDictionary<string, TordeniaParameterValue> parameters = GetParametersPurchaseOrderGenerator(Connection);
            // Without a configured or resolvable generator type, gen is null and the method skips
            // reception entirely.
            if (gen != null)
            {
                // Overrides are applied to a deep copy, so the shared cached dictionary never
                // changes. For example, overriding "PD-AEOQ" to false refuses excess quantities
                // for this call only, while other callers still read the configured value. The
                // indexer replaces existing keys and adds new ones.
                if (overruleParameters != null)
                {
                    IDictionary<string, TordeniaParameterValue> copiedParameters =
                        RuntimeHelper.DeepCopy(parameters);
                    foreach (KeyValuePair<string, TordeniaParameterValue> parameter in overruleParameters)
                    {
                        copiedParameters[parameter.Key] = parameter.Value;
                    }
                    parameters = copiedParameters;
                }
                return AddPurchaseDeliveryNoteListOfLogisticUnits(
                    parameters, cardCode, storageLocationCode, logisticUnits, supplierRef,
                    containerDocEntry, listOfQualityValueInfos, overruleParameters, reserveInvoicesAreAllowed);
            }
            // Two empty collections are returned instead of null, so callers such as the ASN
            // reception method can test Key.Count without a null check on the collections
            // themselves.
            return new KeyValuePair<Collection<DocumentRef>, Collection<int>>(new Collection<DocumentRef>(), new Collection<int>());
        }

        /// <summary>
        /// Add a new purchase delivery note with at once a list of logistic units and the logistic unit ids
        /// (so a more performant way for the remote application)
        /// </summary>
        /// <param name="parameters"></param>
        /// <param name="cardCode"></param>
        /// <param name="storageLocationCode"></param>
        /// <param name="logisticUnits"></param>
        /// <param name="containerDocEntry">if the oertus is created out of a container, you can pass the container doc entry</param>
        /// <param name="reserveInvoicesAreAllowed"></param>
        /// <returns>
        /// key = the deliverynote created
        /// value = the logistic unit id's of the delivery notes created
        /// </returns>
        /// <exception cref="FensanixException"></exception>
        public KeyValuePair<Collection<DocumentRef>, Collection<int>> AddPurchaseDeliveryNoteListOfLogisticUnits(
            IDictionary<string, TordeniaParameterValue> parameters, string cardCode, string storageLocationCode,
            Collection<LogisticUnitGoodsReceiptTT> logisticUnits, string supplierRef, int? containerDocEntry,
            TordeniaDictionary<TordeniaMomentOfCapture, Collection<QualityValueInfo>> listOfQualityValueInfos, IDictionary<string, TordeniaParameterValue> overruleParameters,
            bool reserveInvoicesAreAllowed)
        {
            // Fails through Validate when no storage location code is given, before the
            // transaction scope opens or any provider is built.
            Fensanix.Foundation.Validate.IsNotNull(storageLocationCode, "StorageLocationCode");
            // A missing "PD-RFBD" means the document rate is not copied from the base records.
            bool parameterCalculateRate = TordeniaParameterValueProvider.GetParameterValue<Boolean>(parameters, "PD-RFBD", false);
            // A missing "PD-AEOQ" allows receiving more than the open quantity, so excess is
            // refused only when the parameter is explicitly false.
            bool parameterAllowExcessOfQuantity = TordeniaParameterValueProvider.GetParameterValue<Boolean>(parameters, "PD-AEOQ", true);

            TordeniaParameterValue tordeniaParameterValuePDCODTLC;
            // Both parts are required: a "PickListType" entry must exist, and its
            // GeneralParameterCode must equal the given code. A false TryGetValue short-circuits
            // the &&, so the second part never reads an absent value.
            bool isStockLocationCohAssist = parameters.TryGetValue("PickListType", out tordeniaParameterValuePDCODTLC) && tordeniaParameterValuePDCODTLC.GeneralParameterCode == "PD-CDPLT";

            // Collects a reference with type "20" for each delivery note added. It is returned as
            // the Key of the result.
            Collection<DocumentRef> arrPurchaseDeliveryNoteListDoc = new Collection<DocumentRef>();
            // Key of the note most recently added. The quality values, serial links and quality
            // logs of that note use it as their base entry.
            int purchaseDeliveryNoteListDocEntry = -1;
            Collection<int> logisticUnitIdsUsed = new Collection<int>();

            // Key: ItemCode|BatchNumber|BatchNumber2|BestBeforeDate
            TordeniaDictionary<string, int> logisticUnitIds = new TordeniaDictionary<string, int>();
            // Caches item transactional keys by ItemCode|BatchNumber1|BatchNumber2|best-before as
            // yyyyMMdd, for example "A|B1||" for item A, batch B1, no second batch and no date. A
            // repeated batch on another unit then skips the database lookups and adds no packaging
            // types or batch attributes again.
            TordeniaDictionary<string, int> keyListReceivedItem = new TordeniaDictionary<string, int>();
            // Records per base line, keyed "BaseType|BaseEntry|BaseLine", how much inventory
            // quantity earlier units in this call already put on that line. For example, an order
            // line with 10 open that gave 6 to the first unit offers only 4 to the next.
            TordeniaDictionary<string, double> keyListDelNoteItem = new TordeniaDictionary<string, double>();
            // The same running total for second-unit weights. It is null for items that are not
            // catch weight, so adding nullable weights to it keeps it null.
            TordeniaDictionary<string, double?> keyListDelNoteItemWeight = new TordeniaDictionary<string, double?>();

            // Everything up to scope.Complete runs in one ambient transaction. If any item throws,
            // for example for no open line, a serial conflict or an excess quantity, disposing the
            // uncompleted scope rolls back all notes, logistic unit IDs and transactional records
            // enlisted in it.
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                TordeniaOseCompanyInfo oseCompanyInfo = new TordeniaOseCompanyProvider(SboConnection).GetCompanyInfo();
                // May be null. In that case notes are added without generated additional expenses.
                Type additionalExpensesGeneratorType = new TordeniaExtensionProvider(this.Connection).GetTypeForExpense(oseCompanyInfo.AdditionalExpensesGeneratorCode);

                TordeniaConvertorProvider tordeniaConvertorProvider = new TordeniaConvertorProvider(Connection);
                string newQualityStatusCode = null;
                TordeniaPurchaseDeliveryNoteProvider tordeniaPurchaseDeliveryNoteProv = new TordeniaPurchaseDeliveryNoteProvider(SboConnection);
                // The warehouse info for the requested location supplies the SBO warehouse code
                // written on every line and the dedicated carrier location compared below.
                TordeniaOseWarehouseInfo tordeniaWarehouse = new TordeniaOseProvider(this.Connection).GetTordeniaWarehouseInfo(storageLocationCode);
                TordeniaItemTransactionalPackagingTypeProvider itemTransactionalPackagingTypeProv = new TordeniaItemTransactionalPackagingTypeProvider(Connection);
                TordeniaItemTransactionalBatchAttributeProvider itemTransactionalBatchAttributeProv = new TordeniaItemTransactionalBatchAttributeProvider(Connection);
                TordeniaItemTransactionalInfoProvider itemTransactionalInfoProv = new TordeniaItemTransactionalInfoProvider(Connection);
                TordeniaSerialNumberProvider serialNumberProv = new TordeniaSerialNumberProvider(Connection);
                TordeniaSerialNumberLinkToDocumentProvider serialNumberLinkToDocumentProv = new TordeniaSerialNumberLinkToDocumentProvider(Connection);
                TordeniaItemAllConnectionsProvider itemAllConnectionsProv = new TordeniaItemAllConnectionsProvider(Connection);
                TordeniaQualityLogProvider tordeniaQualityLogProvider = new TordeniaQualityLogProvider(Connection);

                // One DocumentInfoTT per supplier and base document type. Each entry later becomes
                // exactly one delivery note.
                TordeniaDictionary<KeyValuePair<string, SboLinkDocumentType>, DocumentInfoTT> documentListByCardCode = new TordeniaDictionary<KeyValuePair<string, SboLinkDocumentType>, DocumentInfoTT>();

                if (!string.IsNullOrEmpty(cardCode))
                {
                    DocumentInfo documentInfo = new DocumentInfo();
                    documentInfo.CardCode = cardCode;
                }


                DocumentInfoTT documentInfoTT = null;
                string cardCodeDocumentInfoTT = null;
                // In this mode one quality status is chosen for all lines. Rows are read until a
                // code equal to "RELEASED", ignoring case, is found. Without such a row the last
                // row's code is kept, and with no rows the status stays null. Otherwise the status
                // is looked up per item in the loop below.
                if (isStockLocationCohAssist)
                {
                    using (
                        DbDataReader dataReader =
                            this.SboConnection.CreateCommand(
                                Data.SboCommands.GetQueryGetQualityStatusesAllowedForShipping(this.SboConnection.DbCultureInfo)).
                                ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            newQualityStatusCode = (string)dataReader["Code"];
                            if (string.Compare(newQualityStatusCode, "RELEASED", true) == 0)
                                break;
                        }
                    }
                }

                TordeniaQualityValueProvider tordeniaQualityValueProvider = new TordeniaQualityValueProvider(base.Connection);

                TordeniaDictionary<string, TordeniaItemInfo> itemInfoByItemCode;
                TordeniaDictionary<DocumentLineRef, double> dicBasePrice;

                List<string> listItemCode = new List<string>();
                // Distinct item codes across all units are collected so that item info is loaded
                // in one cached call. Every later lookup indexes the result directly by item code.
                foreach (LogisticUnitGoodsReceiptTT logisticUnitGoodsReceiptTT in logisticUnits)
                {
                    foreach (LogisticUnitItemGoodReceiptTT logisticUnitGoodsReceiptItem in logisticUnitGoodsReceiptTT.ItemsOnLogisticUnit)
                        if (!listItemCode.Contains(logisticUnitGoodsReceiptItem.ItemCode))
                            listItemCode.Add(logisticUnitGoodsReceiptItem.ItemCode);
                }
                // Used both for the per-item info and for the inventory UoM of remembered items
                // below.
                itemInfoByItemCode = itemAllConnectionsProv.GetCachedItemInfoInDictionary(listItemCode);
                // Collects the price before discount of each purchase order line met while
                // matching, keyed by document line reference.
                dicBasePrice = new TordeniaDictionary<DocumentLineRef, double>();
                #region items from the logistic unit

                foreach (LogisticUnitGoodsReceiptTT logisticUnitGoodsReceiptTT in logisticUnits)
                {
                    // An SSCC already seen on an earlier unit in this call reuses the ID created
                    // for it. Two entries with the same SSCC therefore share one logistic unit ID.
                    // The ID is written back onto the caller's unit object.
                    if (!string.IsNullOrEmpty(logisticUnitGoodsReceiptTT.SSCC) &&
                        logisticUnitIds.ContainsKey(logisticUnitGoodsReceiptTT.SSCC))
                    {
                        logisticUnitGoodsReceiptTT.LogisticUnitId = logisticUnitIds[logisticUnitGoodsReceiptTT.SSCC];
                    }

                    #region create or use the IDENT

                    // A provider per unit. It is used here to create IDs and below to read the
                    // SSCC for the ID a line ends up with.
                    TordeniaLogisticUnitIDProvider tordeniaLogisticUnitIDProvider = new TordeniaLogisticUnitIDProvider(Connection);
                    int? logisticUnitId = null;
                    if (logisticUnitGoodsReceiptTT.LogisticUnitId != null)
                    {
                        logisticUnitId = logisticUnitGoodsReceiptTT.LogisticUnitId.Value;
                    }
                    else
                    {
                        // An ID is created unless reception without an ID is allowed and neither
                        // an SSCC nor a supplier pallet number is given. Only that combination
                        // leaves logisticUnitId null. A caller-supplied LogisticUnitId skips this
                        // block completely.
                        if (!logisticUnitGoodsReceiptTT.AllowReceptionWithoutLUID ||
                            !string.IsNullOrEmpty(logisticUnitGoodsReceiptTT.SSCC) ||
                            !string.IsNullOrEmpty(logisticUnitGoodsReceiptTT.SupplierPalletNumber))
                        {
                            // Without an SSCC, a new unit is generated that carries the supplier
                            // pallet number. With an SSCC, the ID is created from the SSCC
                            // together with the pallet number.
                            if (string.IsNullOrEmpty(logisticUnitGoodsReceiptTT.SSCC))
                            {
                                logisticUnitId = tordeniaLogisticUnitIDProvider.GenerateNewLogisticUnit(logisticUnitGoodsReceiptTT.SupplierPalletNumber);
                            }
                            else
                            {
                                logisticUnitId = tordeniaLogisticUnitIDProvider.NewLogisticUnitID(logisticUnitGoodsReceiptTT
                                    .SSCC,
                                    logisticUnitGoodsReceiptTT.
                                        SupplierPalletNumber
                                    );
                            }
                        }

                        // Only IDs tied to an SSCC are remembered for reuse. Units that have just
                        // a pallet number get a fresh ID every time they appear.
                        if ((logisticUnitId != null) && !string.IsNullOrEmpty(logisticUnitGoodsReceiptTT.SSCC))
                        {
                            if (!logisticUnitIds.ContainsKey(logisticUnitGoodsReceiptTT.SSCC))
                            {
                                logisticUnitIds.Add(logisticUnitGoodsReceiptTT.SSCC, logisticUnitId.Value);
                            }
                        }
                    }

                    // IDs are collected without duplicates in first-use order and returned as the
                    // Value of the result.
                    if ((logisticUnitId != null) && !logisticUnitIdsUsed.Contains(logisticUnitId.Value))
                    {
                        logisticUnitIdsUsed.Add(logisticUnitId.Value);
                    }
                    #endregion

                    #region items from the logistic unit

                    // Holds an item that had no purchase link and no known supplier yet, until a
                    // later item on the same unit matches an open line. Both this and the supplier
                    // remembered from order records are cleared for every unit, so neither carries
                    // over to the next unit.
                    LogisticUnitItemGoodReceiptTT remInitItemsOnLogisticUnit = null;
                    cardCodeDocumentInfoTT = null;

                    foreach (LogisticUnitItemGoodReceiptTT logisticUnitGoodsReceiptItem in logisticUnitGoodsReceiptTT.ItemsOnLogisticUnit)
                    {
                        // The quality lookup below takes tordeniaInfo by ref, so the info used for
                        // this item's lines may be replaced there.
                        TordeniaItemInfo tordeniaInfo = itemInfoByItemCode[logisticUnitGoodsReceiptItem.ItemCode];
                        // Only outside the single-status mode is the quality status determined per
                        // item, from item, first batch and supplier.
                        if (!isStockLocationCohAssist)
                        {
                            newQualityStatusCode = itemAllConnectionsProv.GetQualityStatusCodeReception(logisticUnitGoodsReceiptItem.ItemCode, logisticUnitGoodsReceiptItem.BatchNumber1, cardCode, ref tordeniaInfo);

                        }
                        #region determine the storage location code

                        // Location precedence is the item override, then the unit-specific
                        // location, then the method argument. Example: with no override, unit
                        // location "B" and argument "A", the line goes to "B".
                        string storageLocationCodeToUse = string.IsNullOrEmpty(logisticUnitGoodsReceiptItem.OverrideLocationCode)
                                                              ? (
                                                                  string.IsNullOrEmpty(logisticUnitGoodsReceiptTT.SpecificLocationCode)
                                                                      ? storageLocationCode
                                                                      : logisticUnitGoodsReceiptTT.SpecificLocationCode)
                                                              : logisticUnitGoodsReceiptItem.OverrideLocationCode;

                        // if the system parameter "Move all logistic unit carriers to the storage location for reception" is set to "YES"
                        // and the gs1 logistic unit specific reception storage location is located for the logistic carriers
                        // this item will be received in the logistic carriers storage location                                       
                        int? logisticUnitIdToUse = logisticUnitId;
                        // Either condition sends the item to the carrier location without an ID.
                        // The first covers carrier items when the company moves all carriers to
                        // one location. The second covers any item whose unit's specific location
                        // already is that carrier location while carriers are stored on one
                        // location. Clearing IsLogisticCarrierForLogisticUnit changes the flag
                        // written to the lines and the purchase-link test below.
                        if (((oseCompanyInfo.MoveAllLogisticCarriersToStorLocOnReception &&
                              oseCompanyInfo.AreLogisticCarriersStoredOnOneLocation &&
                              logisticUnitGoodsReceiptItem.IsLogisticCarrier)
                             || (logisticUnitGoodsReceiptTT.SpecificLocationCode ==
                                 tordeniaWarehouse.StorageLocationCodeLogisticCarriers &&
                                 oseCompanyInfo.AreLogisticCarriersStoredOnOneLocation)))
                        {
                            storageLocationCodeToUse = tordeniaWarehouse.StorageLocationCodeLogisticCarriers;
                            logisticUnitIdToUse = null;
                            logisticUnitGoodsReceiptItem.IsLogisticCarrierForLogisticUnit = false;
                        }

                        // The SSCC is read back from the ID actually used, so lines redirected to
                        // the carrier location carry none.
                        string sscc = null;
                        if (logisticUnitIdToUse != null)
                        {
                            sscc = tordeniaLogisticUnitIDProvider.GetSSCCByLUID(logisticUnitIdToUse.Value);
                        }
                        #endregion

                        #region create the item transactional info

                        //only save the item transactional info if there are batch info that needs to be saved
                        int? itemTransactionalKey = null;
                        // Packaging types are stored only for items tracked by batch, second batch
                        // or best-before date. The key is sought first in the local cache, then as
                        // an existing record. Packaging types are added only when both miss and
                        // GetCreate supplies a new key. A batch received again therefore keeps the
                        // packaging types of its first reception.
                        if (logisticUnitGoodsReceiptItem.ListOfPackagingTypes.Count > 0)
                        {
                            if (tordeniaInfo.HasBatchnumber || tordeniaInfo.HasSecondBatchNumber || tordeniaInfo.HasBestBeforeDate)
                            {
                                string itemTransactionalKeyForPackAndBatchAttr = string.Format("{0}|{1}|{2}|{3}"
                                    , logisticUnitGoodsReceiptItem.ItemCode
                                    , logisticUnitGoodsReceiptItem.BatchNumber1
                                    , logisticUnitGoodsReceiptItem.BatchNumber2
                                    , logisticUnitGoodsReceiptItem.BestBeforeDate != null ? (logisticUnitGoodsReceiptItem.BestBeforeDate.Value).ToString("yyyyMMdd") : "");
                                // Cache hit: the same key as earlier in this call is reused
                                // without a database lookup.
                                if (keyListReceivedItem.ContainsKey(itemTransactionalKeyForPackAndBatchAttr))
                                    itemTransactionalKey = keyListReceivedItem[itemTransactionalKeyForPackAndBatchAttr];

                                if (itemTransactionalKey == null)
                                {
                                    itemTransactionalKey = itemTransactionalInfoProv.GetItemTransactionalInfoKey(logisticUnitGoodsReceiptItem.ItemCode
                                                    , logisticUnitGoodsReceiptItem.BatchNumber1
                                                    , logisticUnitGoodsReceiptItem.BatchNumber2
                                                    , logisticUnitGoodsReceiptItem.BestBeforeDate);
                                    if (itemTransactionalKey != null)
                                        keyListReceivedItem.Add(itemTransactionalKeyForPackAndBatchAttr, itemTransactionalKey.Value);
                                }
                                // Only here is a record created, and only then are the packaging
                                // types attached to it.
                                if (itemTransactionalKey == null)
                                {
                                    itemTransactionalKey = itemTransactionalInfoProv.GetCreateItemTransactionalInfoKey(logisticUnitGoodsReceiptItem.ItemCode
                                                , logisticUnitGoodsReceiptItem.BatchNumber1
                                                , logisticUnitGoodsReceiptItem.BatchNumber2
                                                , logisticUnitGoodsReceiptItem.BestBeforeDate);
                                    if (itemTransactionalKey != null)
                                    {
                                        foreach (ItemTransactionalPackagingTypeInfo itemTransactionalPackagingTypeInfo in logisticUnitGoodsReceiptItem.ListOfPackagingTypes)
                                        {
                                            using (TordeniaItemTransactionalPackagingType itemTransactionalPackagingTypeAdd =
                                                itemTransactionalPackagingTypeProv.GetNewBO())
                                            {
                                                itemTransactionalPackagingTypeAdd.ItemTransactionalInfoKey =
                                                    itemTransactionalKey.Value;
                                                itemTransactionalPackagingTypeAdd.PackagingTypeCode =
                                                    itemTransactionalPackagingTypeInfo.PackagingTypeCode;
                                                itemTransactionalPackagingTypeAdd.Quantity =
                                                    itemTransactionalPackagingTypeInfo.Quantity;
                                                itemTransactionalPackagingTypeProv.AddBO(itemTransactionalPackagingTypeAdd);
                                            }
                                        }
                                        keyListReceivedItem.Add(itemTransactionalKeyForPackAndBatchAttr, itemTransactionalKey.Value);
                                    }
                                }
                            }
                        }

                        // add the batch  attributes if they exist
                        if (logisticUnitGoodsReceiptItem.ListOfBatchAttributes.Count > 0)
                        {
                            // Same lookup chain as for packaging types, with batch attributes
                            // written only when the key is newly created in this block. If the
                            // packaging block already found or created the key,
                            // itemTransactionalKey is set, so no attributes are added here.
                            if (tordeniaInfo.HasBatchnumber || tordeniaInfo.HasSecondBatchNumber || tordeniaInfo.HasBestBeforeDate)
                            {
                                string itemTransactionalKeyForPackAndBatchAttr = string.Format("{0}|{1}|{2}|{3}"
                                    , logisticUnitGoodsReceiptItem.ItemCode
                                    , logisticUnitGoodsReceiptItem.BatchNumber1
                                    , logisticUnitGoodsReceiptItem.BatchNumber2
                                    , logisticUnitGoodsReceiptItem.BestBeforeDate != null ? (logisticUnitGoodsReceiptItem.BestBeforeDate.Value).ToString("yyyyMMdd") : "");
                                if (keyListReceivedItem.ContainsKey(itemTransactionalKeyForPackAndBatchAttr))
                                    itemTransactionalKey = keyListReceivedItem[itemTransactionalKeyForPackAndBatchAttr];

                                if (itemTransactionalKey == null)
                                {
                                    itemTransactionalKey = itemTransactionalInfoProv.GetItemTransactionalInfoKey(logisticUnitGoodsReceiptItem.ItemCode
                                                    , logisticUnitGoodsReceiptItem.BatchNumber1
                                                    , logisticUnitGoodsReceiptItem.BatchNumber2
                                                    , logisticUnitGoodsReceiptItem.BestBeforeDate);
                                    if (itemTransactionalKey != null)
                                        keyListReceivedItem.Add(itemTransactionalKeyForPackAndBatchAttr, itemTransactionalKey.Value);
                                }
                                if (itemTransactionalKey == null)
                                {
                                    itemTransactionalKey = itemTransactionalInfoProv.GetCreateItemTransactionalInfoKey(logisticUnitGoodsReceiptItem.ItemCode
                                                , logisticUnitGoodsReceiptItem.BatchNumber1
                                                , logisticUnitGoodsReceiptItem.BatchNumber2
                                                , logisticUnitGoodsReceiptItem.BestBeforeDate);
                                    if (itemTransactionalKey != null)
                                    {
                                        itemTransactionalBatchAttributeProv.AddUpdateBatchAttributes(logisticUnitGoodsReceiptItem.ListOfBatchAttributes, itemTransactionalKey.Value);
                                        keyListReceivedItem.Add(itemTransactionalKeyForPackAndBatchAttr, itemTransactionalKey.Value);
                                    }
                                }
                            }
                        }

                        // if no packaging types or batch attributes are defined, still fill in the item transactional info
                        if (itemTransactionalKey == null)
                        {
                            // Fallback for items with neither packaging types nor batch
                            // attributes, or not batch tracked. GetCreate alone supplies the key,
                            // and the cache entry is added only when absent and non-null.
                            itemTransactionalKey = itemTransactionalInfoProv.GetCreateItemTransactionalInfoKey(logisticUnitGoodsReceiptItem.ItemCode
                                                , logisticUnitGoodsReceiptItem.BatchNumber1
                                                , logisticUnitGoodsReceiptItem.BatchNumber2
                                                , logisticUnitGoodsReceiptItem.BestBeforeDate);
                            string itemTransactionalKeyForPackAndBatchAttr = string.Format("{0}|{1}|{2}|{3}"
                                , logisticUnitGoodsReceiptItem.ItemCode
                                , logisticUnitGoodsReceiptItem.BatchNumber1
                                , logisticUnitGoodsReceiptItem.BatchNumber2
                                , logisticUnitGoodsReceiptItem.BestBeforeDate != null ? (logisticUnitGoodsReceiptItem.BestBeforeDate.Value).ToString("yyyyMMdd") : "");
                            if (!keyListReceivedItem.ContainsKey(itemTransactionalKeyForPackAndBatchAttr) && itemTransactionalKey != null)
                                keyListReceivedItem.Add(itemTransactionalKeyForPackAndBatchAttr, itemTransactionalKey.Value);
                        }
                        #endregion

                        #region create serial numbers

                        Collection<string> listOfSerialNumbers = logisticUnitGoodsReceiptItem.ListOfSerialNumbers;
                        TordeniaDictionary<string, SerialNumberDetails> serialKeyListReceivedItem = null;
                        // Serial checks run before any line is built for this item. Any errors
                        // from IsSerialNumberAllowed throw a SerialNumberAlreadyInStock error for
                        // the whole call. A null list skips serial handling entirely.
                        if (listOfSerialNumbers != null)
                        {
                            Collection<FensanixError> errors = serialNumberProv.IsSerialNumberAllowed(
                                "20", null, null
                                , listOfSerialNumbers, itemTransactionalKey
                                , true, tordeniaWarehouse.TordeniaWarehouseCode, null
                                , storageLocationCode, null, null, null, logisticUnitGoodsReceiptItem.ItemCode, logisticUnitIdToUse, null, null);
                            if (errors != null)
                            {
                                throw new FensanixException(
                                    Fensanix.Sbo.Logex.Data.FensanixErrors.SerialNumberAlreadyInStock(s_log,
                                        null,
                                        errors));
                            }
                            // More serials than units is refused, while fewer pass. For example,
                            // Quantity 2 × QuantityPerUom 6 = 12 units allows up to 12 serial
                            // numbers.
                            if (logisticUnitGoodsReceiptItem.Quantity * logisticUnitGoodsReceiptItem.QuantityPerUom < listOfSerialNumbers.Count)
                            {
                                throw new FensanixException(
                                    Fensanix.Sbo.Logex.Data.FensanixErrors.SerialNumberQuantityDoesNotMatch(s_log,
                                        logisticUnitGoodsReceiptItem.ItemCode,
                                        logisticUnitGoodsReceiptItem.Quantity,
                                        listOfSerialNumbers.Count,
                                        errors));
                            }
                            // Creates or finds the keys of the serials. The logistic unit ID is
                            // attached only when the item tracks serial locations. The returned
                            // dictionary is consumed as lines are created below.
                            serialKeyListReceivedItem = serialNumberProv.GetCreateSerialNumberKeyList(logisticUnitGoodsReceiptItem.ItemCode, listOfSerialNumbers, itemTransactionalKey, true, true,
                                                                                          tordeniaInfo.TrackLocationSerialNumber ? logisticUnitIdToUse : null, tordeniaWarehouse.TordeniaWarehouseCode);


                            #endregion
                        }
                        // Reset per item so the else branch never reuses a document chosen for the
                        // previous item.
                        documentInfoTT = null;
                        {
                            // && binds tighter than ||. An explicit PurchaseDocRef therefore
                            // always searches open lines. AutoSelectPO or a container only do so
                            // for items that are neither carriers for the unit nor carriers moved
                            // by the company settings. Every other item takes the unlinked else
                            // branch.
                            if (logisticUnitGoodsReceiptItem.PurchaseDocRef != null || (logisticUnitGoodsReceiptItem.
                                                                                            AutoSelectPO ||
                                                                                        containerDocEntry !=
                                                                                        null) &&
                                !logisticUnitGoodsReceiptItem.
                                     IsLogisticCarrierForLogisticUnit &&
                                !(oseCompanyInfo.
                                                                                             MoveAllLogisticCarriersToStorLocOnReception &&
                                                                                         oseCompanyInfo.
                                                                                             AreLogisticCarriersStoredOnOneLocation &&
                                                                                         logisticUnitGoodsReceiptItem
                                                                                             .
                                                                                             IsLogisticCarrier)
                                )
                            {
                                TordeniaCommandProviderInternal tordeniaCommand = new TordeniaCommandProviderInternal(Connection);
                                // QuantityPerUom is passed to the open-line query only when the
                                // order is not auto-selected; otherwise null is passed. The
                                // warehouse and the reserve-invoice flag go in as well.
                                using (
                                    ISboRecordset recordset =
                                        tordeniaCommand.RunQuery(
                                            Data.SboCommands.GetQtyLineNumFromOpenPurchaseOrderLines(
                                                        logisticUnitGoodsReceiptItem.PurchaseDocRef,
                                                        logisticUnitGoodsReceiptItem.ItemCode,
                                                        cardCode, containerDocEntry,
                                                        logisticUnitGoodsReceiptItem.
                                                            PurchaseDocumentLineNum,
                                                        (logisticUnitGoodsReceiptItem.AutoSelectPO) ? null : logisticUnitGoodsReceiptItem.QuantityPerUom, reserveInvoicesAreAllowed, tordeniaWarehouse.SboWarehouseCode
                                                        , Connection.DbTool))
                                    )
                                {
                                    // Having no open line is an error that aborts the whole call
                                    // and rolls back the scope.
                                    if (recordset.RecordCount == 0)
                                    {
                                        throw new FensanixException(Fensanix.Sbo.Logex.Data.FensanixErrors.NoOpenPOLineFoundForItemCode(s_log, logisticUnitGoodsReceiptItem.PurchaseDocRef, logisticUnitGoodsReceiptItem.ItemCode, cardCode));
                                    }
                                    // The requested inventory quantity is Quantity ×
                                    // QuantityPerUom, rounded to the item's UoM decimals. For
                                    // example, 3 × 12 = 36.
                                    double quantityToReceipt = logisticUnitGoodsReceiptItem.Quantity * logisticUnitGoodsReceiptItem.QuantityPerUom;
                                    quantityToReceipt = Math.Round(quantityToReceipt, tordeniaInfo.UomDecimals);

                                    // The second-unit quantity still to place is reduced alongside
                                    // quantityToReceipt as lines take their share.
                                    double? quantityToReceiptUom2 = logisticUnitGoodsReceiptItem.QuantityUom2;
                                    // Counts records including the current one, so RecordCount >
                                    // recordsHandled means at least one more open line follows.
                                    int recordsHandled = 1;
                                    while (!recordset.EoF)
                                    {
                                        cardCodeDocumentInfoTT = recordset.GetTypedValue<string>("CardCode");
                                        double numPerMrs = recordset.GetTypedValue<double>("NumPerMsr");
                                        DocumentInfoTT documentInfo;
                                        SboLinkDocumentType documentType = (SboLinkDocumentType)(Convert.ToInt32(recordset["ObjType"]));
                                        // Lines from records with the same CardCode and ObjType
                                        // share one DocumentInfoTT and end up on one delivery
                                        // note.
                                        KeyValuePair<string, SboLinkDocumentType> cardCodeAndType = new KeyValuePair<string, SboLinkDocumentType>(cardCodeDocumentInfoTT, documentType);
                                        if (!documentListByCardCode.ContainsKey(cardCodeAndType))
                                        {
                                            documentInfo = new DocumentInfoTT();
                                            documentInfo.CardCode = cardCodeDocumentInfoTT;

                                            documentListByCardCode.Add(cardCodeAndType, documentInfo);
                                        }
                                        documentInfoTT = documentListByCardCode[cardCodeAndType];
                                        // A remembered unlinked item from earlier on this unit
                                        // joins the first document found here. It uses its raw
                                        // Quantity with QuantityPerUom 1 and the item's inventory
                                        // UoM. It is then cleared, so it is added only once.
                                        if (remInitItemsOnLogisticUnit != null)
                                        {
                                            DocumentLineInfoTT docLineTT = new DocumentLineInfoTT();
                                            documentInfoTT.DocumentLines.Add(docLineTT);
                                            docLineTT.ItemCode = remInitItemsOnLogisticUnit.ItemCode;
                                            docLineTT.Quantity = remInitItemsOnLogisticUnit.Quantity;
                                            docLineTT.Usage = remInitItemsOnLogisticUnit.Usage;
                                            docLineTT.StorageLocationCode = storageLocationCodeToUse;
                                            docLineTT.LogisticUnitIdentKey = logisticUnitIdToUse;
                                            docLineTT.SSCC = sscc;
                                            docLineTT.BoltLngt = remInitItemsOnLogisticUnit.BoltLngt;
                                            docLineTT.NumBolt = remInitItemsOnLogisticUnit.NumBolt;
                                            docLineTT.IsLogisticCarrier = remInitItemsOnLogisticUnit.IsLogisticCarrierForLogisticUnit;
                                            docLineTT.WarehouseCode = tordeniaWarehouse.SboWarehouseCode;
                                            docLineTT.QualityStatusCode = newQualityStatusCode;
                                            docLineTT.QuantityPerUom = 1;
                                            if (remInitItemsOnLogisticUnit.QuantityUom2 != null)
                                            {
                                                docLineTT.QuantityUom2 = remInitItemsOnLogisticUnit.QuantityUom2.Value;
                                            }
                                            if (!string.IsNullOrEmpty(remInitItemsOnLogisticUnit.Uom2))
                                            {
                                                docLineTT.Uom2 = remInitItemsOnLogisticUnit.Uom2;
                                            }
                                            docLineTT.BestBeforeDate = remInitItemsOnLogisticUnit.BestBeforeDate;
                                            docLineTT.BatchNumber1 = remInitItemsOnLogisticUnit.BatchNumber1;
                                            docLineTT.BatchNumber2 = remInitItemsOnLogisticUnit.BatchNumber2;
                                            docLineTT.Uom = itemInfoByItemCode[remInitItemsOnLogisticUnit.ItemCode].InventoryUom;
                                            remInitItemsOnLogisticUnit = null;
                                        }

                                        DocumentLineInfoTT currentDocLine = new DocumentLineInfoTT();
                                        
                                        // With an explicit reference, "22" maps to PurchaseOrder
                                        // and "18" to PurchaseInvoice, and any other DocType
                                        // leaves BaseType at its default. Without a reference, the
                                        // record's ObjType is used.
                                        if (logisticUnitGoodsReceiptItem.PurchaseDocRef != null)
                                        {
                                            switch (logisticUnitGoodsReceiptItem.PurchaseDocRef.DocType)
                                            {
                                                case "22":
                                                    currentDocLine.BaseType = SboLinkDocumentType.PurchaseOrder;
                                                    break;
                                                case "18":
                                                    currentDocLine.BaseType = SboLinkDocumentType.PurchaseInvoice;
                                                    break;
                                            }

                                        }
                                        else
                                        {
                                            currentDocLine.BaseType = (SboLinkDocumentType)(Convert.ToInt32(recordset["ObjType"]));
                                        }
                                        
                                        currentDocLine.BaseEntry = Convert.ToInt32(recordset["DocEntry"]);
                                        currentDocLine.BaseLine = Convert.ToInt32(recordset["LineNum"]);
                                        currentDocLine.ItemCode = logisticUnitGoodsReceiptItem.ItemCode;
                                        // Only purchase order lines record a base price, and only
                                        // the first price per line. A null BaseEntry is keyed as
                                        // -1.
                                        if (currentDocLine.BaseType == SboLinkDocumentType.PurchaseOrder)
                                        {
                                            DocumentLineRef docLineRef = new DocumentLineRef(((int)currentDocLine.BaseType).ToString(), currentDocLine.BaseEntry ?? -1, currentDocLine.BaseLine.Value);
                                            if (!dicBasePrice.ContainsKey(docLineRef))
                                                dicBasePrice.Add(docLineRef, Fensanix.Foundation.Data.Convertor.ConvertToDouble(recordset["PriceBefDi"]));

                                        }
                                        currentDocLine.StorageLocationCode = storageLocationCodeToUse;
                                        currentDocLine.LogisticUnitIdentKey = logisticUnitIdToUse;
                                        currentDocLine.MasterLUID = logisticUnitGoodsReceiptTT.MasterLUID;
                                        currentDocLine.SSCC = sscc;
                                        currentDocLine.IsLogisticCarrier = logisticUnitGoodsReceiptItem.IsLogisticCarrierForLogisticUnit;
                                        currentDocLine.WarehouseCode = tordeniaWarehouse.SboWarehouseCode;
                                        currentDocLine.QualityStatusCode = newQualityStatusCode;
                                        currentDocLine.Uom = ((recordset["unitMsr"]).ToString());
                                        currentDocLine.QuantityPerUom = numPerMrs;
                                        currentDocLine.BestBeforeDate = logisticUnitGoodsReceiptItem.BestBeforeDate;
                                        currentDocLine.BatchNumber1 = logisticUnitGoodsReceiptItem.BatchNumber1;
                                        currentDocLine.BatchNumber2 = logisticUnitGoodsReceiptItem.BatchNumber2;
                                        currentDocLine.Usage = logisticUnitGoodsReceiptItem.Usage;
                                        currentDocLine.UnitPrice = logisticUnitGoodsReceiptItem.UnitPrice;
                                        currentDocLine.NumBolt = logisticUnitGoodsReceiptItem.NumBolt;
                                        currentDocLine.BoltLngt = logisticUnitGoodsReceiptItem.BoltLngt;
                                        // Lines received from a container also carry the container
                                        // as their Tordenia base document.
                                        if (containerDocEntry != null)
                                        {
                                            currentDocLine.TordeniaBaseType = "TORDENIA_COHE";
                                            currentDocLine.TordeniaBaseEntry = containerDocEntry;
                                        }
                                        // An item-level reason takes precedence over the reason of
                                        // the whole unit.
                                        if (logisticUnitGoodsReceiptItem.ReasonInfo == null)
                                        {
                                            currentDocLine.ReasonInfo = logisticUnitGoodsReceiptTT.Reason;
                                        }
                                        else
                                        {
                                            currentDocLine.ReasonInfo = logisticUnitGoodsReceiptItem.ReasonInfo;
                                        }
                                        // With rate copying on, the note's DocRate comes from the
                                        // current record, so the last record processed for that
                                        // document decides it.
                                        if (parameterCalculateRate)
                                        {
                                            documentInfoTT.DocRate = Convert.ToDouble(recordset["DocRate"]);
                                        }
                                        if (!string.IsNullOrEmpty(logisticUnitGoodsReceiptItem.Uom2))
                                        {
                                            currentDocLine.Uom2 = logisticUnitGoodsReceiptItem.Uom2;
                                        }
                                        if (logisticUnitGoodsReceiptItem != null && logisticUnitGoodsReceiptItem.ListOfReasonsByZoneType != null)
                                        {
                                            currentDocLine.ListOfReasonsByZoneTypes = logisticUnitGoodsReceiptItem.ListOfReasonsByZoneType;
                                        }
                                        // The base type goes in as its enum name, so an order line
                                        // could yield a key like "PurchaseOrder|100|0".
                                        string keyCohListTodeliverey = string.Format("{0}|{1}|{2}", currentDocLine.BaseType, currentDocLine.BaseEntry, currentDocLine.BaseLine);
                                        // originalQty is the line's open quantity in inventory
                                        // units, OpenCreQty × NumPerMsr, rounded. For example, 5
                                        // open boxes of 12 give 60. The weight is derived from
                                        // those pieces for the same amount.
                                        double originalQty = Convert.ToDouble(recordset["OpenCreQty"]) * numPerMrs;
                                        originalQty = Math.Round(originalQty, tordeniaInfo.UomDecimals);
                                        double? originalQtyUom2 = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(originalQty, tordeniaInfo);

                                        // Whatever earlier units in this call took from this base
                                        // line is subtracted. After a previous 24, the 60 above
                                        // leaves 36. Weights are reduced the same way for
                                        // catch-weight items.
                                        if (keyListDelNoteItem.ContainsKey(keyCohListTodeliverey))
                                        {
                                            originalQty -= keyListDelNoteItem[keyCohListTodeliverey];
                                            if (tordeniaInfo.IsCatchWeightItem)
                                                originalQtyUom2 = originalQtyUom2 - keyListDelNoteItemWeight[keyCohListTodeliverey];
                                        }
                                        else
                                        {

                                            // On the first visit to a base line its totals start
                                            // at zero. The weight starts at null for items that
                                            // are not catch weight.
                                            keyListDelNoteItem.Add(keyCohListTodeliverey, 0);
                                            keyListDelNoteItemWeight.Add(keyCohListTodeliverey, tordeniaInfo.IsCatchWeightItem ? 0 : null);

                                        }
                                        // Fill-and-continue: another open line follows and this
                                        // one cannot take everything, so it takes its whole
                                        // remaining open quantity. Example: 40 requested, lines
                                        // open 24 and 30. The first gets 24, and 16 carries on to
                                        // the second.
                                        if (recordset.RecordCount > recordsHandled && originalQty < quantityToReceipt)
                                        {
                                            quantityToReceipt -= originalQty;
                                            quantityToReceiptUom2 -= originalQtyUom2;
                                            // Quantity is expressed in the line's purchase UoM by
                                            // dividing by NumPerMsr. For example, 24 / 12 = 2
                                            // boxes.
                                            currentDocLine.Quantity = originalQty / numPerMrs;
                                            currentDocLine.InventoryQuantity = (originalQty);
                                            currentDocLine.QuantityUom2 = originalQtyUom2;

                                            // maintain the diconary Key ={Document type|Base entry|Base line count} 
                                            if (currentDocLine.InventoryQuantity > 0)
                                            {
                                                // Base lines already used up by earlier units
                                                // produce no line and leave the totals untouched.
                                                keyListDelNoteItem[keyCohListTodeliverey] += Math.Round(currentDocLine.InventoryQuantity, tordeniaInfo.UomDecimals);
                                                keyListDelNoteItemWeight[keyCohListTodeliverey] = keyListDelNoteItemWeight[keyCohListTodeliverey]
                                                                                                    + currentDocLine.QuantityUom2;
                                                documentInfoTT.DocumentLines.Add(currentDocLine);
                                                if (serialKeyListReceivedItem != null)
                                                {
                                                    // Serials are taken in dictionary order until their
                                                    // count reaches the line's inventory quantity, then
                                                    // removed so the next line starts with the rest. For
                                                    // example, 5 serials over lines of 2 and 3 give two
                                                    // to the first and three to the second.
                                                    double quantitySerialLine = 0;
                                                    Collection<string> keysInSerialList = new Collection<string>();
                                                    currentDocLine.ListOfSerialNumbers = new TordeniaDictionary<string, SerialNumberDetails>();
                                                    foreach (string serialKey in serialKeyListReceivedItem.Keys)
                                                    {
                                                        keysInSerialList.Add(serialKey);
                                                        currentDocLine.ListOfSerialNumbers.Add(serialKey, serialKeyListReceivedItem[serialKey]);
                                                        quantitySerialLine++;
                                                        if (quantitySerialLine >= currentDocLine.InventoryQuantity)
                                                            break;
                                                    }
                                                    foreach (string serialKey in keysInSerialList)
                                                    {
                                                        serialKeyListReceivedItem.Remove(serialKey);
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Final branch, used for the last open line or one
                                            // that can take everything remaining. It assigns all
                                            // that remains, and the record loop then ends.
                                            DocumentLineInfo newDocLineInfo = null;
                                            // Receiving above the open quantity is refused only
                                            // when the excess parameter is off. The error aborts
                                            // the whole call.
                                            if (quantityToReceipt > originalQty && !parameterAllowExcessOfQuantity)
                                            {
                                                throw new FensanixException(Fensanix.Sbo.Logex.Data.FensanixErrors.ReceivingMoreThanOrderedNotAllowed(s_log, currentDocLine.BaseType.ToString(),
                                                                    currentDocLine.BaseEntry,
                                                                    currentDocLine.BaseLine,
                                                                    currentDocLine.ItemCode,
                                                                    quantityToReceipt));
                                            }
                                            // For a container, the excess is split off. The linked
                                            // line keeps exactly the open quantity, and a
                                            // deep-copied line with no base or container link
                                            // carries the surplus. For example, 40 requested
                                            // against 30 open gives 30 linked and 10 unlinked.
                                            // Without a container, the linked line takes all 40.
                                            if (quantityToReceipt > originalQty && containerDocEntry != null)
                                            {
                                                newDocLineInfo = RuntimeHelper.DeepCopy(currentDocLine);
                                                newDocLineInfo.BaseEntry = null;
                                                newDocLineInfo.BaseLine = null;
                                                newDocLineInfo.BaseType = SboLinkDocumentType.NoLink;
                                                newDocLineInfo.TordeniaBaseEntry = null;
                                                newDocLineInfo.TordeniaBaseLine = null;
                                                newDocLineInfo.TordeniaBaseType = null;
                                                newDocLineInfo.Quantity = (quantityToReceipt - originalQty) / numPerMrs;
                                                newDocLineInfo.InventoryQuantity = quantityToReceipt - originalQty;
                                                if (quantityToReceiptUom2 != null)
                                                {
                                                    newDocLineInfo.QuantityUom2 = quantityToReceiptUom2 - originalQtyUom2;
                                                    keyListDelNoteItemWeight[keyCohListTodeliverey] = keyListDelNoteItemWeight[keyCohListTodeliverey]
                                                    + newDocLineInfo.QuantityUom2;
                                                }
                                                if (serialKeyListReceivedItem != null)
                                                {
                                                    double quantitySerialLine = 0;
                                                    Collection<string> keysInSerialList = new Collection<string>();
                                                    newDocLineInfo.ListOfSerialNumbers = new TordeniaDictionary<string, SerialNumberDetails>();
                                                    foreach (string serialKey in serialKeyListReceivedItem.Keys)
                                                    {
                                                        keysInSerialList.Add(serialKey);
                                                        newDocLineInfo.ListOfSerialNumbers.Add(serialKey, serialKeyListReceivedItem[serialKey]);
                                                        quantitySerialLine++;
                                                        if (quantitySerialLine >= newDocLineInfo.InventoryQuantity)
                                                            break;
                                                    }
                                                    foreach (string serialKey in keysInSerialList)
                                                    {
                                                        serialKeyListReceivedItem.Remove(serialKey);
                                                    }
                                                }
                                                // After the split, the linked line takes exactly the
                                                // open quantity and the remaining weight minus the
                                                // surplus weight.
                                                quantityToReceipt = originalQty;
                                                quantityToReceiptUom2 = quantityToReceiptUom2 - newDocLineInfo.QuantityUom2;
                                            }
                                            // For items with a second-unit quantity, the line
                                            // takes the weight still to place and the base line's
                                            // weight total grows by it.
                                            if (quantityToReceiptUom2 != null)
                                            {
                                                currentDocLine.QuantityUom2 = quantityToReceiptUom2;
                                                keyListDelNoteItemWeight[keyCohListTodeliverey] = keyListDelNoteItemWeight[keyCohListTodeliverey]
                                                                                                    + currentDocLine.QuantityUom2;

                                            }
                                            currentDocLine.Quantity = quantityToReceipt / numPerMrs;
                                            currentDocLine.InventoryQuantity = (quantityToReceipt);

                                            // Both lines count toward this base line's total,
                                            // including the unlinked surplus. Later units
                                            // therefore see it as used.
                                            keyListDelNoteItem[keyCohListTodeliverey] += Math.Round(currentDocLine.InventoryQuantity, tordeniaInfo.UomDecimals);
                                            documentInfoTT.DocumentLines.Add(currentDocLine);
                                            if (newDocLineInfo != null)
                                            {
                                                keyListDelNoteItem[keyCohListTodeliverey] += Math.Round(newDocLineInfo.InventoryQuantity, tordeniaInfo.UomDecimals);
                                                documentInfoTT.DocumentLines.Add(newDocLineInfo);
                                            }
                                            // Without serials, the loop ends here. Otherwise the
                                            // serials left, after any surplus line took its share,
                                            // go to the current line before the break that
                                            // follows.
                                            if (serialKeyListReceivedItem == null)
                                                break;
                                            {
                                                double quantitySerialLine = 0;
                                                Collection<string> keysInSerialList = new Collection<string>();
                                                currentDocLine.ListOfSerialNumbers = new TordeniaDictionary<string, SerialNumberDetails>();
                                                foreach (string serialKey in serialKeyListReceivedItem.Keys)
                                                {
                                                    keysInSerialList.Add(serialKey);
                                                    currentDocLine.ListOfSerialNumbers.Add(serialKey, serialKeyListReceivedItem[serialKey]);
                                                    quantitySerialLine++;
                                                    if (quantitySerialLine >= currentDocLine.InventoryQuantity)
                                                        break;
                                                }
                                                foreach (string serialKey in keysInSerialList)
                                                {
                                                    serialKeyListReceivedItem.Remove(serialKey);
                                                }
                                            }
                                            // Every path of the final branch leaves the record
                                            // loop here, so any records after this one are
                                            // ignored.
                                            break;
                                        }
                                        // Reached only from the fill-and-continue branch, which
                                        // moves on to the next open line.
                                        recordset.MoveNext();
                                        recordsHandled++;
                                    }
                                }
                            }
                            else //no type linked doc found on GS1 code
                            {
                                // Unlinked items with a supplier argument go onto a
                                // purchase-order-typed document for that supplier. Without one,
                                // they join the document of the supplier last seen in this unit's
                                // order records. If no supplier is known yet, they are remembered
                                // for the next matching item on the unit.
                                if (string.IsNullOrEmpty(cardCode))
                                {
                                    if (!string.IsNullOrEmpty(cardCodeDocumentInfoTT))
                                    {
                                        //create the draft new get the key
                                        KeyValuePair<string, SboLinkDocumentType> cardCodeAndType = new KeyValuePair<string, SboLinkDocumentType>(cardCodeDocumentInfoTT, SboLinkDocumentType.PurchaseOrder);
                                        if (!documentListByCardCode.ContainsKey(cardCodeAndType))
                                        {
                                            DocumentInfoTT documentInfo = new DocumentInfoTT();
                                            documentInfo.CardCode = cardCodeDocumentInfoTT;

                                            documentListByCardCode.Add(cardCodeAndType, documentInfo);
                                        }
                                        documentInfoTT = documentListByCardCode[cardCodeAndType];
                                    }
                                    else
                                        remInitItemsOnLogisticUnit = logisticUnitGoodsReceiptItem;
                                }
                                else
                                {
                                    // Grouping uses the PurchaseOrder type as well, so unlinked
                                    // lines share a note with this supplier's order-based lines.
                                    KeyValuePair<string, SboLinkDocumentType> cardCodeAndType = new KeyValuePair<string, SboLinkDocumentType>(cardCode, SboLinkDocumentType.PurchaseOrder);
                                    if (!documentListByCardCode.ContainsKey(cardCodeAndType))
                                    {
                                        DocumentInfoTT documentInfo = new DocumentInfoTT();
                                        documentInfo.CardCode = cardCode;

                                        documentListByCardCode.Add(cardCodeAndType, documentInfo);
                                    }
                                    documentInfoTT = documentListByCardCode[cardCodeAndType];
                                }

                                // Null only in the remembered case, which adds no line now.
                                if (documentInfoTT != null)
                                {
                                    DocumentLineInfoTT docLineTT = new DocumentLineInfoTT();
                                    documentInfoTT.DocumentLines.Add(docLineTT);
                                    docLineTT.ItemCode = logisticUnitGoodsReceiptItem.ItemCode;
                                    docLineTT.Quantity = logisticUnitGoodsReceiptItem.Quantity;
                                    docLineTT.StorageLocationCode = storageLocationCodeToUse;
                                    docLineTT.LogisticUnitIdentKey = logisticUnitIdToUse;
                                    docLineTT.SSCC = sscc;
                                    docLineTT.NumBolt = logisticUnitGoodsReceiptItem.NumBolt;
                                    docLineTT.BoltLngt = logisticUnitGoodsReceiptItem.BoltLngt;
                                    docLineTT.IsLogisticCarrier =
                                        logisticUnitGoodsReceiptItem.IsLogisticCarrierForLogisticUnit;
                                    docLineTT.WarehouseCode = tordeniaWarehouse.SboWarehouseCode;
                                    docLineTT.QualityStatusCode = newQualityStatusCode;
                                    // Unlike linked lines, this line takes the item's own
                                    // QuantityPerUom and raw Quantity. No split over open lines
                                    // happens.
                                    docLineTT.QuantityPerUom = logisticUnitGoodsReceiptItem.QuantityPerUom;
                                    
                                    if (logisticUnitGoodsReceiptItem.QuantityUom2 != null)
                                    {
                                        docLineTT.QuantityUom2 = logisticUnitGoodsReceiptItem.QuantityUom2.Value;
                                    }
                                    if (!string.IsNullOrEmpty(logisticUnitGoodsReceiptItem.Uom2))
                                    {
                                        docLineTT.Uom2 = logisticUnitGoodsReceiptItem.Uom2;
                                    }
                                    docLineTT.BestBeforeDate = logisticUnitGoodsReceiptItem.BestBeforeDate;
                                    docLineTT.BatchNumber1 = logisticUnitGoodsReceiptItem.BatchNumber1;
                                    docLineTT.BatchNumber2 = logisticUnitGoodsReceiptItem.BatchNumber2;
                                    docLineTT.Usage = logisticUnitGoodsReceiptItem.Usage;
                                    docLineTT.UnitPrice = logisticUnitGoodsReceiptItem.UnitPrice;
                                    if (logisticUnitGoodsReceiptItem.ReasonInfo == null)
                                    {
                                        docLineTT.ReasonInfo = logisticUnitGoodsReceiptTT.Reason;
                                    }
                                    else
                                    {
                                        docLineTT.ReasonInfo = logisticUnitGoodsReceiptItem.ReasonInfo;
                                    }
                                    docLineTT.ListOfReasonsByZoneTypes = logisticUnitGoodsReceiptItem.
                                        ListOfReasonsByZoneType;
                                    // The UoM falls back from the purchase UoM to the inventory
                                    // UoM, and to null when both are empty.
                                    docLineTT.Uom = 
                                        string.IsNullOrEmpty(tordeniaInfo.PurchaseUom) ? (
                                            string.IsNullOrEmpty(tordeniaInfo.InventoryUom) ? null : tordeniaInfo.InventoryUom
                                        ) : tordeniaInfo.PurchaseUom;
                                    // All serial keys of the item go onto this single line.
                                    docLineTT.ListOfSerialNumbers = serialKeyListReceivedItem;

                                }
                            }
                        }
                    }
                }
                #endregion

                #endregion

                // Each group becomes one delivery note added inside the same scope. An exception
                // while adding any note therefore rolls back those added before it.
                foreach (DocumentInfoTT documentInfo in documentListByCardCode.Values)
                {
                    using (TordeniaPurchaseDeliveryNote purchaseDeliveryNote = tordeniaPurchaseDeliveryNoteProv.GetNewBO())
                    {
                        TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> keyListSerialItem = null;
                        TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>> keyListReasonInfo = null;
                        TordeniaDictionary<string, TordeniaPurchaseDeliveryNoteLine> dicDeliveryLine = null;
                        purchaseDeliveryNote.CardCode = documentInfo.CardCode;

                        // The supplier reference, when given, is set on every note created in this
                        // call.
                        if (!string.IsNullOrEmpty(supplierRef))
                        {
                            purchaseDeliveryNote.SupplierRef = supplierRef;
                        }

                        // here create serial and reason per base
                        
                        foreach (DocumentLineInfoTT docLine in documentInfo.DocumentLines)
                        {
                            TordeniaPurchaseDeliveryNoteLine newBoLine = new TordeniaPurchaseDeliveryNoteLine();
                            // Builds the note line and, through the ref dictionaries, accumulates
                            // serials and reasons keyed by line number. These are written out only
                            // after the note is added and its key is known.
                            TordeniaPurchaseDeliveryNoteLine createdDocLine = DocumentInfoHelper.AddDocumentLineInfoToBO(docLine, purchaseDeliveryNote, tordeniaPurchaseDeliveryNoteProv, itemInfoByItemCode, ref keyListSerialItem, ref keyListReasonInfo, ref dicDeliveryLine, true);

                            
                                // The bolt length and bolt count user fields are copied to each
                                // created line before the note is added.
                                createdDocLine["U_BOLTLNGT"] = docLine.BoltLngt;
                                createdDocLine["U_NUMBOLT"] = docLine.NumBolt;
                           
                        }

                        // A new expenses generator per note gets the connection before
                        // GenerateAdditionalExpenses adds expenses to the unsaved note.
                        if (additionalExpensesGeneratorType != null)
                        {
                            IAdditionalExpensesGenerator generator = (IAdditionalExpensesGenerator)Activator.CreateInstance(additionalExpensesGeneratorType);
                            generator.Connection = Connection;
                            generator.GenerateAdditionalExpenses(purchaseDeliveryNote);
                        }
                        // AddBO returns the new note's key, which is converted to int and recorded
                        // with type "20" in the result.
                        purchaseDeliveryNoteListDocEntry = Convert.ToInt32(tordeniaPurchaseDeliveryNoteProv.AddBO(purchaseDeliveryNote));
                        DocumentRef toAdd = new DocumentRef("20", purchaseDeliveryNoteListDocEntry);
                        arrPurchaseDeliveryNoteListDoc.Add(toAdd);

                        #region add the quality   BOs

                        // The same quality values are added for every note of this call. Each
                        // value is linked to its note through BaseEntry and type "20", and null
                        // entries per moment are skipped.
                        if (listOfQualityValueInfos != null)
                        {
                            foreach (TordeniaMomentOfCapture momentOfCapture in listOfQualityValueInfos.Keys)
                            {
                                if (listOfQualityValueInfos[momentOfCapture] != null)
                                {
                                    foreach (QualityValueInfo qualityValueInfo in listOfQualityValueInfos[momentOfCapture])
                                    {
                                        using (TordeniaQualityValue qualityValue = tordeniaQualityValueProvider.GetNewBO())
                                        {
                                            qualityValue.BaseEntry = purchaseDeliveryNoteListDocEntry;
                                            qualityValue.BaseType = "20";
                                            qualityValue.MomentOfCapture = qualityValueInfo.MomentOfCapture;
                                            qualityValue.QualityTypeCode = qualityValueInfo.QualityTypeCode;
                                            qualityValue.QualityValue = qualityValueInfo.QualityValue;
                                            qualityValue.ValueConvertor = qualityValueInfo.ValueConvertor;
                                            tordeniaQualityValueProvider.AddBO(qualityValue);
                                        }

                                    }
                                }
                            }
                        }

                        #endregion

                        #region add the seriala sumbers BOs

                        // One link record is created per serial per note line. The serials,
                        // without duplicates, are then reported once per note through
                        // SerialNumbersAdded.
                        if (keyListSerialItem != null && keyListSerialItem.Count > 0)
                        {
                            Collection<string> allSerialNumber = new Collection<string>();
                            foreach (int lineNumber in keyListSerialItem.Keys)
                            {
                                foreach (string serialKey in keyListSerialItem[lineNumber].Keys)
                                {
                                    using (
                                        TordeniaSerialNumberLinkToDocument serialLinkDoc = serialNumberLinkToDocumentProv.GetNewBO()
                                        )
                                    {
                                        serialLinkDoc.BaseEntry = purchaseDeliveryNoteListDocEntry;
                                        serialLinkDoc.BaseLine = lineNumber;
                                        serialLinkDoc.BaseType = "20";
                                        serialLinkDoc.SerialKey = keyListSerialItem[lineNumber][serialKey].TordeniaInternalKey;
                                        serialNumberLinkToDocumentProv.AddBO(serialLinkDoc);
                                        if (!allSerialNumber.Contains(serialKey))
                                            allSerialNumber.Add(serialKey);
                                    }
                                }
                            }
                            // Reference to the note just added, passed with its serials to the
                            // serial number provider.
                            DocumentRef Doc = new DocumentRef("20", purchaseDeliveryNoteListDocEntry);
                            serialNumberProv.SerialNumbersAdded(allSerialNumber, Doc);
                        }

                        #endregion

                        #region add the quality log

                        // One quality log is written per reason, per operation code, per line,
                        // with the operation type fixed to "TORDENIA_ZOTY".
                        if (keyListReasonInfo != null && keyListReasonInfo.Count > 0)
                        {
                            foreach (int lineNumber in keyListReasonInfo.Keys)
                            {
                                foreach (string OperationCode in keyListReasonInfo[lineNumber].Keys)
                                {
                                    foreach (ReasonInfo reason in keyListReasonInfo[lineNumber][OperationCode])
                                    {
                                        using (
                                            TordeniaQualityLog tordeniaQualityLog =
                                                tordeniaQualityLogProvider.GetNewBO()
                                            )
                                        {
                                            tordeniaQualityLog.DocEntry = purchaseDeliveryNoteListDocEntry;
                                            tordeniaQualityLog.DocLine = lineNumber;
                                            tordeniaQualityLog.ObjectType = "20";
                                            // A null reason still produces a log entry, just
                                            // without reason code or free text.
                                            if (reason != null)
                                            {
                                                tordeniaQualityLog.ReasonCode = reason.ReasonCode;
                                                tordeniaQualityLog.ReasonFreeText = reason.ReasonFreeText;
                                            }
                                            tordeniaQualityLog.QualityLogOperationType = "TORDENIA_ZOTY";
                                            tordeniaQualityLog.QualityLogOperationCode = OperationCode;
                                            tordeniaQualityLogProvider.AddBO(tordeniaQualityLog);

                                        }
                                    }
                                }
                            }
                        }
                        #endregion
                    }
                }

                // Reached only when every unit and note succeeded. An exception before this skips
                // it, so disposal rolls the scope back and the method throws without returning.
                scope.Complete();
            }

            // Key lists the notes created, and Value lists the logistic unit IDs used in first-use
            // order.
            return new KeyValuePair<Collection<DocumentRef>, Collection<int>>(arrPurchaseDeliveryNoteListDoc, logisticUnitIdsUsed);
        }

        /// <summary>
        /// Get the active generator
        /// </summary>
        /// <returns></returns>
        public IPurchaseDeliveryGenerator GetGenerator()
        {
            // Same double-checked pattern as the interface lookup, but the lock is taken on this
            // instance. The resolved Type is static and kept for the process. An unresolved type
            // leaves the field null, so resolution is tried again on the next call.
            if (s_generatorType == null)
            {
                lock (this)
                {
                    if (s_generatorType == null)
                    {
                        // The property record names the extension whose Type string is resolved
                        // with Type.GetType. A missing extension only logs an error.
                        TordeniaProperty prop = new TordeniaPropertyProvider(Connection).GetBO("PDNGEN");
                        using (TordeniaExtension extension = new TordeniaExtensionProvider(Connection).GetBO(prop.ExtensionCode))
                        {
                            if (extension != null)
                            {
                                var typeName = extension.Type;
                                s_generatorType = Type.GetType(typeName);
                                if (s_generatorType == null)
                                    s_log.ErrorFormat(
                                        "Purchase delivery - The purchase delivery generator of type '{0}' can NOT be found.",
                                        typeName);
                            }
                            else
                            {
                                s_log.ErrorFormat(
                                    "Purchase delivery - No purchase delivery generator is set.");
                            }
                        }
                    }
                }
            }
            // Each call returns a new generator with this provider's connection. It returns null
            // when no type is configured or found, which the reception overload treats as
            // receiving nothing.
            if (s_generatorType != null)
            {
                IPurchaseDeliveryGenerator generator = (IPurchaseDeliveryGenerator)Activator.CreateInstance(s_generatorType);
                generator.Connection = Connection;
                return generator;
            }

            return null;
        }

        /// <summary>
        /// Returns the active parameters for the purchase order generator
        /// </summary>
        /// <returns></returns>
        public TordeniaDictionary<string, TordeniaParameterValue> GetParametersPurchaseOrderGenerator(TordeniaDbConnection dbConn)
        {
            // Loaded once with the connection of the first caller. Every later caller receives the
            // same shared dictionary, whichever dbConn it passes. The override handling
            // deep-copies it before changing values, so the cached copy stays as loaded.
            if (s_parametersPurchaseDeliveryGenerator == null)
            {
                lock (this)
                {
                    if (s_parametersPurchaseDeliveryGenerator == null)
                    {
                        s_parametersPurchaseDeliveryGenerator =
                            new TordeniaParameterValueProvider(dbConn).GetParameterValuesAsDictionary("PDNGEN", true, true);
                    }
                }
            }
            // Returns the cached instance itself, not a copy.
            return s_parametersPurchaseDeliveryGenerator;
        }
        #endregion
    }
}
