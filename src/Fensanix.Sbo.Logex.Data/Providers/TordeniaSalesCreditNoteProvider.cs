/*
 * Imports and exports sales credit notes through an interface type that is resolved at run time
 * from configuration, and records attempts on interface monitor documents. On import,
 * ImportSalesCreditNote reads the import, archive and error folders from configuration, lets the
 * interface process each file in its own transaction, and then moves the file to the archive or
 * error folder. ImportSalesCreditNoteData turns one credit note's data into header and line rows
 * and adds it. Export reads a stored credit note through BuildQuery, hands the data to the
 * interface and writes the returned bytes to the export folder. The resolved interface type is
 * cached in a static field shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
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
using Fensanix.Sbo.Logex.Data.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;


namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Specialises the generic sales credit note provider for the Tordenia document and line types.
    /// Every public method works through the inherited Connection or a connection passed in, and
    /// the parameterless constructor leaves Connection for the caller to set.
    /// </summary>
    public class TordeniaSalesCreditNoteProvider : SboSalesCreditNoteProvider<TordeniaSalesCreditNote, TordeniaSalesCreditNoteLine>
    {
        #region fields

        /// <summary>
        /// Interface type resolved from the configured extension, shared by every provider instance
        /// in the process. It stays null until a lookup succeeds, and a failed lookup leaves it
        /// null, so later calls try the lookup again.
        /// </summary>
        private static Type s_sboSalesCreditNoteInterface = null;

        /// <summary>
        /// Class logger. GetSboSalesCreditNoteInterface also locks on it, because it is a static
        /// readonly object that every instance sees.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion fields

        #region constructors

        /// <summary>
        /// Leaves Connection unset; it must be assigned before calling a method that reads
        /// this.Connection, such as ImportSalesCreditNote or ImportSalesCreditNoteData.
        /// </summary>
        public TordeniaSalesCreditNoteProvider() { }

        public TordeniaSalesCreditNoteProvider(TordeniaDbConnection conn)
        {
            this.Connection = conn;
        }

        #endregion constructors

        #region private methods

        /// <summary>
        /// Adds the credit note through the base AddBOXml, passing the header row, the line rows,
        /// the credit note object type name and the note's Serialize method. The value AddBOXml
        /// returns is converted to the new DocEntry, which is paired in the returned reference with
        /// the numeric credit note object type written as a string. ImportSalesCreditNoteData reads
        /// only the DocEntry.
        /// </summary>
        private DocumentRef AddSalesCreditNote(TordeniaXmlSalesCreditNote salesCreditNote)
        {
            int docEntry = Convert.ToInt32(this.AddBOXml(salesCreditNote.BO.Head, salesCreditNote.BO.Document_Lines, SAPbobsCOM.BoObjectTypes.oCreditNotes.ToString(), salesCreditNote.Serialize));
            return new DocumentRef(((int)SAPbobsCOM.BoObjectTypes.oCreditNotes).ToString(), docEntry);
        }

        /// <summary>
        /// Returns a new instance of the configured interface type, or null when no extension is
        /// set or its type does not resolve. The Type is resolved once under a double-checked lock
        /// and cached in s_sboSalesCreditNoteInterface. Only the CreateInstance call runs on every
        /// call, so each caller gets its own object.
        /// </summary>
        private static ISboSalesCreditNoteInterface GetSboSalesCreditNoteInterface(TordeniaDbConnection conn)
        {
            // This unlocked check lets every call after a successful lookup skip the lock and the
            // database reads.
            if (s_sboSalesCreditNoteInterface == null)
            {
                lock (s_log)
                {
                    // Checked again inside the lock because another thread may have resolved the
                    // type between the first check and taking the lock; without it the lookup
                    // would run twice.
                    if (s_sboSalesCreditNoteInterface == null)
                    {
                        // The configured property's ExtensionCode selects which extension row
                        // holds the name of the interface type.
                        TordeniaProperty prop = (new TordeniaPropertyProvider(conn)).GetBO("ISBOSCN");

                        // The extension is disposed when the block ends. Only its Type string is
                        // kept, so nothing read from the extension is used after disposal.
                        using (TordeniaExtension extension = (new TordeniaExtensionProvider(conn)).GetBO(prop.ExtensionCode))
                        {
                            if (extension != null)
                            {
                                string extensionType = extension.Type;
                                // The result is checked for null next; a type name that does not
                                // resolve is logged, and the field stays null.
                                s_sboSalesCreditNoteInterface = TypeResolver.GetType(extensionType, false);
                                if (s_sboSalesCreditNoteInterface == null)
                                {
                                    s_log.ErrorFormat("Interfacing extension - The extension of type '{0}' can NOT be found.", extensionType);
                                }
                            }
                            else
                            {
                                // With no extension the field stays null, so this call returns
                                // null and the next call looks the extension up again.
                                s_log.ErrorFormat("Interfacing extension - No extension is set");
                            }
                        }
                    }
                }
            }
            // Activator needs a public parameterless constructor on the resolved type. The cast
            // throws InvalidCastException if the type does not implement
            // ISboSalesCreditNoteInterface.
            return s_sboSalesCreditNoteInterface != null ? (ISboSalesCreditNoteInterface)Activator.CreateInstance(s_sboSalesCreditNoteInterface) : null;
        }

        #endregion private methods

        #region public methods

        /// <summary>
        /// Processes every file the interface lists in the import folder or, when intfLogDocEntry
        /// is given, only the file recorded on that monitor, read from the error folder. Each file
        /// uses three transactions: one to create or load the monitor, one to import, and one to
        /// save the monitor, so the monitor survives an import that rolls back. Every exception is
        /// logged and swallowed, so the log and the monitor records are the caller's only signal of
        /// failure.
        /// </summary>
        public void ImportSalesCreditNote(int? intfLogDocEntry)
        {
            try
            {
                TordeniaDbConnection conn = this.Connection;
                TordeniaConfigProvider configProv = new TordeniaConfigProvider(conn);
                TordeniaConfig config = configProv.GetBO("IM_I_PTH");
                // The convertor turns the stored config text into a value, and Convert.ToString
                // makes that a path string. A null result becomes an empty string, which makes
                // CreateDirectory below throw and ends the run in the outer catch.
                IConvertor convertor = (new TordeniaConvertorProvider(conn)).GetConvertor(config.ConvertorCode);
                string importPath = Convert.ToString(convertor.ConvertStringToObject(config.ConfigValue));

                // The convertor fetched for the import path entry is reused here, so the archive
                // and error values go through that same convertor rather than their own.
                config = configProv.GetBO("IM_I_A_P");
                string archivePath = Convert.ToString(convertor.ConvertStringToObject(config.ConfigValue));

                config = configProv.GetBO("IM_I_E_P");
                string errorPath = Convert.ToString(convertor.ConvertStringToObject(config.ConfigValue));

                // Resolved once before the loop. If it comes back null and no log entry is given,
                // the GetFiles call below throws and the outer catch ends the run.
                ISboSalesCreditNoteInterface intf = GetSboSalesCreditNoteInterface(conn);

                // Creating all three folders first means the later File.Move calls into the
                // archive or error folder do not fail for a missing folder. CreateDirectory does
                // nothing when the folder already exists.
                Directory.CreateDirectory(importPath);
                Directory.CreateDirectory(archivePath);
                Directory.CreateDirectory(errorPath);
                // With a log entry the array holds one element, so the loop runs once. Its text is
                // not used as a path, because the first transaction replaces fi with the file
                // named on the monitor. Otherwise the interface decides which files in importPath
                // to process.
                string[] fileNames = intfLogDocEntry != null ? new string[] { "REPROCESSING" } : intf.GetFiles(importPath);

                foreach (string fileName in fileNames)
                {
                    // A new monitor provider and monitor are created for each file, so one file's
                    // monitor state does not reach the next.
                    TordeniaInterfaceMonitorProvider intfMonProv = new TordeniaInterfaceMonitorProvider(conn);
                    TordeniaInterfaceMonitor intfMon = null;

                    // When reprocessing, the transaction below reassigns this captured variable.
                    // Every later use, from the import call to the file moves, then sees the
                    // error-folder path.
                    FileInfo fi = new FileInfo(fileName);

                    // Runs in its own transaction so that the monitor row exists, or its retry
                    // count is raised, before the import starts. The raised NumberOfRetries is not
                    // saved here but by the UpdateBO in the last transaction.
                    conn.InvokeMethodInTransactionWithRetries((TordeniaDbConnection c, object[] e) =>
                    {
                        if (!intfLogDocEntry.HasValue)
                        {
                            // create and save interfacing monitor document
                            intfMon = intfMonProv.GetNewBO();
                            intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.New;
                            intfMon.Direction = TordeniaInterfaceMonitorDirection.Import;
                            intfMon.InterfaceTypeCode = TordeniaInterfaceTypeCodes.SALES_CREDIT_NOTE;
                            intfMon.FileName = fi.Name;
                            intfMonProv.AddBO(intfMon);
                        }
                        else
                        {
                            intfMon = intfMonProv.GetBO(intfLogDocEntry.Value);
                            // Reprocessed files are read from errorPath because a failed import
                            // moves the file there. For example, a monitor with FileName a.xml
                            // points at a.xml inside errorPath.
                            fi = new FileInfo(Path.Combine(errorPath, intfMon.FileName));
                            intfMon.NumberOfRetries++;
                        }
                        return true;
                    });
                    // Tells the catch whether the credit note was already added when a later step
                    // failed. It chooses between Processed and Error there.
                    bool imported = false;
                    try
                    {
                        // Assigned inside the delegate and read after it returns. It stays null if
                        // the interface returns null.
                        int? linkedDocEntry = null;
                        // The import runs in a transaction of its own, so a failure rolls back
                        // only this step and leaves the monitor from the previous transaction in
                        // place.
                        this.Connection.InvokeMethodInTransactionWithRetries((TordeniaDbConnection connInDelegate, object[] parameters) =>
                        {
                            // The interface works on an SboConnection, so the delegate's
                            // connection is checked before the cast below.
                            Validate.IsOfType(connInDelegate, "Connection", typeof(SboConnection));

                            SboConnection conn2 = (SboConnection)connInDelegate;
                            // The interface's int? result becomes the monitor's LinkedDocEntry,
                            // from which the last transaction reads the DocNum.
                            linkedDocEntry = intf.ImportSalesCreditNote(fi.FullName, conn2);
                            return true;
                        });
                        // Set right after the import transaction returns. Any exception from here
                        // on, such as a missing file at the archive move, is recorded while the
                        // status stays Processed.
                        imported = true;

                        intfMon.LinkedDocEntry = linkedDocEntry;
                        intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;
                        // The new history line is saved together with the monitor by the UpdateBO
                        // call at the end of the loop body.
                        var intfMonLine = intfMonProv.GetNewAddedLine(intfMon, true);
                        intfMonLine.CreateDateTime = DateTime.Now;
                        intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;

                        // move file to archive directory
                        string archivedFilePath = Path.Combine(archivePath, fi.Name);
                        // If the file is missing, this throws into the catch below. The record
                        // stays Processed because the credit note was added.
                        if (File.Exists(fi.FullName))
                        {
                            // File.Move also throws when a file of the same name already exists in
                            // the archive folder. That exception is handled like the missing-file
                            // case, with Processed kept.
                            File.Move(fi.FullName, archivedFilePath);
                        }
                        else
                        {
                            throw new FensanixException(FensanixErrors.FileNotFound(s_log, fi.FullName));
                        }
                    }
                    catch (Exception ex)
                    {
                        // The exception is logged with an empty message. The text the monitor
                        // records comes from SboProvider.GetErrorMessage below.
                        s_log.Error(String.Empty, ex);
                        try
                        {
                            // Set interface status to error and move file to Error dir
                            intfMon.InterfaceStatus = imported ? TordeniaInterfaceMonitorStatus.Processed : TordeniaInterfaceMonitorStatus.Error;
                            // An Error history line is added even when the status stays Processed,
                            // so the monitor shows both that the document exists and that a later
                            // step failed.
                            var intfMonErrLine = intfMonProv.GetNewAddedLine(intfMon, true);
                            intfMonErrLine.CreateDateTime = DateTime.Now;
                            intfMonErrLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                            intfMonErrLine.Message = SboProvider.GetErrorMessage(ex);
                            // The target is errorPath, which is the folder a later call with this
                            // monitor's DocEntry reads the file from.
                            string archivedFilePath = Path.Combine(errorPath, fi.Name);

                            // A missing file throws here, which the inner catch below records as a
                            // further Error line with the plain exception message.
                            if (File.Exists(fi.FullName))
                            {
                                File.Move(fi.FullName, archivedFilePath);
                            }
                            else
                            {
                                throw new FensanixException(FensanixErrors.FileNotFound(s_log, fi.FullName));
                            }
                        }
                        catch (Exception exIn)
                        {
                            // Reached when building the error line or moving the file fails. The
                            // status is set again and another error line records exIn.Message, so
                            // one attempt can leave two Error lines on the monitor.
                            s_log.Error(String.Empty, exIn);
                            intfMon.InterfaceStatus = imported ? TordeniaInterfaceMonitorStatus.Processed : TordeniaInterfaceMonitorStatus.Error;
                            var intfMonErrLine = intfMonProv.GetNewAddedLine(intfMon, true);
                            intfMonErrLine.CreateDateTime = DateTime.Now;
                            intfMonErrLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                            intfMonErrLine.Message = exIn.Message;
                        }
                    }

                    // Saves the monitor in a last transaction whatever happened above. It is the
                    // only place in the loop where changes made after the first transaction, such
                    // as status, retry count, LinkedDocEntry and new history lines, are written.
                    conn.InvokeMethodInTransactionWithRetries((TordeniaDbConnection connInDelegate, object[] parameters) =>
                    {
                        // try to resolve linked document at the end to ensure we linked the correct one
                        if (intfMon.LinkedDocEntry != null)
                        {
                            // The DocNum is read from the database by DocEntry. If no row is
                            // found, LinkedDocNum is left as it was.
                            string query = SboCommands.GetQueryGetSalesCreditNote(intfMon.LinkedDocEntry.Value, connInDelegate.DbCultureInfo);
                            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(TordeniaSalesCreditNoteProvider.s_log, query, connInDelegate, null))
                            {
                                if (!rs.EoF)
                                {
                                    intfMon.LinkedDocNum = rs.GetTypedValue<int>("DocNum");
                                }
                            }
                        }

                        // An exception here leaves the loop for the outer catch, so files later in
                        // the list are not processed in this call.
                        intfMonProv.UpdateBO(intfMon, false, false);
                        return true;
                    });
                }
            }
            catch (Exception ex)
            {
                // Catches configuration and setup failures as well as anything thrown by a last
                // per-file transaction. The method then returns normally.
                s_log.Error(String.Empty, ex);
            }
        }

        /// <summary>
        /// Builds an XML credit note from the data and adds it, returning the new DocEntry. The
        /// header takes card code, comments, due date, reference number and every non-null user
        /// field. The ship-to address is chosen by matching the business partner's addresses, and
        /// each line then becomes one or more document rows depending on its base document type. A
        /// missing ship-to match throws FensanixException before anything is added.
        /// </summary>
        public int ImportSalesCreditNoteData(SboSalesCreditNoteData salesCreditNoteData)
        {
            TordeniaXmlSalesCreditNote salesCreditNote = new TordeniaXmlSalesCreditNote();
            TordeniaBOMBODocumentRow docHeader = salesCreditNote.GetNewAddedDocument();
            docHeader.CardCode = salesCreditNoteData.CardCode;
            docHeader.Comments = salesCreditNoteData.Comments;
            docHeader.DocDueDate = TordeniaXmlBOHelper.DateAsString(salesCreditNoteData.DocDueDate);
            docHeader.NumAtCard = salesCreditNoteData.NumAtCard;
            // Null user-field values are skipped, so they never overwrite what the header row
            // holds for that key.
            foreach (string key in salesCreditNoteData.UserFields.Keys)
            {
                if (salesCreditNoteData.UserFields[key] != null)
                {
                    docHeader[key] = salesCreditNoteData.UserFields[key];
                }
            }

            // try to find address with the country, street, city and postal code in the data
            docHeader.ShipToCode = null;
            string query = SboCommands.GetQueryGetAddresses(docHeader.CardCode, "S", null, this.Connection.DbCultureInfo);
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, this.Connection, null))
            {
                // Holds the mismatch found for the last address examined; each non-matching
                // address overwrites it.
                FensanixError shipToError = null;
                // The first address whose country, street, city and zip code all equal the data,
                // ignoring case, wins and ends the loop. Fields are tested in that order and only
                // the first one that differs is recorded. Example: rows come back as A, which
                // differs only in city, then B, which differs only in country; no match is found
                // and the error names B's country, because B was examined last.
                while (!rs.EoF)
                {
                    // String.Compare treats two nulls as equal and a null as less than any string,
                    // so a null column matches only a null value in the data.
                    if (String.Compare(rs.GetTypedValue<string>("Country"), salesCreditNoteData.ShipTo.CountryCode, StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        shipToError = FensanixErrors.IncorrectCountryImportedShipToAddressFoundForBP(null, docHeader.CardCode, rs.GetTypedValue<string>("Country"), salesCreditNoteData.ShipTo.CountryCode);
                    }
                    else if (String.Compare(rs.GetTypedValue<string>("Street"), salesCreditNoteData.ShipTo.Street, StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        shipToError = FensanixErrors.IncorrectStreetImportedShipToAddressFoundForBP(null, docHeader.CardCode, rs.GetTypedValue<string>("Street"), salesCreditNoteData.ShipTo.Street);
                    }
                    else if (String.Compare(rs.GetTypedValue<string>("City"), salesCreditNoteData.ShipTo.City, StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        shipToError = FensanixErrors.IncorrectCityImportedShipToAddressFoundForBP(null, docHeader.CardCode, rs.GetTypedValue<string>("City"), salesCreditNoteData.ShipTo.City);
                    }
                    else if (String.Compare(rs.GetTypedValue<string>("ZipCode"), salesCreditNoteData.ShipTo.PostalCode, StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        shipToError = FensanixErrors.IncorrectZipCodeImportedShipToAddressFoundForBP(null, docHeader.CardCode, rs.GetTypedValue<string>("ZipCode"), salesCreditNoteData.ShipTo.PostalCode);
                    }
                    else
                    {
                        docHeader.ShipToCode = rs.GetTypedValue<string>("Address");
                        break;
                    }
                    rs.MoveNext();
                }
                // Reached with an empty ShipToCode when the partner has no addresses from this
                // query, when every address differed, or when the matching row's Address is empty.
                // The first case, and a match on the very first row, give the generic not-found
                // error. Otherwise the recorded mismatch is thrown.
                if (string.IsNullOrEmpty(docHeader.ShipToCode))
                {
                    if (shipToError == null)
                    {
                        throw new FensanixException(FensanixErrors.NoShipToAddressFoundForBP(s_log, docHeader.CardCode));
                    }
                    else
                    {
                        // The mismatch errors were built with a null logger, so this one is logged
                        // here before throwing. The not-found error above is given s_log directly.
                        s_log.Error(shipToError);
                        throw new FensanixException(shipToError);
                    }
                }
            }
            // Each interface line is handled by its BaseType: a sales invoice or a sales return
            // produces document rows, and a line of any other base type adds none.
            foreach (SboSalesCreditNoteLineData line in salesCreditNoteData.Lines)
            {
                // These three start null for every interface line and are passed by ref to
                // AddDocumentLineInfoToBOMBO. Whatever the helper stores in them is shared by all
                // rows added for this line but not across lines.
                TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>> reasons = null;
                TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> serialDetails = null;
                TordeniaDictionary<string, TordeniaBOMBODocumentLinesRow> oldDocRows = null;

                // Filled from the interface line. BaseEntry starts as the base DocNum and is
                // replaced by the base document's DocEntry when the queries below find the base
                // line.
                DocumentLineInfo lineInfo = new DocumentLineInfo
                {
                    WarehouseCode = line.WarehouseCode,
                    ItemCode = line.ItemCode,
                    Uom = line.Uom,
                    Quantity = line.Quantity,
                    UnitPrice = line.UnitPriceWithDiscount,
                    BaseEntry = line.BaseDocNum,
                    BaseLine = line.BaseLine,
                    BaseType = (SboLinkDocumentType)line.BaseType,
                };

                // QuantityPerUom is taken from the invoice line because the interface data does
                // not carry it, and so is the DocEntry of the invoice its DocNum names. It falls
                // back to 1 when the line is not found.
                if (line.BaseType == (int)SboLinkDocumentType.SalesInvoice)
                {
                    //get sales invoice item qualtity per uom, fensanix ui does not provide this value
                    string query2 = BuildQuery.GetSalesInvoiceQuantityPerUom(line.BaseDocNum, line.BaseLine, base.Connection.DbCultureInfo);
                    // When the query finds no row, BaseEntry keeps the DocNum copied from the
                    // line.
                    ISboRecordset rs2 = SboRecordsetHelper.RunQuery(s_log, query2, this.Connection, null);
                    if (!rs2.EoF)
                    {
                        lineInfo.QuantityPerUom = rs2.GetTypedValue<double>("NumPerMsr");
                        lineInfo.BaseEntry = rs2.GetTypedValue<int>("DocEntry");
                    }
                    else
                    {
                        lineInfo.QuantityPerUom = 1;
                    }

                    // Uses the invoice DocNum and line number, the same keys as the query above.
                    string query3 = BuildQuery.GetTordeniaLinesByInvoice(line.BaseDocNum, line.BaseLine, base.Connection.DbCultureInfo);
                    using (ISboRecordset rs3 = SboRecordsetHelper.RunQuery(s_log, query3, this.Connection, null))
                    {
                        // No pallet rows means one document row for the whole interface line, with
                        // no batch, location, quality status or logistic unit values set on
                        // lineInfo.
                        if (rs3.EoF)
                        {
                            // pallet management not used
                            TordeniaBOMBODocumentLinesRow newDocLine3 = DocumentInfoHelper.AddDocumentLineInfoToBOMBO(lineInfo, (int)salesCreditNote.BO.AdmInfo.Object, salesCreditNote.BO.Document_Lines, null, null, this.Connection, null,
                                                                                                         ref serialDetails, ref reasons, ref oldDocRows, true);
                            foreach (string key3 in line.UserFields.Keys)
                            {
                                if (line.UserFields[key3] != null)
                                {
                                    newDocLine3.UserFields[key3] = line.UserFields[key3];
                                }
                            }
                        }
                        else
                        {
                            //use pallet management lines
                            while (!rs3.EoF)
                            {
                                // Each pallet row adds its own document row. Every field the row
                                // supplies is overwritten on the shared lineInfo, so nothing
                                // carries over from the previous row. Quantity, price and base
                                // reference stay those of the interface line for every row.
                                lineInfo.BatchNumber1 = rs3.GetTypedValue<string>("BatchNumber");
                                lineInfo.BatchNumber2 = rs3.GetTypedValue<string>("InternalBatchNumber");
                                DateTime bestBefore = rs3.GetTypedValue<DateTime>("BestBeforeDate");
                                lineInfo.BestBeforeDate = null;
                                // A BestBeforeDate that formats as DateTime's default value,
                                // 0001-01-01, counts as no date and stays null.
                                if (bestBefore.ToString("yyyyMMdd") != "00010101")
                                {
                                    lineInfo.BestBeforeDate = bestBefore;
                                }
                                lineInfo.StorageLocationCode = rs3.GetTypedValue<string>("StorLocCode");
                                lineInfo.QualityStatusCode = rs3.GetTypedValue<string>("QualityStatusCode");
                                lineInfo.LogisticUnitIdentKey = rs3.GetTypedValue<int>("LogUnitIdentKey");

                                // Same helper call as in the no-pallet branch. It returns a row
                                // onto which the interface line's non-null user fields are copied.
                                TordeniaBOMBODocumentLinesRow newDocLine3 = DocumentInfoHelper.AddDocumentLineInfoToBOMBO(lineInfo, (int)salesCreditNote.BO.AdmInfo.Object, salesCreditNote.BO.Document_Lines, null, null, this.Connection, null,
                                                                                                         ref serialDetails, ref reasons, ref oldDocRows, true);
                                foreach (string key2 in line.UserFields.Keys)
                                {
                                    if (line.UserFields[key2] != null)
                                    {
                                        newDocLine3.UserFields[key2] = line.UserFields[key2];
                                    }
                                }
                                rs3.MoveNext();
                            }
                        }
                    }
                }
                // For returns, QuantityPerUom and the return's DocEntry come from the return line;
                // QuantityPerUom falls back to 1.
                if (line.BaseType == (int)SboLinkDocumentType.SalesReturn)
                {
                    // The return line is looked up by the return's DocNum and line number, as in
                    // the invoice branch. When no row is found, BaseEntry keeps the DocNum.
                    string salesRetQuery = BuildQuery.GetSalesReturnQuantityPerUom(line.BaseDocNum, line.BaseLine, base.Connection.DbCultureInfo);
                    ISboRecordset salesRetRs = SboRecordsetHelper.RunQuery(s_log, salesRetQuery, this.Connection, null);
                    if (!salesRetRs.EoF)
                    {
                        lineInfo.QuantityPerUom = salesRetRs.GetTypedValue<double>("NumPerMsr");
                        lineInfo.BaseEntry = salesRetRs.GetTypedValue<int>("DocEntry");
                    }
                    else
                    {
                        lineInfo.QuantityPerUom = 1;
                    }

                    // Saved before the loop so that a sub-line whose SSCC finds no logistic unit
                    // goes back to this value rather than keeping the key found for an earlier
                    // sub-line.
                    var initialLogUnitIdentKey = lineInfo.LogisticUnitIdentKey;
                    // One document row per sub-line; if line.Lines is empty, the return line adds
                    // no rows at all. Item, warehouse, unit of measure, price and base reference
                    // stay those of the parent line.
                    foreach (TordeniaDocumentLineData percheaseDocLine in line.Lines)
                    {
                        //this qunatity is different that line qunatity, because UI provides qty per PUn, not per Uom
                        lineInfo.Quantity = percheaseDocLine.Quantity;
                        lineInfo.QualityStatusCode = percheaseDocLine.QualityStatusCode;

                        // The logistic unit is looked up by SSCC. When no row is found, the key is
                        // reset to its initial value.
                        string logUnitIdKeyQuery = SboCommands.GetLuidbySSCC(percheaseDocLine.SSCC, base.Connection.DbCultureInfo);
                        ISboRecordset logUnitIdKeyRS = SboRecordsetHelper.RunQuery(s_log, logUnitIdKeyQuery, this.Connection, null);
                        if (!logUnitIdKeyRS.EoF)
                        {
                            lineInfo.LogisticUnitIdentKey = logUnitIdKeyRS.GetTypedValue<int>("LogUnitIdentKey");
                        }
                        else
                        {
                            lineInfo.LogisticUnitIdentKey = initialLogUnitIdentKey;
                        }
                        lineInfo.StorageLocationCode = percheaseDocLine.StorageLocationCode;
                        lineInfo.BatchNumber1 = percheaseDocLine.BatchNumber;
                        lineInfo.BatchNumber2 = percheaseDocLine.BatchNumber2;

                        // A null or default expiry date leaves the best-before date unset.
                        lineInfo.BestBeforeDate = null;
                        if (percheaseDocLine.ExpiryDate != null)
                        {
                            if (percheaseDocLine.ExpiryDate.Value.ToString("yyyyMMdd") != "00010101")
                            {
                                lineInfo.BestBeforeDate = percheaseDocLine.ExpiryDate;
                            }
                        }
                        // User fields come from the parent interface line, so every sub-line row
                        // gets the same values.
                        TordeniaBOMBODocumentLinesRow newDocLine2 = DocumentInfoHelper.AddDocumentLineInfoToBOMBO(lineInfo, (int)salesCreditNote.BO.AdmInfo.Object, salesCreditNote.BO.Document_Lines, null, null, this.Connection, null,
                                                                                                         ref serialDetails, ref reasons, ref oldDocRows, true);
                        foreach (string key3 in line.UserFields.Keys)
                        {
                            if (line.UserFields[key3] != null)
                            {
                                newDocLine2.UserFields[key3] = line.UserFields[key3];
                            }
                        }
                    }
                }
            }
            // Adding happens only after every line has been built, so an exception in any earlier
            // step leaves no credit note behind.
            return this.AddSalesCreditNote(salesCreditNote).DocEntry;
        }

        /// <summary>
        /// Exports one stored credit note through the configured interface and records the attempt
        /// on a monitor. Three transactions run in order: create or load the monitor, read the
        /// document and write the file, then save or delete the monitor. The monitor is deleted
        /// when no interface resolves or the interface declines the export; after an exception it
        /// is normally saved with Error status.
        /// </summary>
        public void Export(int salesCreditNoteDocEntry, int? intfLogDocEntry, TordeniaDbConnection conn)
        {
            TordeniaInterfaceMonitorProvider intfMonProv = new TordeniaInterfaceMonitorProvider(conn);
            TordeniaInterfaceMonitor intfMon = null;

            // The monitor is created or loaded in its own transaction, so the export step can
            // record status on it.
            conn.InvokeMethodInTransactionWithRetries((TordeniaDbConnection c, object[] e) =>
            {
                // With no log entry, a new monitor is added that is already linked to the credit
                // note. With one, the existing monitor is loaded and its retry count raised; that
                // count is saved only by the UpdateBO at the end.
                if (!intfLogDocEntry.HasValue)
                {
                    // create and save interfacing monitor document
                    intfMon = intfMonProv.GetNewBO();
                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.New;
                    intfMon.Direction = TordeniaInterfaceMonitorDirection.Export;
                    intfMon.InterfaceTypeCode = TordeniaInterfaceTypeCodes.SALES_CREDIT_NOTE;
                    intfMon.LinkedDocEntry = salesCreditNoteDocEntry;
                    intfMonProv.AddBO(intfMon);
                }
                else
                {
                    intfMon = intfMonProv.GetBO(intfLogDocEntry.Value);
                    intfMon.NumberOfRetries++;
                }
                return true;
            });

            // Cleared only when no interface resolves or the interface returns false. It decides
            // in the last transaction whether the monitor is updated or deleted.
            bool doExportDocument = true;
            conn.InvokeMethodInTransactionWithRetries((TordeniaDbConnection connInDelegate, object[] parameters) =>
            {
                // Exceptions are caught inside the delegate, which then returns true, so the
                // transaction wrapper does not see them and the failure is only recorded on the
                // monitor.
                try
                {
                    TordeniaConfigProvider configProv = new TordeniaConfigProvider(connInDelegate);
                    TordeniaConfig config = configProv.GetBO("IM_O_PTH");
                    var convertor = (new TordeniaConvertorProvider(connInDelegate)).GetConvertor(config.ConvertorCode);
                    // Used below to turn the NoInvtryMv column into a bool.
                    var boolConv = new SboBooleanConvertor();

                    string exportPath = Convert.ToString(convertor.ConvertStringToObject(config.ConfigValue));

                    SboSalesCreditNoteData salesCreditNoteData = new SboSalesCreditNoteData();
                    string salesCreditNoteSboQuery = BuildQuery.GetSboSalesCreditNoteHeader(salesCreditNoteDocEntry, connInDelegate.DbCultureInfo);
                    // Reads the header row for the DocEntry. Ship-to and bill-to parts come from
                    // the address columns with S and B suffixes that GetSboSalesCreditNoteHeader
                    // selects.
                    using (ISboRecordset rs = SboRecordsetHelper.RunQuery(TordeniaSalesCreditNoteProvider.s_log, salesCreditNoteSboQuery, connInDelegate, null))
                    {
                        salesCreditNoteData.DocEntry = rs.GetTypedValue<int>("DocEntry");
                        salesCreditNoteData.DocCur = rs.GetTypedValue<string>("DocCur");
                        salesCreditNoteData.DocNum = rs.GetTypedValue<int>("DocNum");
                        salesCreditNoteData.CardCode = rs.GetTypedValue<string>("CardCode");
                        salesCreditNoteData.CardName = rs.GetTypedValue<string>("CardName");
                        salesCreditNoteData.NumAtCard = rs.GetTypedValue<string>("NumAtCard");
                        salesCreditNoteData.DocDueDate = rs.GetTypedValue<DateTime>("DocDueDate");
                        salesCreditNoteData.DocDate = rs.GetTypedValue<DateTime>("DocDate");
                        salesCreditNoteData.Comments = rs.GetTypedValue<string>("Comments");
                        salesCreditNoteData.FederalTaxID = rs.GetTypedValue<string>("LicTradNum");
                        salesCreditNoteData.GLN = rs.GetTypedValue<string>("GlblLocNum");
                        salesCreditNoteData.DocTotal = rs.GetTypedValue<double>("DocTotal");
                        salesCreditNoteData.VatSum = rs.GetTypedValue<double>("VatSum");
                        salesCreditNoteData.DiscSum = rs.GetTypedValue<double>("DiscSum");

                        // Both addresses take the contact person's Name and the partner's
                        // CardName. The street is the street and street number joined by a space
                        // and trimmed, so Main with an empty number gives Main.
                        salesCreditNoteData.ShipTo.CardCode = salesCreditNoteData.CardCode;
                        salesCreditNoteData.ShipTo.ContactName = rs.GetTypedValue<string>("Name");
                        salesCreditNoteData.ShipTo.CardName = rs.GetTypedValue<string>("CardName");
                        salesCreditNoteData.ShipTo.Street = String.Format("{0} {1}", rs.GetTypedValue<string>("StreetS"), rs.GetTypedValue<string>("StreetNoS")).Trim();
                        salesCreditNoteData.ShipTo.PostalCode = rs.GetTypedValue<string>("ZipCodeS");
                        salesCreditNoteData.ShipTo.City = rs.GetTypedValue<string>("CityS");
                        salesCreditNoteData.ShipTo.CountryCode = rs.GetTypedValue<string>("CountryS");
                        salesCreditNoteData.ShipTo.GLN = rs.GetTypedValue<string>("GlbLocNumS");

                        salesCreditNoteData.BillTo.CardCode = salesCreditNoteData.CardCode;
                        salesCreditNoteData.BillTo.ContactName = rs.GetTypedValue<string>("Name");
                        salesCreditNoteData.BillTo.CardName = rs.GetTypedValue<string>("CardName");
                        salesCreditNoteData.BillTo.Street = String.Format("{0} {1}", rs.GetTypedValue<string>("StreetB"), rs.GetTypedValue<string>("StreetNoB")).Trim();
                        salesCreditNoteData.BillTo.PostalCode = rs.GetTypedValue<string>("ZipCodeB");
                        salesCreditNoteData.BillTo.City = rs.GetTypedValue<string>("CityB");
                        salesCreditNoteData.BillTo.CountryCode = rs.GetTypedValue<string>("CountryB");
                        salesCreditNoteData.BillTo.GLN = rs.GetTypedValue<string>("GlbLocNumB");

                        salesCreditNoteData.PaymentGroup = rs.GetTypedValue<string>("PymntGroup");

                        // Every header column whose name starts with U_ is copied by name and
                        // value into UserFields.
                        for (int headerColumn = 0; headerColumn < rs.FieldCount; headerColumn++)
                        {
                            string buffer = rs.GetFieldName(headerColumn);
                            if (buffer.StartsWith("U_"))
                            {
                                salesCreditNoteData.UserFields.Add(buffer, rs[headerColumn]);
                            }
                        }
                    }

                    salesCreditNoteSboQuery = BuildQuery.GetSboSalesCreditNoteLines(salesCreditNoteDocEntry, connInDelegate.DbCultureInfo);
                    using (ISboRecordset rs = SboRecordsetHelper.RunQuery(TordeniaSalesCreditNoteProvider.s_log, salesCreditNoteSboQuery, connInDelegate, null))
                    {
                        // The user-field column list is built once from the result's field names
                        // and reused for every row.
                        if (!rs.EoF)
                        {
                            List<string> detailColumnsAliases = new List<string>();
                            for (int detailColumn = 0; detailColumn < rs.FieldCount; detailColumn++)
                            {
                                string buffer = rs.GetFieldName(detailColumn);
                                if (buffer.StartsWith("U_"))
                                {
                                    detailColumnsAliases.Add(buffer);
                                }
                            }

                            // The lines query can return one row per line and batch, because its
                            // batch subquery groups by batch number and expiry date. Each row
                            // becomes its own line data, so a line with two batches is added twice
                            // with the same LineNr.
                            while (!rs.EoF)
                            {
                                SboSalesCreditNoteLineData salesCreditNoteLineData = new SboSalesCreditNoteLineData();
                                salesCreditNoteLineData.LineNr = rs.GetTypedValue<int>("LineNum");
                                salesCreditNoteLineData.ItemCode = rs.GetTypedValue<string>("ItemCode");
                                salesCreditNoteLineData.ItemDescr = rs.GetTypedValue<string>("Dscription");
                                salesCreditNoteLineData.Quantity = rs.GetTypedValue<double>("Quantity");
                                salesCreditNoteLineData.Uom = rs.GetTypedValue<string>("unitMsr");
                                salesCreditNoteLineData.VatPct = rs.GetTypedValue<double>("VatPrcnt");
                                salesCreditNoteLineData.DiscPct = rs.GetTypedValue<double>("DiscPrcnt");
                                salesCreditNoteLineData.Currency = rs.GetTypedValue<string>("Currency");
                                salesCreditNoteLineData.LineTotal = rs.GetTypedValue<double>("LineTotal");
                                salesCreditNoteLineData.LineVat = rs.GetTypedValue<double>("LineVat");
                                salesCreditNoteLineData.PriceBeforeDiscount = rs.GetTypedValue<double>("PriceBefDi");
                                salesCreditNoteLineData.UnitPriceWithDiscount = rs.GetTypedValue<double>("Price");
                                salesCreditNoteLineData.WarehouseCode = rs.GetTypedValue<string>("WhsCode");
                                salesCreditNoteLineData.BaseEntry = rs.GetTypedValue<int>("BaseEntry");
                                salesCreditNoteLineData.BaseDocNum = rs.GetTypedValue<int>("BaseDocNum");
                                salesCreditNoteLineData.BaseLine = rs.GetTypedValue<int>("BaseLine");
                                salesCreditNoteLineData.BaseType = rs.GetTypedValue<int>("BaseType");
                                salesCreditNoteLineData.BaseRef = rs.GetTypedValue<string>("BaseRef");
                                // This column is converted through SboBooleanConvertor and cast to
                                // bool, unlike the other columns, which are read with
                                // GetTypedValue.
                                salesCreditNoteLineData.NoInvtryMv = (bool)boolConv.ConvertColumnToBOProperty(rs["NoInvtryMv"]);

                                foreach (string item in detailColumnsAliases)
                                {
                                    salesCreditNoteLineData.UserFields.Add(item, rs[item]);
                                }
                                salesCreditNoteData.Lines.Add(salesCreditNoteLineData);
                                rs.MoveNext();
                            }
                        }
                    }

                    // Resolved inside the transaction with the delegate's connection. A null
                    // result skips the export and leads to the monitor being deleted.
                    ISboSalesCreditNoteInterface intf = GetSboSalesCreditNoteInterface(connInDelegate);
                    byte[] file = null;
                    string fileName;

                    if (intf != null && intf.Export(salesCreditNoteData, out file, out fileName, connInDelegate))
                    {
                        // On the first attempt the monitor takes the name the interface chose. On
                        // later attempts the stored name wins, so retries target the same file.
                        if (string.IsNullOrEmpty(intfMon.FileName))
                        {
                            intfMon.FileName = fileName;
                        }
                        else
                        {
                            fileName = intfMon.FileName;
                        }

                        Directory.CreateDirectory(exportPath);
                        string exportedFilePath = Path.Combine(exportPath, fileName); // set here interface specific path
                        // An existing file of that name is left untouched and the attempt still
                        // counts as Processed. Bytes go to the name with .tmp appended, so out.xml
                        // is first written as out.xml.tmp, and are then renamed; the final name
                        // appears only once the whole file is written.
                        if (!File.Exists(exportedFilePath))
                        {
                            File.WriteAllBytes(exportedFilePath + ".tmp", file);
                            File.Move(exportedFilePath + ".tmp", exportedFilePath);
                        }
                    }
                    else
                    {
                        doExportDocument = false;
                    }

                    //set processed interface monitor status
                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;
                    // Status is also Processed when the interface declined; that monitor is then
                    // deleted in the last transaction rather than saved.
                    var intfMonLine = intfMonProv.GetNewAddedLine(intfMon, true);
                    intfMonLine.CreateDateTime = DateTime.Now;
                    intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;
                }
                catch (Exception ex)
                {
                    // doExportDocument normally keeps the value it had before the failure, true,
                    // so the monitor is saved with this Error line.
                    s_log.Error(String.Empty, ex);
                    // set error interface monitor status
                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Error;
                    var intfMonLine = intfMonProv.GetNewAddedLine(intfMon, true);
                    intfMonLine.CreateDateTime = DateTime.Now;
                    intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                    intfMonLine.Message = ex.Message;
                }
                return true;
            });

            // Saving or deleting runs in its own transaction after the export transaction has
            // finished.
            conn.InvokeMethodInTransactionWithRetries((TordeniaDbConnection c, object[] e) =>
            {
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

        #endregion public methods

        #region private class BuildQuery
        /// <summary>
        /// Builds the SQL text this provider runs directly. Table and column names go through
        /// SqlCommandHelper escaping, and numeric arguments through FormatAndEscapeColumnValue with
        /// the connection's culture.
        /// </summary>
        private static class BuildQuery
        {
            /// <summary>
            /// Selects all credit note header columns plus bill-to and ship-to address parts, the
            /// partner's global location number, the contact person and the payment terms group
            /// name. The partner is an inner join, so a credit note whose card code has no partner
            /// row returns nothing. The address, contact and payment tables are left joins and give
            /// nulls when missing.
            /// </summary>
            internal static string GetSboSalesCreditNoteHeader(int docEntry, CultureInfo cultInfo)
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("SELECT {0}.*", SqlCommandHelper.EscapeTableName("ORIN"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("RIN12", "StreetB"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("RIN12", "StreetS"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("RIN12", "StreetNoB"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("RIN12", "StreetNoS"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("RIN12", "CityB"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("RIN12", "CityS"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("RIN12", "ZipCodeB"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("RIN12", "ZipCodeS"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("RIN12", "CountryB"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("RIN12", "CountryS"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("RIN12", "GlbLocNumB"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("RIN12", "GlbLocNumS"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OCRD", "GlblLocNum"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OCPR", "CntctCode"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OCPR", "Name"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OCTG", "PymntGroup"));
                sb.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName("ORIN"));
                sb.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("OCRD"));
                sb.AppendFormat("\r\n ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OCRD", "CardCode"), SqlCommandHelper.EscapeTableColumnName("ORIN", "CardCode"));
                sb.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("RIN12"));
                sb.AppendFormat("\r\n ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("RIN12", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("ORIN", "DocEntry"));
                sb.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("OCPR"));
                sb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OCPR", "CntctCode"), SqlCommandHelper.EscapeTableColumnName("ORIN", "CntctCode"));
                sb.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("OCTG"));
                sb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("ORIN", "GroupNum"), SqlCommandHelper.EscapeTableColumnName("OCTG", "GroupNum"));
                sb.AppendFormat("\r\n WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("ORIN", "DocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultInfo));
                return sb.ToString();
            }

            /// <summary>
            /// Selects all credit note line columns, left joined to a subquery over the inventory
            /// transaction log that sums allocated quantities per document, line, type, batch
            /// number and expiry date. The subquery keeps only rows with StockEff equal to 2 and
            /// groups with a positive sum. A line without batches yields one row with null batch
            /// columns, and a line with several yields one row per batch. Rows are ordered by
            /// DocEntry and LineNum.
            /// </summary>
            internal static string GetSboSalesCreditNoteLines(int docEntry, CultureInfo cultInfo)
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("SELECT {0}.*", SqlCommandHelper.EscapeTableName("RIN1"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("batches", "DistNumber"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("batches", "ExpDate"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("batches", "AllocQty"));
                sb.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName("RIN1"));
                sb.Append("\r\n LEFT JOIN (");
                sb.AppendFormat("\r\n    SELECT {0}", SqlCommandHelper.EscapeTableColumnName("OITL", "DocEntry"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OITL", "DocLine"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OITL", "DocType"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OBTN", "DistNumber"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OBTN", "ExpDate"));
                sb.AppendFormat(", SUM( {0} ) AS {1}", SqlCommandHelper.EscapeTableColumnName("ITL1", "AllocQty"), SqlCommandHelper.EscapeColumnName("AllocQty"));
                sb.AppendFormat("\r\n    FROM {0}", SqlCommandHelper.EscapeTableName("OITL"));
                sb.AppendFormat("\r\n    INNER JOIN {0}", SqlCommandHelper.EscapeTableName("ITL1"));
                sb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("ITL1", "LogEntry"), SqlCommandHelper.EscapeTableColumnName("OITL", "LogEntry"));
                sb.AppendFormat("\r\n    INNER JOIN {0}", SqlCommandHelper.EscapeTableName("OBTN"));
                sb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OBTN", "ItemCode"), SqlCommandHelper.EscapeTableColumnName("ITL1", "ItemCode"));
                sb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OBTN", "SysNumber"), SqlCommandHelper.EscapeTableColumnName("ITL1", "SysNumber"));
                sb.AppendFormat("\r\n    WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OITL", "DocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultInfo));
                sb.AppendFormat("\r\n AND {0} = 2", SqlCommandHelper.EscapeTableColumnName("OITL", "StockEff"));
                sb.AppendFormat("\r\n    GROUP BY {0}", SqlCommandHelper.EscapeTableName("DocEntry"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableName("DocLine"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableName("DocType"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableName("DistNumber"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableName("ExpDate"));
                sb.AppendFormat(" HAVING SUM( {0} ) > 0", SqlCommandHelper.EscapeTableColumnName("ITL1", "AllocQty"));
                sb.AppendFormat("\r\n ) {0} ON {1} = {2}", SqlCommandHelper.EscapeTableName("batches"), SqlCommandHelper.EscapeTableColumnName("batches", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("RIN1", "DocEntry"));
                sb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("batches", "DocLine"), SqlCommandHelper.EscapeTableColumnName("RIN1", "LineNum"));
                sb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("batches", "DocType"), SqlCommandHelper.EscapeTableColumnName("RIN1", "ObjType"));
                sb.AppendFormat("\r\n WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("RIN1", "DocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultInfo));
                sb.AppendFormat("\r\n ORDER BY {0}", SqlCommandHelper.EscapeTableColumnName("RIN1", "DocEntry"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("RIN1", "LineNum"));
                return sb.ToString();
            }

            /// <summary>
            /// Returns the pallet-management rows for the given invoice DocNum and line. The WHERE clause
            /// filters on TORDENIA_INVD columns, so only INV1 lines that have matching TORDENIA_INVD rows are
            /// returned.
            /// </summary>
            internal static string GetTordeniaLinesByInvoice(int docEntry, int lineNr, CultureInfo cultInfo)
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("SELECT {0}.*", SqlCommandHelper.EscapeTableName("TORDENIA_INVD"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", "BatchNumber"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", "InternalBatchNumber"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", "BestBeforeDate"));
                sb.AppendFormat("\r\nFROM {0}", SqlCommandHelper.EscapeTableName("INV1"));
                sb.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("OINV"));
                sb.AppendFormat("\r\n ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OINV", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("INV1", "DocEntry"));
                sb.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_INVD"));
                sb.AppendFormat("\r\n ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVD", "TransType"), SqlCommandHelper.EscapeTableColumnName("INV1", "ObjType"));
                sb.AppendFormat("\r\nAND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVD", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("INV1", "DocEntry"));
                sb.AppendFormat("\r\nAND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVD", "DocLineNum"), SqlCommandHelper.EscapeTableColumnName("INV1", "LineNum"));
                // TORDENIA_ITRI stays a left join, so a pallet row without a matching
                // transactional info row still comes back, with null batch numbers and best-before
                // date.
                sb.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
                sb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", "InternalKey"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVD", "ItemTransactionalInfoKey"));
                // The first argument is compared with OINV.DocNum, which is what
                // ImportSalesCreditNoteData passes as line.BaseDocNum.
                sb.AppendFormat("\r\nWHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OINV", "DocNum"), SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultInfo));
                sb.AppendFormat("\r\nAND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVD", "DocLineNum"), SqlCommandHelper.FormatAndEscapeColumnValue(lineNr, cultInfo));
                return sb.ToString();
            }

            /// <summary>
            /// Reads the invoice line whose DocNum and LineNum equal the given values. The caller
            /// takes NumPerMsr and DocEntry from it.
            /// </summary>
            internal static string GetSalesInvoiceQuantityPerUom(int docNum, int lineNr, CultureInfo cultInfo)
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("SELECT {0}.*", SqlCommandHelper.EscapeTableName("INV1"));
                sb.AppendFormat("\r\nFROM {0}", SqlCommandHelper.EscapeTableName("INV1"));
                sb.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("OINV"));
                sb.AppendFormat("\r\n ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OINV", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("INV1", "DocEntry"));
                sb.AppendFormat("\r\nWHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OINV", "DocNum"), SqlCommandHelper.FormatAndEscapeColumnValue(docNum, cultInfo));
                sb.AppendFormat("\r\nAND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("INV1", "LineNum"), SqlCommandHelper.FormatAndEscapeColumnValue(lineNr, cultInfo));
                return sb.ToString();
            }

            /// <summary>
            /// Reads the return line whose DocNum and LineNum equal the given values. The caller
            /// takes NumPerMsr and DocEntry from it.
            /// </summary>
            internal static string GetSalesReturnQuantityPerUom(int docNum, int lineNr, CultureInfo cultInfo)
            {

                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("SELECT {0}.*", SqlCommandHelper.EscapeTableName("RDN1"));
                sb.AppendFormat("\r\nFROM {0}", SqlCommandHelper.EscapeTableName("RDN1"));
                sb.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("ORDN"));
                sb.AppendFormat("\r\n ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("ORDN", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("RDN1", "DocEntry"));
                sb.AppendFormat("\r\nWHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("ORDN", "DocNum"), SqlCommandHelper.FormatAndEscapeColumnValue(docNum, cultInfo));
                sb.AppendFormat("\r\nAND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("RDN1", "LineNum"), SqlCommandHelper.FormatAndEscapeColumnValue(lineNr, cultInfo));
                return sb.ToString();
            }
        }
        #endregion
    }
}
