/*
 * Imports supplier credit notes from files in a configured folder and exports existing credit
 * notes to files. A pluggable extension does the file-format work, and each run is logged as an
 * interface-monitor record with lines. On import, each file (or one logged file on a retry) gets
 * its monitor record committed first, then the extension's import runs in its own transaction, the
 * file moves to an archive or error folder, and a last transaction saves the outcome.
 * ImportPurchaseCreditNoteData turns line and sub-line data into XML document lines and adds the
 * whole credit note in one call. On export, the document is read through the BuildQuery texts and
 * handed to the extension, the returned bytes are written, and the monitor record is then updated
 * or deleted. The extension type is resolved from configuration once per process and cached in a
 * static field.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using SAPbobsCOM;

using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.DataObjects.Interfacing;
using Fensanix.Sbo.Logex.Data.Extensions.Interfacing;
using Fensanix.Sbo.Logex.Data.Utilities;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Credit-note provider that imports supplier credit notes through the configured extension and
    /// exports existing ones to a file. Each import or export run is recorded in the interface
    /// monitor.
    /// </summary>
    public class TordeniaPurchaseCreditNoteProvider : SboPurchaseCreditNoteProvider<TordeniaPurchaseCreditNote, TordeniaPurchaseCreditNoteLine>
    {
        /// <summary>
        /// Logger shared by every instance. GetSboPurchaseCreditNoteInterface also uses this object
        /// as its lock, so it must stay static and non-null.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// This constructor sets no connection itself. ImportPurchaseCreditNote and
        /// ImportPurchaseCreditNoteData read base.Connection, so the connection needs a value
        /// before either of them runs.
        /// </summary>
        public TordeniaPurchaseCreditNoteProvider()
            : base() { }

        /// <summary>
        /// Export uses the connection passed to it. This constructor supplies the connection that
        /// the two import methods use.
        /// </summary>
        public TordeniaPurchaseCreditNoteProvider(TordeniaDbConnection conn)
        {
            base.Connection = conn;
        }

        /// <summary>
        /// Adds the built XML credit note as one business object and returns a reference whose
        /// DocEntry is the new document's key. ImportPurchaseCreditNoteData reads only DocEntry
        /// from it.
        /// </summary>
        private DocumentRef AddPurchaseCreditNote(BusinessObjects.XmlSerializing.TordeniaXmlPurchaseCreditNote purchaseCreditNote)
        {
            // AddBOXml gets the header, the lines, the object type's enum name as text, and a
            // delegate that returns purchaseCreditNote.Serialize(). The XML is passed as a
            // delegate rather than as a ready string. The result is converted to int and used as
            // the new DocEntry.
            int docEntry = Convert.ToInt32(base.AddBOXml(purchaseCreditNote.BO.Head, purchaseCreditNote.BO.Document_Lines, SAPbobsCOM.BoObjectTypes.oPurchaseCreditNotes.ToString(), delegate { return purchaseCreditNote.Serialize(); }));
            return new DocumentRef(((int)SAPbobsCOM.BoObjectTypes.oPurchaseReturns).ToString(), docEntry);
        }

        /// <summary>
        /// Builds raw SELECT texts. Every identifier goes through SqlCommandHelper escaping, and
        /// every numeric value is formatted with the culture passed in, because the values are
        /// inlined as literals instead of being sent as parameters.
        /// </summary>
        private static class BuildQuery
        {
            /// <summary>
            /// One query for the export header: every ORPC column plus the address columns, the
            /// card's GLN and the contact's code and name, filtered to a single DocEntry.
            /// </summary>
            public static string GetSboPurchaseCreditNoteHeader(int docEntry, CultureInfo cultInfo)
            {
                System.Text.StringBuilder qry = new System.Text.StringBuilder();
                // ORPC.* brings in every header column, including any U_ user fields. Export
                // copies those fields into UserFields by their prefix.
                qry.AppendFormat("SELECT {0}.*", SqlCommandHelper.EscapeTableName("ORPC"));

                qry.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("RPC12", "StreetB"));
                qry.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("RPC12", "StreetS"));
                qry.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("RPC12", "StreetNoB"));
                qry.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("RPC12", "StreetNoS"));
                qry.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("RPC12", "CityB"));
                qry.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("RPC12", "CityS"));
                qry.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("RPC12", "ZipCodeB"));
                qry.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("RPC12", "ZipCodeS"));
                qry.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("RPC12", "CountryB"));
                qry.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("RPC12", "CountryS"));
                qry.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("RPC12", "GlbLocNumB"));
                qry.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("RPC12", "GlbLocNumS"));

                // The business partner's GLN. Export stores it as the document-level GLN, separate
                // from the ship-to and bill-to GLNs in RPC12.
                qry.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OCRD", "GlblLocNum"));

                qry.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OCPR", "CntctCode"));
                qry.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OCPR", "Name"));

                qry.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName("ORPC"));

                // An inner join, so a document whose CardCode has no OCRD row returns no row at
                // all.
                qry.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("OCRD"));
                qry.AppendFormat("\r\n ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OCRD", "CardCode"), SqlCommandHelper.EscapeTableColumnName("ORPC", "CardCode"));

                // LEFT JOINs keep the document when it has no RPC12 address row or no contact. The
                // address or contact columns then come back empty.
                qry.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("RPC12"));
                qry.AppendFormat("\r\n ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("RPC12", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("ORPC", "DocEntry"));

                qry.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("OCPR"));
                qry.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OCPR", "CntctCode"), SqlCommandHelper.EscapeTableColumnName("ORPC", "CntctCode"));

                // The key is inlined as a literal. For example, docEntry 312 gives WHERE
                // ORPC.DocEntry = 312 in the escaped form.
                qry.AppendFormat("\r\n WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("ORPC", "DocEntry"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultInfo));

                return qry.ToString();
            }

            /// <summary>
            /// Query for the export lines: every RPC1 column for the document, left-joined to a
            /// per-batch summary of allocated quantities that is built from the inventory log.
            /// </summary>
            public static string GetSboPurchaseCreditNoteLines(int docEntry, CultureInfo cultInfo)
            {
                System.Text.StringBuilder qry = new System.Text.StringBuilder();
                qry.AppendFormat("SELECT {0}.*", SqlCommandHelper.EscapeTableName("RPC1"));
                qry.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("batches", "DistNumber"));
                qry.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("batches", "ExpDate"));
                qry.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("batches", "AllocQty"));

                qry.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName("RPC1"));

                qry.Append("\r\n LEFT JOIN (");
                // The subquery joins log headers (OITL), log lines (ITL1) and batch master rows
                // (OBTN) to get the batch number, the expiry date and the quantity per document
                // line.
                qry.AppendFormat("\r\n    SELECT {0}", SqlCommandHelper.EscapeTableColumnName("OITL", "DocEntry"));
                qry.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OITL", "DocLine"));
                qry.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OITL", "DocType"));
                qry.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OBTN", "DistNumber"));
                qry.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OBTN", "ExpDate"));
                // The summed quantity is aliased as AllocQty, so the outer SELECT can read it as
                // batches.AllocQty.
                qry.AppendFormat(", SUM( {0} ) AS {1}", SqlCommandHelper.EscapeTableColumnName("ITL1", "AllocQty"), SqlCommandHelper.EscapeColumnName("AllocQty"));

                qry.AppendFormat("\r\n    FROM {0}", SqlCommandHelper.EscapeTableName("OITL"));

                qry.AppendFormat("\r\n    INNER JOIN {0}", SqlCommandHelper.EscapeTableName("ITL1"));
                qry.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("ITL1", "LogEntry"), SqlCommandHelper.EscapeTableColumnName("OITL", "LogEntry"));

                qry.AppendFormat("\r\n    INNER JOIN {0}", SqlCommandHelper.EscapeTableName("OBTN"));
                // Batch rows are matched on item code and system number together, so each log line
                // resolves to exactly the batch of its own item.
                qry.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OBTN", "ItemCode"), SqlCommandHelper.EscapeTableColumnName("ITL1", "ItemCode"));
                qry.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OBTN", "SysNumber"), SqlCommandHelper.EscapeTableColumnName("ITL1", "SysNumber"));

                // The subquery filters by DocEntry only. The outer ON clause matches DocType to
                // RPC1.ObjType, so log rows of other document types that share this DocEntry never
                // attach to these lines.
                qry.AppendFormat("\r\n    WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OITL", "DocEntry"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultInfo));
                // Only inventory-log entries with this StockEff value take part in the batch sums.
                qry.AppendFormat("\r\n AND {0} = 2", SqlCommandHelper.EscapeTableColumnName("OITL", "StockEff"));

                // Grouping per document, line, type, batch and expiry sums the log rows of each
                // batch. For example, batch A logged with 5 and -2 gives 3 and is kept, while
                // batch B logged with 4 and -4 gives 0 and is removed by HAVING.
                qry.AppendFormat("\r\n    GROUP BY {0}", SqlCommandHelper.EscapeTableName("DocEntry"));
                qry.AppendFormat(", {0}", SqlCommandHelper.EscapeTableName("DocLine"));
                qry.AppendFormat(", {0}", SqlCommandHelper.EscapeTableName("DocType"));
                qry.AppendFormat(", {0}", SqlCommandHelper.EscapeTableName("DistNumber"));
                qry.AppendFormat(", {0}", SqlCommandHelper.EscapeTableName("ExpDate"));
                // A batch whose allocated quantity nets to zero or less is dropped, so it never
                // shows up on the exported line.
                qry.AppendFormat(" HAVING SUM( {0} ) > 0", SqlCommandHelper.EscapeTableColumnName("ITL1", "AllocQty"));

                // A LEFT JOIN keeps lines without batches. A line with several batches yields one
                // row per batch.
                qry.AppendFormat("\r\n ) {0} ON {1} = {2}", SqlCommandHelper.EscapeTableName("batches"), SqlCommandHelper.EscapeTableColumnName("batches", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("RPC1", "DocEntry"));
                qry.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("batches", "DocLine"), SqlCommandHelper.EscapeTableColumnName("RPC1", "LineNum"));
                // DocLine is matched to LineNum and DocType to ObjType, so a batch row joins only
                // the line it was logged for.
                qry.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("batches", "DocType"), SqlCommandHelper.EscapeTableColumnName("RPC1", "ObjType"));

                // The outer filter selects the credit note's own lines. The subquery has already
                // been narrowed to the same DocEntry.
                qry.AppendFormat("\r\n WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("RPC1", "DocEntry"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultInfo));

                // Ordering by line keeps the exported lines in document order.
                qry.AppendFormat("\r\n ORDER BY {0}", SqlCommandHelper.EscapeTableColumnName("RPC1", "DocEntry"));
                qry.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("RPC1", "LineNum"));

                return qry.ToString();
            }

            /// <summary>
            /// Reads every column of one purchase-invoice line, found by the invoice's DocNum and
            /// line number. The join to OPCH is needed because lines hold only DocEntry. The caller
            /// reads NumPerMsr and DocEntry from the first row.
            /// </summary>
            public static string GetPurchaseInvoiceQuantityPerUom(int docNum, int lineNr, CultureInfo cultInfo)
            {
                System.Text.StringBuilder qry = new System.Text.StringBuilder();
                qry.AppendFormat("SELECT {0}.*", SqlCommandHelper.EscapeTableName("PCH1"));
                qry.AppendFormat("\r\nFROM {0}", SqlCommandHelper.EscapeTableName("PCH1"));
                qry.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("OPCH"));
                qry.AppendFormat("\r\n ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OPCH", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("PCH1", "DocEntry"));
                // The filter is on DocNum, not DocEntry, which lets callers pass the document
                // number they receive.
                qry.AppendFormat("\r\nWHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OPCH", "DocNum"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(docNum, cultInfo));
                qry.AppendFormat("\r\nAND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("PCH1", "LineNum"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(lineNr, cultInfo));

                return qry.ToString();
            }

            /// <summary>
            /// Same lookup as for invoices, applied to purchase-return lines (RPD1) through their
            /// header (ORPD), and again keyed by DocNum and LineNum.
            /// </summary>
            public static string GetPurchaseReturnQuantityPerUom(int docNum, int lineNr, CultureInfo cultInfo)
            {
                System.Text.StringBuilder qry = new System.Text.StringBuilder();
                qry.AppendFormat("SELECT {0}.*", SqlCommandHelper.EscapeTableName("RPD1"));
                qry.AppendFormat("\r\nFROM {0}", SqlCommandHelper.EscapeTableName("RPD1"));
                qry.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("ORPD"));
                qry.AppendFormat("\r\n ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("ORPD", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("RPD1", "DocEntry"));
                qry.AppendFormat("\r\nWHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("ORPD", "DocNum"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(docNum, cultInfo));
                qry.AppendFormat("\r\nAND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("RPD1", "LineNum"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(lineNr, cultInfo));

                return qry.ToString();
            }
        }

        /// <summary>
        /// Processes every file in the configured import folder, or, when intfLogDocEntry is given,
        /// reprocesses the single file that the monitor record names. Each file is handled in three
        /// steps: commit the monitor record, import through the extension in its own transaction
        /// and move the file, then save the outcome. A failure in one file's import is recorded on
        /// that file's record, and the loop goes on.
        /// </summary>
        public void ImportPurchaseCreditNote(int? intfLogDocEntry)
        {
            // An exception outside the per-file try, such as one from reading configuration or
            // from a monitor transaction, ends the whole run, leaves the remaining files
            // unprocessed and is only logged.
            try
            {
                TordeniaDbConnection conn = this.Connection;

                // IM_I_PTH holds the import folder. Its ConfigValue is turned into a path string
                // by the convertor that its ConvertorCode names.
                TordeniaConfig paramPath = new TordeniaConfigProvider(conn).GetBO("IM_I_PTH");
                // This convertor, resolved from the IM_I_PTH entry, is reused below for the
                // archive and error path values.
                IConvertor path = new TordeniaConvertorProvider(conn).GetConvertor(paramPath.ConvertorCode);
                string importPath = Convert.ToString(path.ConvertStringToObject(paramPath.ConfigValue));

                // paramPath is reused for IM_I_A_P (the archive folder) and then for IM_I_E_P (the
                // error folder).
                paramPath = new TordeniaConfigProvider(conn).GetBO("IM_I_A_P");
                string archivePath = Convert.ToString(path.ConvertStringToObject(paramPath.ConfigValue));

                paramPath = new TordeniaConfigProvider(conn).GetBO("IM_I_E_P");
                string errorPath = Convert.ToString(path.ConvertStringToObject(paramPath.ConfigValue));

                // The extension is resolved once for all files. If it comes back null, each file's
                // import call throws inside the per-file try, and that file is recorded as an
                // error and moved to the error folder.
                ISboPurchaseCreditNoteInterface intf = GetSboPurchaseCreditNoteInterface(conn);

                // CreateDirectory does nothing when a folder already exists. Creating all three
                // folders up front means the moves to archive and error have a destination.
                Directory.CreateDirectory(importPath);
                Directory.CreateDirectory(archivePath);
                Directory.CreateDirectory(errorPath);

                // A reprocessing run has no file to scan for, so one placeholder entry makes the
                // loop run exactly once. The real file is set inside the first transaction, from
                // the monitor record.
                var filesToProcess = intfLogDocEntry.HasValue ? new [] { "REPROCESSING" } : intf.GetFiles(importPath);
                foreach (string filePath in filesToProcess)
                {
                    // A new provider and a null monitor are set up per file, so no record carries
                    // over between iterations.
                    var intfMonProv = new TordeniaInterfaceMonitorProvider(conn);
                    TordeniaInterfaceMonitor intfMon = null;
                    // For a reprocessing run this is built from the placeholder name and is
                    // replaced inside the first transaction.
                    var fi = new FileInfo(filePath);
                    // This transaction commits before the import starts, so the monitor record
                    // exists and can be marked as an error even when the import itself fails.
                    conn.InvokeMethodInTransactionWithRetries(delegate(TordeniaDbConnection c, object[] e)
                    {
                        if (!intfLogDocEntry.HasValue)
                        {
                            intfMon = intfMonProv.GetNewBO();
                            intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.New;
                            intfMon.Direction = TordeniaInterfaceMonitorDirection.Import;
                            intfMon.InterfaceTypeCode = TordeniaInterfaceTypeCodes.PURCHASE_CREDIT_NOTE;
                            intfMon.FileName = fi.Name;
                            // The new record is stored with status New and the file name only. Its
                            // status and lines come later, from the final update.
                            intfMonProv.AddBO(intfMon);
                        }
                        else
                        {
                            intfMon = intfMonProv.GetBO(intfLogDocEntry.Value);
                            // A failed run has already moved its file into the error folder, so a
                            // retry reads the file from there, under the name stored in the log.
                            fi = new FileInfo(Path.Combine(errorPath, intfMon.FileName));
                            // The incremented count is persisted only by the final UpdateBO,
                            // together with the outcome of this retry.
                            intfMon.NumberOfRetries++;
                        }

                        return true;
                    });

                    // This flag becomes true only after the import transaction returns, so the
                    // catch can tell "credit note created but file handling failed" from "import
                    // failed".
                    bool imported = false;
                    try
                    {
                        // Stays null when the extension returns no DocEntry or when the delegate
                        // never completes.
                        int? linkedDocEntry = default(int?);

                        // The import runs in its own transaction. Only the returned DocEntry
                        // leaves the delegate, captured in linkedDocEntry.
                        base.Connection.InvokeMethodInTransactionWithRetries(delegate(TordeniaDbConnection connInDelegate, object[] parameters)
                        {
                            // Checks that the connection in the delegate is an SboConnection
                            // before the cast below, because the extension's import method takes
                            // the more specific type.
                            Validate.IsOfType(connInDelegate, "Connection", typeof(SboConnection));
                            SboConnection conn_ = (SboConnection)connInDelegate;

                            // The extension gets the file's full path. On a retry this is the copy
                            // in the error folder.
                            linkedDocEntry = intf.ImportPurchaseCreditNote(fi.FullName, conn_);

                            return true;
                        });
                        imported = true;

                        // Set only on success. When a reprocessed record fails again, it keeps the
                        // LinkedDocEntry it was loaded with.
                        intfMon.LinkedDocEntry = linkedDocEntry;

                        intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;
                        // The line is added to intfMon and saved along with it by the final
                        // UpdateBO.
                        TordeniaInterfaceMonitorLine line = intfMonProv.GetNewAddedLine(intfMon, true);
                        line.CreateDateTime = DateTime.Now;
                        line.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;

                        // The file moves to the archive only after the import succeeded. A missing
                        // file raises, and the catch below adds an error line; the entry stays
                        // Processed because the credit note was created.
                        string destFile = Path.Combine(archivePath, fi.Name);
                        // File.Move also throws when the archive already holds a file with the
                        // same name. That case goes to the catch as well, which then tries to move
                        // the file to the error folder.
                        if (File.Exists(fi.FullName)) { File.Move(fi.FullName, destFile); }
                        else { throw new FensanixException(FensanixErrors.FileNotFound(s_log, fi.FullName)); }
                    }
                    catch (Exception ex)
                    {
                        // The exception is logged with an empty message, and the error line below
                        // carries the readable text.
                        s_log.Error(string.Empty, ex);

                        // Moving the file or filling the log can fail too. The nested catch still
                        // adds an error line, this time with the second exception's message, so
                        // the run never stays InProgress.
                        try
                        {
                            // The status follows the imported flag. For example, an import that
                            // succeeded but whose archive move failed stays Processed and still
                            // gets an Error line.
                            intfMon.InterfaceStatus = imported ? TordeniaInterfaceMonitorStatus.Processed : TordeniaInterfaceMonitorStatus.Error;
                            TordeniaInterfaceMonitorLine lineError = intfMonProv.GetNewAddedLine(intfMon, true);
                            lineError.CreateDateTime = DateTime.Now;
                            lineError.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                            // The first error line takes its text from
                            // SboProvider.GetErrorMessage, while the nested catch below uses
                            // ex2.Message directly.
                            lineError.Message = SboProvider.GetErrorMessage(ex);

                            string destErrorFile = Path.Combine(errorPath, fi.Name);
                            // When the file is already gone, or the error folder already holds
                            // that name, the nested catch adds a second error line.
                            if (File.Exists(fi.FullName)) { File.Move(fi.FullName, destErrorFile); }
                            else { throw new FensanixException(FensanixErrors.FileNotFound(s_log, fi.FullName)); }
                        }
                        catch (Exception ex2)
                        {
                            s_log.Error(string.Empty, ex2);
                            // The status is recomputed here, so it holds even if the first attempt
                            // threw before setting it.
                            intfMon.InterfaceStatus = imported ? TordeniaInterfaceMonitorStatus.Processed : TordeniaInterfaceMonitorStatus.Error;
                            TordeniaInterfaceMonitorLine lineError = intfMonProv.GetNewAddedLine(intfMon, true);
                            lineError.CreateDateTime = DateTime.Now;
                            lineError.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                            lineError.Message = ex2.Message;
                        }
                    }

                    // The outcome is saved in a separate transaction after the file has moved. It
                    // runs on success and on error alike.
                    conn.InvokeMethodInTransactionWithRetries(delegate(TordeniaDbConnection connInDelegate, object[] parameters)
                    {
                        // LinkedDocEntry can come from this run or from the record loaded for a
                        // retry.
                        if (intfMon.LinkedDocEntry.HasValue)
                        {
                            // DocNum is looked up only when a document was created. If the query
                            // returns no row, LinkedDocNum keeps its previous value.
                            string cmd = SboCommands.GetQueryGetSalesCreditNote(intfMon.LinkedDocEntry.Value, connInDelegate.DbCultureInfo);

                            // The recordset is disposed after the single DocNum read.
                            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, cmd, connInDelegate))
                            {
                                if (!rs.EoF)
                                {
                                    intfMon.LinkedDocNum = rs.GetTypedValue<int>("DocNum");
                                }
                            }
                        }

                        // Writes status, lines, retry count and the linked document numbers in one
                        // call. The record was committed before the import, so there is always a
                        // row to update.
                        intfMonProv.UpdateBO(intfMon, false, false);

                        return true;
                    });
                }
            }
            catch (Exception ex)
            {
                // Logged only. Nothing is rethrown to the caller, so ImportPurchaseCreditNote
                // never throws.
                s_log.Error(string.Empty, ex);
            }
        }

        /// <summary>
        /// Caches the resolved extension type for every instance and connection. Once it is set,
        /// later configuration changes to ISBOPCN take effect only in a new process.
        /// </summary>
        private static Type s_sboPurchaseCreditNoteInterface = null;

        /// <summary>
        /// The extension type is resolved once per process, under a double-checked lock, and then
        /// reused. Each call still returns a fresh instance.
        /// </summary>
        private static ISboPurchaseCreditNoteInterface GetSboPurchaseCreditNoteInterface(TordeniaDbConnection conn)
        {
            // The first check skips the lock on every call after the type has been resolved.
            if (s_sboPurchaseCreditNoteInterface == null)
            {
                // The static logger serves as the lock object, so only one thread at a time loads
                // the extension configuration.
                lock (s_log)
                {
                    // The second check, inside the lock, stops a thread that waited on the lock
                    // from resolving the type again.
                    if (s_sboPurchaseCreditNoteInterface == null)
                    {
                        // The property ISBOPCN names the extension to use, through its
                        // ExtensionCode.
                        TordeniaProperty propMapExt = new TordeniaPropertyProvider(conn).GetBO("ISBOPCN");
                        // The extension record is disposed when the block ends. Only its Type
                        // string is kept.
                        using (TordeniaExtension ext = new TordeniaExtensionProvider(conn).GetBO(propMapExt.ExtensionCode))
                        {
                            if (ext != null)
                            {
                                // The stored type name is passed to TypeResolver with false as the
                                // second argument, and a null result is handled just below.
                                string typeName = ext.Type;
                                // When the type cannot be found, the field stays null and
                                // resolution is tried again on the next call.
                                // Activator.CreateInstance then throws ArgumentNullException,
                                // which the callers' catch blocks record.
                                s_sboPurchaseCreditNoteInterface = TypeResolver.GetType(typeName, false);
                                if (s_sboPurchaseCreditNoteInterface == null)
                                {
                                    s_log.ErrorFormat("Interfacing extension - The extension of type '{0}' can NOT be found.", typeName);
                                }
                            }
                            else
                            {
                                // With no extension configured, the field stays null and the
                                // method returns null. Import then records an error per file,
                                // while Export deletes its log record.
                                s_log.ErrorFormat("Interfacing extension - No extension is set");
                            }
                        }
                    }
                }
            }

            // A new extension instance is created for every call, so no state is shared between
            // runs.
            return s_sboPurchaseCreditNoteInterface != null ? (ISboPurchaseCreditNoteInterface)Activator.CreateInstance(s_sboPurchaseCreditNoteInterface) : null;
        }

        /// <summary>
        /// Builds one XML purchase credit note from the data passed in and adds it, returning the
        /// new DocEntry. Only lines based on an invoice or a return contribute, and each line's
        /// sub-lines each become a document line. All lookups run on base.Connection.
        /// </summary>
        public int ImportPurchaseCreditNoteData(SboPurchaseCreditNoteData purchaseCreditNoteData)
        {
            // These three maps start as null and are passed by ref to every
            // AddDocumentLineInfoToBOMBO call below.
            TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>> reasonInfoCollections = null;
            TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> newSerialNumberDetails = null;
            TordeniaDictionary<string, TordeniaBOMBODocumentLinesRow> originalBaseDocumentLines = null;
            BusinessObjects.XmlSerializing.TordeniaXmlPurchaseCreditNote purchaseCreditNote = new BusinessObjects.XmlSerializing.TordeniaXmlPurchaseCreditNote();

            // po is the single header of the XML document. The header fields and user fields below
            // are written onto it.
            var po = purchaseCreditNote.GetNewAddedDocument();

            //HEADER
            po.CardCode = purchaseCreditNoteData.CardCode;
            po.Comments = purchaseCreditNoteData.Comments;
            // The due date is stored in the XML as the text that TordeniaXmlBOHelper.DateAsString
            // produces.
            po.DocDueDate = TordeniaXmlBOHelper.DateAsString(purchaseCreditNoteData.DocDueDate);
            po.NumAtCard = purchaseCreditNoteData.NumAtCard;

            //User Fields
            foreach (string uf in purchaseCreditNoteData.UserFields.Keys)
            {
                // Null user-field values are skipped, so they never overwrite the document's
                // defaults.
                if (purchaseCreditNoteData.UserFields[uf] != null)
                {
                    po[uf] = purchaseCreditNoteData.UserFields[uf];
                }
            }

            // A line with an empty Lines collection adds nothing, because document lines are
            // produced only inside the sub-line loops.
            foreach (SboPurchaseCreditNoteLineData line in purchaseCreditNoteData.Lines)
            {
                DocumentLineInfo docLineInfo = new DocumentLineInfo();
                docLineInfo.WarehouseCode = line.WarehouseCode;
                docLineInfo.ItemCode = line.ItemCode;
                docLineInfo.Uom = line.Uom;

                docLineInfo.Quantity = line.Quantity;

                docLineInfo.UnitPrice = line.UnitPrice;
                // BaseEntry starts out as the base DocNum. The lookup below replaces it with the
                // real DocEntry when the base line is found.
                docLineInfo.BaseEntry = line.BaseDocNum;
                docLineInfo.BaseLine = line.BaseLine;
                // The integer BaseType is cast directly to SboLinkDocumentType.
                docLineInfo.BaseType = (SboLinkDocumentType)line.BaseType;

                TordeniaBOMBODocumentLinesRow newLine;

                // Only lines based on a purchase invoice or a purchase return are added. Lines
                // with any other BaseType add nothing to the credit note.
                if (line.BaseType == (int)SAPbobsCOM.BoObjectTypes.oPurchaseInvoices)
                {
                    // Example: BaseDocNum 1050 and BaseLine 2 find an invoice line with DocEntry
                    // 312 and NumPerMsr 6, which gives BaseEntry 312 and QuantityPerUom 6.0.
                    string cmd = BuildQuery.GetPurchaseInvoiceQuantityPerUom(line.BaseDocNum, line.BaseLine, base.Connection.DbCultureInfo);
                    ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, cmd, base.Connection, null);

                    if (!rs.EoF)
                    {
                        // NumPerMsr is the base line's quantity per unit of measure, and DocEntry
                        // that of the document its DocNum names. When no base line is found, 1.0
                        // is used, so quantities are taken as they stand.
                        docLineInfo.QuantityPerUom = rs.GetTypedValue<double>("NumPerMsr");
                        docLineInfo.BaseEntry = rs.GetTypedValue<int>("DocEntry");
                    }
                    else { docLineInfo.QuantityPerUom = 1.0; }

                    // Each sub-line, for example a batch or a pallet, becomes its own credit-note
                    // line. The shared DocumentLineInfo is overwritten per sub-line with its
                    // quantity, quality and location.
                    var initialLogUnitIdentKey = docLineInfo.LogisticUnitIdentKey;
                    // The key is reset to its starting value for each sub-line. Without that
                    // reset, a key found for one sub-line would carry over to the next sub-line
                    // when that one's SSCC is not found.
                    foreach (TordeniaDocumentLineData lineInfo in line.Lines)
                    {
                        // The sub-line's quantity replaces the value copied from line.Quantity, so
                        // each document line carries its own sub-line's amount.
                        docLineInfo.Quantity = lineInfo.Quantity;
                        docLineInfo.QualityStatusCode = lineInfo.QualityStatusCode;

                        docLineInfo.LogisticUnitIdentKey = initialLogUnitIdentKey;
                        // The SSCC is mapped to a logistic unit key. When no row is found, the key
                        // keeps the value it had before the sub-lines.
                        string cmdLuId = SboCommands.GetLuidbySSCC(lineInfo.SSCC, base.Connection.DbCultureInfo);

                        // Each SSCC costs one query per sub-line. The first matching row supplies
                        // LogUnitIdentKey.
                        ISboRecordset rsLuId = SboRecordsetHelper.RunQuery(s_log, cmdLuId, base.Connection, null);
                        if (!rsLuId.EoF)
                        {
                            docLineInfo.LogisticUnitIdentKey = rsLuId.GetTypedValue<int>("LogUnitIdentKey");
                        }

                        // Location and batch numbers are overwritten per sub-line. An empty value
                        // on a sub-line therefore replaces whatever the previous sub-line had set.
                        docLineInfo.StorageLocationCode = lineInfo.StorageLocationCode;
                        docLineInfo.BatchNumber1 = lineInfo.BatchNumber;
                        docLineInfo.BatchNumber2 = lineInfo.BatchNumber2;
                        // The date is cleared per sub-line, so an expiry date from the previous
                        // sub-line never reaches one that has none.
                        docLineInfo.BestBeforeDate = null;

                        if (lineInfo.ExpiryDate.HasValue)
                        {
                            // An expiry date of DateTime.MinValue, which formats as "00010101",
                            // stands for "no date" and is not passed on as a best-before date.
                            if (!lineInfo.ExpiryDate.Value.ToString("yyyyMMdd").Equals("00010101"))
                            {
                                docLineInfo.BestBeforeDate = lineInfo.ExpiryDate;
                            }
                        }

                        // The ref dictionaries are passed to every call, so serial, reason and
                        // base-line data build up across all lines of this document.
                        newLine = DocumentInfoHelper.AddDocumentLineInfoToBOMBO(
                            docLineInfo,
                            (int)purchaseCreditNote.BO.AdmInfo.Object,
                            purchaseCreditNote.BO.Document_Lines,
                            null,
                            null,
                            base.Connection,
                            null,
                            ref newSerialNumberDetails,
                            ref reasonInfoCollections,
                            ref originalBaseDocumentLines,
                            true);

                        //LINE User Fields
                        foreach (string uf in line.UserFields.Keys)
                        {
                            if (line.UserFields[uf] != null)
                            {
                                newLine.UserFields[uf] = line.UserFields[uf];
                            }
                        }
                    }
                }
                else if (line.BaseType == (int)SAPbobsCOM.BoObjectTypes.oPurchaseReturns)
                {
                    // The same lookup as for invoices, against purchase-return lines. On success,
                    // BaseEntry and QuantityPerUom are replaced just as above.
                    string cmd = BuildQuery.GetPurchaseReturnQuantityPerUom(line.BaseDocNum, line.BaseLine, base.Connection.DbCultureInfo);
                    ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, cmd, base.Connection, null);

                    if (!rs.EoF)
                    {
                        docLineInfo.QuantityPerUom = rs.GetTypedValue<double>("NumPerMsr");
                        docLineInfo.BaseEntry = rs.GetTypedValue<int>("DocEntry");
                    }
                    else { docLineInfo.QuantityPerUom = 1.0; }

                    // The return branch repeats the invoice branch's per-sub-line handling step by
                    // step, so a change to one usually needs the same change in the other.
                    var initialLogUnitIdentKey = docLineInfo.LogisticUnitIdentKey;
                    foreach (TordeniaDocumentLineData lineInfo in line.Lines)
                    {
                        docLineInfo.Quantity = lineInfo.Quantity;
                        docLineInfo.QualityStatusCode = lineInfo.QualityStatusCode;

                        docLineInfo.LogisticUnitIdentKey = initialLogUnitIdentKey;
                        string cmdLuId = SboCommands.GetLuidbySSCC(lineInfo.SSCC, base.Connection.DbCultureInfo);

                        ISboRecordset rsLuId = SboRecordsetHelper.RunQuery(s_log, cmdLuId, base.Connection, null);
                        if (!rsLuId.EoF)
                        {
                            docLineInfo.LogisticUnitIdentKey = rsLuId.GetTypedValue<int>("LogUnitIdentKey");
                        }

                        docLineInfo.StorageLocationCode = lineInfo.StorageLocationCode;
                        docLineInfo.BatchNumber1 = lineInfo.BatchNumber;
                        docLineInfo.BatchNumber2 = lineInfo.BatchNumber2;
                        docLineInfo.BestBeforeDate = null;

                        // Same rule as for invoice-based lines: an expiry date of
                        // DateTime.MinValue counts as no date.
                        if (lineInfo.ExpiryDate.HasValue)
                        {
                            if (!lineInfo.ExpiryDate.Value.ToString("yyyyMMdd").Equals("00010101"))
                            {
                                docLineInfo.BestBeforeDate = lineInfo.ExpiryDate;
                            }
                        }

                        // Same call as for invoice-based lines. The ref maps keep gathering data
                        // across both branches.
                        newLine = DocumentInfoHelper.AddDocumentLineInfoToBOMBO(
                            docLineInfo,
                            (int)purchaseCreditNote.BO.AdmInfo.Object,
                            purchaseCreditNote.BO.Document_Lines,
                            null,
                            null,
                            base.Connection,
                            null,
                            ref newSerialNumberDetails,
                            ref reasonInfoCollections,
                            ref originalBaseDocumentLines,
                            true);

                        //LINE User Fields
                        foreach (string uf in line.UserFields.Keys)
                        {
                            if (line.UserFields[uf] != null)
                            {
                                newLine.UserFields[uf] = line.UserFields[uf];
                            }
                        }
                    }
                }
            }

            // The document is created only after all lines are built. A failure here leaves no
            // partial credit note.
            DocumentRef newDocRef = AddPurchaseCreditNote(purchaseCreditNote);

            // Only the DocEntry part of the reference is returned to the caller.
            return newDocRef.DocEntry;
        }

        /// <summary>
        /// Exports one credit note to a file through the extension, logging the run in three
        /// transactions: create or load the monitor record, read the document and write the file,
        /// then save or delete the record. Errors in the middle step are recorded on the record and
        /// not thrown. When intfLogDocEntry is given, the existing record is reused and its retry
        /// count goes up.
        /// </summary>
        public void Export(int purchaseCreditNoteDocEntry, int? intfLogDocEntry, TordeniaDbConnection conn)
        {
            // The provider and intfMon are shared by all three delegates. intfMon is assigned in
            // the first delegate and read by the two that follow.
            var intfMonProv = new TordeniaInterfaceMonitorProvider(conn);
            TordeniaInterfaceMonitor intfMon = null;

            // The log is created and committed first; a rerun with intfLogDocEntry updates that
            // record.
            conn.InvokeMethodInTransactionWithRetries(delegate(TordeniaDbConnection c, object[] e)
            {
                if (!intfLogDocEntry.HasValue)
                {
                    intfMon = intfMonProv.GetNewBO();
                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.New;
                    intfMon.Direction = TordeniaInterfaceMonitorDirection.Export;
                    intfMon.InterfaceTypeCode = TordeniaInterfaceTypeCodes.PURCHASE_CREDIT_NOTE;
                    // The record is linked to the credit note before any export work, so even a
                    // failed export shows which document it was about.
                    intfMon.LinkedDocEntry = purchaseCreditNoteDocEntry;
                    intfMonProv.AddBO(intfMon);
                }
                else
                {
                    // On a retry the stored FileName is kept. The second step then reuses that
                    // name instead of the one the extension proposes.
                    intfMon = intfMonProv.GetBO(intfLogDocEntry.Value);
                    intfMon.NumberOfRetries++;
                }

                return true;
            });

            // Set to false when the extension declines to export. The log record is then deleted
            // rather than kept.
            bool doExportDocument = true;
            // The try sits inside the delegate, so any failure is recorded on intfMon and the
            // delegate still returns true.
            conn.InvokeMethodInTransactionWithRetries(delegate(TordeniaDbConnection connInDelegate, object[] parameters)
            {
                try
                {
                    // IM_O_PTH holds the export folder, converted by the convertor that its own
                    // ConvertorCode names.
                    TordeniaConfig paramPath = new TordeniaConfigProvider(connInDelegate).GetBO("IM_O_PTH");
                    IConvertor path = new TordeniaConvertorProvider(connInDelegate).GetConvertor(paramPath.ConvertorCode);
                    string exportPath = Convert.ToString(path.ConvertStringToObject(paramPath.ConfigValue));

                    SboPurchaseCreditNoteData purchaseCreditNoteData = new SboPurchaseCreditNoteData();

                    string cmd = BuildQuery.GetSboPurchaseCreditNoteHeader(purchaseCreditNoteDocEntry, connInDelegate.DbCultureInfo);

                    // The header query returns the credit note's single row, and the fields are
                    // read from it directly.
                    using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, cmd, connInDelegate))
                    {
                        purchaseCreditNoteData.DocEntry = rs.GetTypedValue<int>("DocEntry");
                        purchaseCreditNoteData.DocCur = rs.GetTypedValue<string>("DocCur");
                        purchaseCreditNoteData.DocNum = rs.GetTypedValue<int>("DocNum");
                        purchaseCreditNoteData.CardCode = rs.GetTypedValue<string>("CardCode");
                        purchaseCreditNoteData.CardName = rs.GetTypedValue<string>("CardName");
                        purchaseCreditNoteData.NumAtCard = rs.GetTypedValue<string>("NumAtCard");
                        purchaseCreditNoteData.DocDueDate = rs.GetTypedValue<DateTime>("DocDueDate");
                        purchaseCreditNoteData.DocDate = rs.GetTypedValue<DateTime>("DocDate");
                        purchaseCreditNoteData.Comments = rs.GetTypedValue<string>("Comments");
                        purchaseCreditNoteData.FederalTaxID = rs.GetTypedValue<string>("LicTradNum");
                        // The document GLN comes from the business partner (OCRD), not from the
                        // RPC12 address row.
                        purchaseCreditNoteData.GLN = rs.GetTypedValue<string>("GlblLocNum");
                        purchaseCreditNoteData.DocTotal = rs.GetTypedValue<double>("DocTotal");
                        purchaseCreditNoteData.VatSum = rs.GetTypedValue<double>("VatSum");
                        purchaseCreditNoteData.DiscSum = rs.GetTypedValue<double>("DiscSum");

                        // Ship-to and bill-to share the card code, contact and card name. Only the
                        // address columns differ, taken from the S and B fields.
                        purchaseCreditNoteData.ShipTo.CardCode = purchaseCreditNoteData.CardCode;
                        purchaseCreditNoteData.ShipTo.ContactName = rs.GetTypedValue<string>("Name");
                        purchaseCreditNoteData.ShipTo.CardName = rs.GetTypedValue<string>("CardName");
                        // Trim removes the separating space when the street number or the street
                        // is empty.
                        purchaseCreditNoteData.ShipTo.Street = string.Format("{0} {1}", rs.GetTypedValue<string>("StreetS"), rs.GetTypedValue<string>("StreetNoS")).Trim();
                        purchaseCreditNoteData.ShipTo.PostalCode = rs.GetTypedValue<string>("ZipCodeS");
                        purchaseCreditNoteData.ShipTo.City = rs.GetTypedValue<string>("CityS");
                        purchaseCreditNoteData.ShipTo.CountryCode = rs.GetTypedValue<string>("CountryS");
                        purchaseCreditNoteData.ShipTo.GLN = rs.GetTypedValue<string>("GlbLocNumS");

                        purchaseCreditNoteData.BillTo.CardCode = purchaseCreditNoteData.CardCode;
                        purchaseCreditNoteData.BillTo.ContactName = rs.GetTypedValue<string>("Name");
                        purchaseCreditNoteData.BillTo.CardName = rs.GetTypedValue<string>("CardName");
                        purchaseCreditNoteData.BillTo.Street = string.Format("{0} {1}", rs.GetTypedValue<string>("StreetB"), rs.GetTypedValue<string>("StreetNoB")).Trim();
                        purchaseCreditNoteData.BillTo.PostalCode = rs.GetTypedValue<string>("ZipCodeB");
                        purchaseCreditNoteData.BillTo.City = rs.GetTypedValue<string>("CityB");
                        purchaseCreditNoteData.BillTo.CountryCode = rs.GetTypedValue<string>("CountryB");
                        purchaseCreditNoteData.BillTo.GLN = rs.GetTypedValue<string>("GlbLocNumB");

                        //User Fields
                        for (int i = 0; i < rs.FieldCount; i++)
                        {
                            string fieldName = rs.GetFieldName(i);
                            if (fieldName.StartsWith("U_"))
                            {
                                purchaseCreditNoteData.UserFields.Add(fieldName, rs[i]);
                            }
                        }
                    }

                    // The line query can return more than one row per line, one for each batch row
                    // of the join.
                    cmd = BuildQuery.GetSboPurchaseCreditNoteLines(purchaseCreditNoteDocEntry, connInDelegate.DbCultureInfo);
                    using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, cmd, connInDelegate))
                    {
                        // The user-field column list is read once from the first row's schema. An
                        // empty result leaves Lines empty.
                        if (!rs.EoF)
                        {
                            List<string> lstUserFields = new List<string>();
                            for (int i = 0; i < rs.FieldCount; i++)
                            {
                                string fieldName = rs.GetFieldName(i);
                                if (fieldName.StartsWith("U_"))
                                {
                                    lstUserFields.Add(fieldName);
                                }
                            }

                            while (!rs.EoF)
                            {
                                SboPurchaseCreditNoteLineData line = new SboPurchaseCreditNoteLineData();
                                // Only line columns are read here. The batch columns in the query
                                // are not mapped onto the line data.
                                line.LineNr = rs.GetTypedValue<int>("LineNum");
                                line.ItemCode = rs.GetTypedValue<string>("ItemCode");
                                line.ItemDescr = rs.GetTypedValue<string>("Dscription");
                                line.Quantity = rs.GetTypedValue<double>("Quantity");
                                line.Uom = rs.GetTypedValue<string>("unitMsr");
                                line.UnitPrice = rs.GetTypedValue<double>("Price");
                                line.VatPct = rs.GetTypedValue<double>("VatPrcnt");
                                line.DiscPct = rs.GetTypedValue<double>("DiscPrcnt");
                                line.Currency = rs.GetTypedValue<string>("Currency");
                                line.LineTotal = rs.GetTypedValue<double>("LineTotal");
                                line.LineVat = rs.GetTypedValue<double>("LineVat");
                                line.PriceBeforeDiscount = rs.GetTypedValue<double>("PriceBefDi");
                                line.WarehouseCode = rs.GetTypedValue<string>("WhsCode");
                                // BaseEntry, BaseDocNum, BaseLine and BaseType go out as they are,
                                // so the file can refer back to the originating document.
                                line.BaseEntry = rs.GetTypedValue<int>("BaseEntry");
                                line.BaseDocNum = rs.GetTypedValue<int>("BaseDocNum");
                                line.BaseLine = rs.GetTypedValue<int>("BaseLine");
                                line.BaseType = rs.GetTypedValue<int>("BaseType");
                                line.BaseRef = rs.GetTypedValue<string>("BaseRef");

                                // Every row gets the same user-field list, taken from the schema
                                // read before the loop.
                                foreach (string uf in lstUserFields)
                                {
                                    line.UserFields.Add(uf, rs[uf]);
                                }

                                purchaseCreditNoteData.Lines.Add(line);

                                // Without MoveNext the loop would never reach EoF.
                                rs.MoveNext();
                            }
                        }
                    }

                    // Execute the export method of the interface extension
                    ISboPurchaseCreditNoteInterface intf = GetSboPurchaseCreditNoteInterface(connInDelegate);
                    // The extension may return false, for example when nothing needs to be
                    // exported for this document. That is not an error.
                    if (intf != null && intf.Export(purchaseCreditNoteData, out byte[] fileContents, out string fileNameToUse, connInDelegate))
                    {
                        // On the first run the file name is known only after the extension has
                        // run. On reprocessing the stored name is kept, so the same file is
                        // rewritten.
                        if (String.IsNullOrEmpty(intfMon.FileName))
                        {
                            intfMon.FileName = fileNameToUse; // we only know the filename after the extension has been called
                        }
                        else
                        {
                            fileNameToUse = intfMon.FileName; // at reprocessing existing filename is used
                        }

                        // The folder is created only when there is a file to write.
                        Directory.CreateDirectory(exportPath);

                        string exportFile = Path.Combine(exportPath, fileNameToUse);

                        // An existing export file is never overwritten. Writing to .tmp and then
                        // renaming means a reader of the folder never sees a half-written file.
                        if (!File.Exists(exportFile))
                        {
                            File.WriteAllBytes(exportFile + ".tmp", fileContents);
                            File.Move(exportFile + ".tmp", exportFile);
                        }
                    }
                    else
                    {
                        doExportDocument = false;
                    }

                    // Processed is set both when the file is written and when the extension
                    // declines. In the declined case the record is deleted afterwards, so that
                    // status is never saved.
                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;
                    TordeniaInterfaceMonitorLine lineDone = intfMonProv.GetNewAddedLine(intfMon, true);
                    lineDone.CreateDateTime = DateTime.Now;
                    lineDone.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;
                }
                catch (Exception ex)
                {
                    s_log.Error(string.Empty, ex);
                    // A failure keeps doExportDocument true, so the record is saved with status
                    // Error and an error line.
                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Error;
                    TordeniaInterfaceMonitorLine lineError = intfMonProv.GetNewAddedLine(intfMon, true);
                    lineError.CreateDateTime = DateTime.Now;
                    lineError.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                    // Only ex.Message is stored on the line here. The full exception goes to the
                    // log.
                    lineError.Message = ex.Message;
                }

                return true;
            });

            // The third transaction runs after the file work, whatever its outcome was.
            conn.InvokeMethodInTransactionWithRetries(delegate(TordeniaDbConnection c, object[] e)
            {
                // A declined export leaves no trace in the monitor. An exported or failed one is
                // saved with its new line.
                if (doExportDocument)
                {
                    intfMonProv.UpdateBO(intfMon, false, false);
                }
                else
                {
                    // A declined export removes the record created in the first transaction, or
                    // the one loaded for a retry.
                    intfMonProv.DeleteBO(intfMon);
                }
                return true;
            });
        }
    }
}
