/*
 * Adds, converts, exports and imports production receipts, choosing a document series before each
 * add and recording every interface run in an interface monitor record. Both add paths read the
 * item code from the first line, or look it up from the base production order when that code is
 * empty and the line is based on a production order, then pass the code to
 * SetDocumentSeriesIfNeeded before the base provider adds the document. Export and import each run
 * as a chain of separate retried transactions that share one captured monitor object, so the steps
 * must run in order. The external format handlers are types named in configuration; they are
 * resolved once per process and cached in static fields.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Convertors;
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
using Fensanix.Sbo.Logex.Data.BusinessObjects.XmlSerializing;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Extensions.Interfacing;
using Fensanix.Sbo.Logex.Data.Utilities;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;
using SboBoObjectTypes = SAPbobsCOM.BoObjectTypes;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Inherits the base add, XML add and series helpers and adds interfacing logic on top. Most
    /// methods use the inherited Connection, but Export takes its connection as a parameter.
    /// </summary>
    public class TordeniaProductionReceiptProvider : SboProductionReceiptProvider<TordeniaProductionReceipt, TordeniaProductionReceiptLine>, ITordeniaProductionReceiptProvider
    {
        /// <summary>
        /// Logger for all methods here; the two interface getters also use it as their shared lock
        /// object.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Cached handler types, resolved from configuration on first use. Each one stays null
        /// until a lookup succeeds, so a failed lookup is tried again on the next call.
        /// </summary>
        private static Type s_sboGoodsReceiptInterface = null;
        private static Type s_sboProductionReceiptInterface = null;      

        /// <summary>
        /// Sets no connection itself, so Connection must be assigned before any method that uses it
        /// is called.
        /// </summary>
        public TordeniaProductionReceiptProvider()
        { }

        /// <summary>
        /// Stores the connection used by every query, provider and transaction below.
        /// </summary>
        public TordeniaProductionReceiptProvider(TordeniaDbConnection conn)
        {
            Connection = conn;
        }

        /// <summary>
        /// Sets the document series from a chosen item code, then adds through the base provider.
        /// Lines[0] is read without a check, so the document must have at least one line.
        /// </summary>
        public override string AddBO(TordeniaProductionReceipt bo)
        {
            var generalProvider = new TordeniaGeneralProvider(Connection);
            var allConnectionProvider = new TordeniaItemAllConnectionsProvider(Connection);

            // The object code is taken from the document itself and decides which series lookup
            // applies.
            string docObjectCode = ((SboDocument<TordeniaProductionReceiptLine>)bo).DocObjectCodeEx;
            string itemCode = ((SboDocumentLine)bo.Lines[0]).ItemCode;

            // If Production Order must be created, TordeniaProductionOrder is not created yet  or more lines are there, ItemCode will be empty
            if (string.IsNullOrEmpty(itemCode) && (int)((SboDocumentLine)bo.Lines[0]).BaseType == (int)SboBoObjectTypes.oProductionOrders)
            {
                // The production order referenced by the first line supplies the item code, for
                // example a receipt line with no item whose base entry points at an order for a
                // finished good.
                int baseEntry = ((SboDocumentLine)bo.Lines[0]).BaseEntry;
                using (var rs = GetQueryGetProductionOrderOnBaseEntryAndBaseObjectType(baseEntry))
                {
                    itemCode = rs.GetTypedValue<string>("ItemCode");
                }
            }
            else
            {
                // This branch also runs when the item code is filled in, so the line scan can
                // replace that first-line code.
                itemCode = GetFirstNonLogisticCarrierItemCode(bo, allConnectionProvider.IsLogisticCarrier, itemCode);
            }

            // Must run before base.AddBO, because the series has to be on the document when it is
            // saved.
            SetDocumentSeriesIfNeeded(bo, generalProvider.GetDocumentSeries, docObjectCode, itemCode);

            return base.AddBO(bo);
        }

        /// <summary>
        /// Returns an open recordset of receipts tied to the given production order entry; the
        /// caller owns it and must dispose it.
        /// </summary>
        public ISboRecordset GetProductionReceiptsForProductionOrder(int productionOrderDocEntry)
        {
            string sql = SboCommands.GetQueryGetProductionReceiptsForProductionOrder(productionOrderDocEntry, Connection.DbCultureInfo);
            return SboRecordsetHelper.RunQuery(s_log, sql, Connection);
        }

        /// <summary>
        /// Despite its name, only the base entry is passed to the query. Callers read the ItemCode
        /// column and dispose the recordset.
        /// </summary>
        public ISboRecordset GetQueryGetProductionOrderOnBaseEntryAndBaseObjectType(int baseEntry)
        {
            string sql = SboCommands.GetQueryGetProductionOrderOnBaseEntry(baseEntry, Connection.DbCultureInfo);
            return SboRecordsetHelper.RunQuery(s_log, sql, Connection);
        }

        /// <summary>
        /// Builds a new business object from the document info and sends it through the typed
        /// AddBO, so series selection also applies to this path. The temporary object is disposed
        /// once the add returns or throws.
        /// </summary>
        public string AddBO(DocumentInfo bo)
        {
            using (TordeniaProductionReceipt newBO = GetNewBO())
            {
                DocumentInfoHelper.ConvertDocumentInfoToNewBO(bo, newBO, this);
                
                return AddBO(newBO);
            }
        }

        /// <summary>
        /// Convenience overload that throws away the serial number map produced by the full
        /// conversion.
        /// </summary>
        public TordeniaXmlProductionReceipt ConvertDocumentInfoToTordeniaBOM(DocumentInfo receiptDocInfo)
        {
            TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> dummy;
            return ConvertDocumentInfoToTordeniaBOM(receiptDocInfo, out dummy);
        }

        /// <summary>
        /// Fills a fresh XML receipt with one added document row. Serial numbers per line number
        /// come back through the out parameter, and the reasons map from the helper is discarded.
        /// </summary>
        public TordeniaXmlProductionReceipt ConvertDocumentInfoToTordeniaBOM(DocumentInfo receiptDocInfo, out TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> listOfSerialNumbersByLineNum)
        {
            listOfSerialNumbersByLineNum = null;

            TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>> listOfReasons;

            TordeniaXmlProductionReceipt doc = new TordeniaXmlProductionReceipt();
            TordeniaBOMBODocumentRow newDoc = doc.GetNewAddedDocument();

            // Header, lines, batch and serial tables of the same XML object are filled together in
            // a single call.
            DocumentInfoHelper.ConvertDocumentInfoToNewStructure(receiptDocInfo, newDoc, doc.BO.Document_Lines, doc.BO.BatchNumbers, doc.BO.SerialNumbers, Connection, null, false, doc.BO.AdmInfo.Object, out listOfSerialNumbersByLineNum, out listOfReasons);

            return doc;
        }

        /// <summary>
        /// Returns a new goods receipt export handler, or null when no handler type could be
        /// resolved; Export treats null as nothing to export.
        /// </summary>
        private static ISboGoodsReceiptInterface GetSboGoodsReceiptInterface(TordeniaDbConnection conn)
        {
            // Double-checked locking: the unlocked test skips the lock once the type is cached,
            // and the second test inside the lock stops two threads from resolving it twice.
            if (s_sboGoodsReceiptInterface == null)
            {
                lock (s_log)
                {
                    if (s_sboGoodsReceiptInterface == null)
                    {
                        TordeniaPropertyProvider propertyProvider = new TordeniaPropertyProvider(conn);
                        // The property names the extension record whose Type string gives the
                        // handler class.
                        TordeniaProperty property = propertyProvider.GetBO("ISBOGR");

                        TordeniaExtensionProvider extendProvider = new TordeniaExtensionProvider(conn);
                        using (TordeniaExtension extend = extendProvider.GetBO(property.ExtensionCode))
                        {
                            if (extend != null)
                            {
                                string type = extend.Type;
                                // The false argument makes the resolver return null instead of
                                // throwing, which the log line below relies on.
                                s_sboGoodsReceiptInterface = TypeResolver.GetType(type, false);

                                if (s_sboGoodsReceiptInterface == null)
                                {
                                    s_log.ErrorFormat("Interfacing extension - The extension of type '{0}' can NOT be found.", type);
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

            // Each call gets a new handler instance of the cached type, so handler state is not
            // shared between exports.
            return s_sboGoodsReceiptInterface != null ? (ISboGoodsReceiptInterface)Activator.CreateInstance(s_sboGoodsReceiptInterface) : null;
        }

        /// <summary>
        /// Same resolve-and-cache pattern as the goods receipt getter, with a different property
        /// key and its own cache field.
        /// </summary>
        private static ISboProductionReceiptInterface GetSboProductionReceiptInterface(TordeniaDbConnection conn)
        {
            if (s_sboProductionReceiptInterface == null)
            {
                lock (s_log)
                {
                    if (s_sboProductionReceiptInterface == null)
                    {
                        TordeniaPropertyProvider propertyProvider = new TordeniaPropertyProvider(conn);
                        TordeniaProperty property = propertyProvider.GetBO("ISBOPRDR");

                        TordeniaExtensionProvider extendProvider = new TordeniaExtensionProvider(conn);
                        using (TordeniaExtension extend = extendProvider.GetBO(property.ExtensionCode))
                        {
                            if (extend != null)
                            {
                                string type = extend.Type;
                                s_sboProductionReceiptInterface = TypeResolver.GetType(type, false);

                                if (s_sboProductionReceiptInterface == null)
                                {
                                    s_log.ErrorFormat("Interfacing extension - The extension of type '{0}' can NOT be found.", type);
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

            // Instantiates the cached type with no null check, so a failed lookup makes this call
            // throw; ImportProductionReceipt catches that in its outer handler.
            return (ISboProductionReceiptInterface)Activator.CreateInstance(s_sboProductionReceiptInterface);
        }

        /// <summary>
        /// Runs in three transactions: create or reload the monitor record, produce and write the
        /// file, then save or delete the record. Only the monitor object is shared between them.
        /// </summary>
        public void Export(int docEntry, int? intfLogDocEntry, TordeniaDbConnection conn)
        {
            TordeniaInterfaceMonitorProvider intfMonProv = new TordeniaInterfaceMonitorProvider(conn);
            TordeniaInterfaceMonitor intfMon = null;

            // Without a log entry a new monitor record is created for this document. With one, the
            // existing record is reloaded and its retry count raised; that increment is saved by
            // the final update.
            conn.InvokeMethodInTransactionWithRetries((TordeniaDbConnection c, object[] parameters) =>
            {
                if (!intfLogDocEntry.HasValue)
                {
                    intfMon = intfMonProv.GetNewBO();
                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.New;
                    intfMon.Direction = TordeniaInterfaceMonitorDirection.Export;
                    intfMon.InterfaceTypeCode = TordeniaInterfaceTypeCodes.GOODS_RECEIPT;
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

            // Becomes false when no handler exists or the handler reports nothing to export. The
            // final step then deletes the monitor record instead of saving it.
            bool doExportDocument = true;

            // Failures here are caught and recorded on the monitor, so the transaction still
            // returns true and the final save runs.
            conn.InvokeMethodInTransactionWithRetries((TordeniaDbConnection connInDelegate, object[] parameters) =>
            {
                try
                {
                    string exportPath = null;
                    TordeniaConfigProvider config = new TordeniaConfigProvider(connInDelegate);
                    TordeniaConfig conf = config.GetBO("IM_O_PTH");
                    IConvertor conv = new TordeniaConvertorProvider(connInDelegate).GetConvertor(conf.ConvertorCode);
                    // The configured value is run through its convertor before being used as the
                    // output folder.
                    exportPath = Convert.ToString(conv.ConvertStringToObject(conf.ConfigValue));

                    ISboGoodsReceiptInterface gr = GetSboGoodsReceiptInterface(connInDelegate);
                    string fileName;
                    byte[] content;

                    // The handler returns both the file bytes and a proposed file name.
                    if (gr != null && gr.Export(docEntry, out content, out fileName, connInDelegate))
                    {
                        // The first name is stored on the monitor. On a retry the stored name
                        // wins, so every attempt targets the same file.
                        if (string.IsNullOrEmpty(intfMon.FileName))
                        {
                            intfMon.FileName = fileName;
                        }
                        else
                        {
                            fileName = intfMon.FileName;
                        }

                        // The output folder is created on demand so the first export does not fail
                        // on a missing directory.
                        if (!Directory.Exists(exportPath))
                        {
                            Directory.CreateDirectory(exportPath);
                        }

                        string filePath = Path.Combine(exportPath, fileName);

                        // An existing file is never overwritten, so a retry after a successful
                        // write leaves the earlier file in place.
                        if (!File.Exists(filePath))
                        {
                            // Writing to a .tmp name and then renaming means a reader polling the
                            // folder never sees a partly written file.
                            File.WriteAllBytes(filePath + ".tmp", content);
                            File.Move(filePath + ".tmp", filePath);
                        }
                    }
                    else
                    {
                        // Status and log line are still set below, but the record is deleted
                        // afterwards.
                        doExportDocument = false;
                    }

                    // Reached on success and when nothing was exported; the monitor gets a new
                    // line stamped with the current local time.
                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;

                    TordeniaInterfaceMonitorLine newLine = intfMonProv.GetNewAddedLine(intfMon, true);
                    newLine.CreateDateTime = DateTime.Now;
                    newLine.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;
                }
                catch (Exception ex)
                {
                    // The exception is logged, and its message is also kept on the monitor line so
                    // it shows without the log.
                    s_log.Error("", ex);

                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Error;

                    TordeniaInterfaceMonitorLine newLine = intfMonProv.GetNewAddedLine(intfMon, true);
                    newLine.CreateDateTime = DateTime.Now;
                    newLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                    newLine.Message = ex.Message;
                }

                return true;
            });

            // Persists the outcome from the previous step. This must run last because both
            // branches depend on doExportDocument and intfMon set earlier.
            conn.InvokeMethodInTransactionWithRetries((TordeniaDbConnection c, object[] e) =>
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
        /// Reads input, archive and error folders from configuration, then handles each file found
        /// by the handler, or a single earlier file when a log entry is given. Each file gets its
        /// own monitor record and its own transactions, so one bad file does not stop the rest.
        /// </summary>
        public void ImportProductionReceipt(int? intfLogDocEntry)
        {
            string errorPath;
            ISboProductionReceiptInterface intf;
            string archivePath;

            try
            {
                TordeniaConfigProvider config = new TordeniaConfigProvider(Connection);
                TordeniaConfig conf = config.GetBO("IM_I_PTH");
                IConvertor conv = new TordeniaConvertorProvider(Connection).GetConvertor(conf.ConvertorCode);
                // All three paths are converted with the convertor of the input path setting.
                string path = Convert.ToString(conv.ConvertStringToObject(conf.ConfigValue));

                conf = config.GetBO("IM_I_A_P");
                archivePath = Convert.ToString(conv.ConvertStringToObject(conf.ConfigValue));

                conf = config.GetBO("IM_I_E_P");
                errorPath = Convert.ToString(conv.ConvertStringToObject(conf.ConfigValue));

                // Creating the folders up front lets the handler list files and the moves below
                // succeed on a fresh installation.
                Directory.CreateDirectory(path);
                Directory.CreateDirectory(archivePath);
                Directory.CreateDirectory(errorPath);

                intf = GetSboProductionReceiptInterface(Connection);

                // On reprocessing, the placeholder name only drives one loop pass; the real file
                // is set from the monitor record inside the loop.
                string[] fileNames = intfLogDocEntry.HasValue ? new string[] { "REPROCESSING" } : intf.GetFiles(path);
                foreach (var fileName in fileNames)
                {
                    // A fresh provider and monitor per file keep each file's record separate.
                    TordeniaInterfaceMonitorProvider intfMonProv = new TordeniaInterfaceMonitorProvider(Connection);
                    TordeniaInterfaceMonitor intfMon = null;
                    FileInfo fi = new FileInfo(fileName);

                    Connection.InvokeMethodInTransactionWithRetries((TordeniaDbConnection c, object[] e) =>
                    {
                        if (!intfLogDocEntry.HasValue)
                        {
                            intfMon = intfMonProv.GetNewBO();
                            intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.New;
                            intfMon.Direction = TordeniaInterfaceMonitorDirection.Import;
                            intfMon.InterfaceTypeCode = "202.59";
                            intfMon.FileName = fi.Name;
                            intfMonProv.AddBO(intfMon);
                        }
                        else
                        {
                            intfMon = intfMonProv.GetBO(intfLogDocEntry.Value);
                            // Reprocessing reads the file that an earlier failure moved into the
                            // error folder, using the name stored on the monitor.
                            fi = new FileInfo(Path.Combine(errorPath, intfMon.FileName));
                            intfMon.NumberOfRetries++;
                        }

                        return true;
                    });

                    // The import, the status change and the move to the archive share one
                    // transaction, so a failed move fails the whole import.
                    try
                    {
                        Connection.InvokeMethodInTransactionWithRetries((TordeniaDbConnection connInDelegate, object[] parameters) =>
                        {
                            Validate.IsOfType(connInDelegate, "Connection", typeof(SboConnection));
                            var conn = (SboConnection)connInDelegate;

                            // The returned value is stored as the linked document entry. It is
                            // then used to look up the document number in OIGN.
                            int? logDocEntry = intf.ImportProductionReceipt(fi.FullName, conn);
                            // Set before the status, so the final step can read it even if later
                            // steps here throw and the error path runs.
                            intfMon.LinkedDocEntry = logDocEntry;

                            intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;

                            TordeniaInterfaceMonitorLine newLine = intfMonProv.GetNewAddedLine(intfMon, true);
                            newLine.CreateDateTime = DateTime.Now;
                            newLine.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;

                            // The file keeps its name in the archive folder. Because the move
                            // follows the import, a file whose import fails stays in place for the
                            // error handler to move.
                            string filepath = Path.Combine(archivePath, fi.Name);
                            if (File.Exists(fi.FullName))
                            {
                                File.Move(fi.FullName, filepath);
                            }
                            else
                            {
                                throw new FensanixException(FensanixErrors.FileNotFound(s_log, fi.FullName));
                            }

                            return true;
                        });
                    }
                    catch (Exception ex)
                    {
                        s_log.Error("", ex);

                        // Records the failure and moves the file to the error folder, which is
                        // where a later reprocessing call looks for it.
                        try
                        {
                            intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Error;

                            TordeniaInterfaceMonitorLine newLine = intfMonProv.GetNewAddedLine(intfMon, true);
                            newLine.CreateDateTime = DateTime.Now;
                            newLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                            // The error text comes from the base provider helper rather than
                            // straight from the exception message.
                            newLine.Message = SboProvider.GetErrorMessage(ex);

                            string filepath = Path.Combine(errorPath, fi.Name);
                            if (File.Exists(fi.FullName))
                            {
                                File.Move(fi.FullName, filepath);
                            }
                            else
                            {
                                throw new FensanixException(FensanixErrors.FileNotFound(s_log, fi.FullName));
                            }
                        }
                        catch (Exception ex2)
                        {
                            // Used when the move to the error folder fails; the monitor still gets
                            // an error line with that second exception's message.
                            s_log.Error("", ex2);

                            intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Error;

                            TordeniaInterfaceMonitorLine newLine = intfMonProv.GetNewAddedLine(intfMon, true);
                            newLine.CreateDateTime = DateTime.Now;
                            newLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                            newLine.Message = ex2.Message;
                        }
                    }

                    // Runs after success and failure alike, so the record is always saved with its
                    // latest status and lines.
                    Connection.InvokeMethodInTransactionWithRetries((TordeniaDbConnection connInDelegate, object[] parameters) =>
                    {
                        // Only a successful import sets the linked entry; the document number is
                        // then filled in when the row exists.
                        if (intfMon.LinkedDocEntry.HasValue)
                        {
                            var query = SboCommands.GetDocNumFromSboDocument("OIGN", intfMon.LinkedDocEntry.Value, connInDelegate.DbCultureInfo);

                            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, connInDelegate))
                            {
                                if (!rs.EoF)
                                {
                                    intfMon.LinkedDocNum = rs.GetTypedValue<int>("DocNum");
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
                // Catches setup failures such as missing configuration or an unresolved handler,
                // and failures that escape a file's own handlers. This ends the remaining loop and
                // is only logged.
                s_log.Error("", ex);
            }
        }

        /// <summary>
        /// Adds the XML receipt through AddBOXml, so series selection runs, and returns a reference
        /// to the new document. The reference is also added to the given list when that list is not
        /// null.
        /// </summary>
        public DocumentRef AddProductionReceipt(TordeniaXmlProductionReceipt prodReceipt,
            List<DocumentRef> prodReceiptDocRefs)
        {
            // AddBOXml returns the new document entry as a string, which is parsed here; a
            // non-numeric result would throw.
            int prodReceiptDocEntry = Convert.ToInt32(
                AddBOXml(
                    prodReceipt.BO.Head,
                    prodReceipt.BO.Document_Lines,
                    "59",
                    prodReceipt.Serialize
                    )
                );

            DocumentRef prodReceiptDocRef = new DocumentRef(SboObjectTypes.GoodsReceipt, prodReceiptDocEntry);
            prodReceiptDocRefs?.Add(prodReceiptDocRef);

            return prodReceiptDocRef;
        }

        /// <summary>
        /// Chooses the item code for series selection like the typed AddBO, then hands off to the
        /// base XML add. documentLines must hold at least one row.
        /// </summary>
        public override string AddBOXml(TordeniaBOMBODocumentRow document, List<TordeniaBOMBODocumentLinesRow> documentLines, string docObjectType, Func<string> serializeBO)
        {
            TordeniaGeneralProvider generalProvider = new TordeniaGeneralProvider(Connection);
            TordeniaItemAllConnectionsProvider allConnectionProvider = new TordeniaItemAllConnectionsProvider(Connection);

            string itemCode = documentLines[0].ItemCode;
            bool isItemCodeFetchedFromQuery = false;

            // The cast treats the stored base type as a business object type, so only production
            // order bases trigger the lookup.
            if (string.IsNullOrEmpty(itemCode) && (SboBoObjectTypes)documentLines[0].BaseType == SboBoObjectTypes.oProductionOrders)
            {
                int baseEntry = (int)documentLines[0].BaseEntry;
                using (var rs = GetQueryGetProductionOrderOnBaseEntryAndBaseObjectType(baseEntry))
                {
                    // An order that is not found leaves the flag false, so the line scan below
                    // still picks an item code.
                    if (!rs.EoF)
                    {
                        itemCode = rs.GetTypedValue<string>("ItemCode");
                        isItemCodeFetchedFromQuery = true;
                    }
                }
            }

            // Also runs when the first line already has an item code, so the line scan decides the
            // final code.
            if (!isItemCodeFetchedFromQuery)
            {
                itemCode = GetFirstNonLogisticCarrierItemCode(documentLines, allConnectionProvider.IsLogisticCarrier, itemCode);
            }

            // The series is written onto the header row before serialization so the saved XML
            // carries it.
            SetDocumentSeriesIfNeeded(document, generalProvider.GetDocumentSeries, docObjectType, itemCode);

            return base.AddBOXml(document, documentLines, docObjectType, serializeBO);
        }
    }
}
