/*
 * Wraps the SAP Business One DI API inventory transfer request (IStockTransfer created for
 * BoObjectTypes.oInventoryTransferRequest) in a generic provider whose document type T carries
 * line type S. Reads go through GetSBOStockTransferRequestObject and then the abstract
 * ConvertSboObjectToBO(obj, isNewDocument), which concrete subclasses supply. Add, update and
 * delete require Connection.InTransaction. Each of them, like close, turns a non-zero DI return
 * code into a FensanixException built from the company's last error. Other exceptions are wrapped,
 * while FensanixException is rethrown unchanged. AddBOXml is a second add path that loads the
 * whole document from an XML string, and the line, serial and batch helpers keep each wrapper list
 * in step with the matching DI collection.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using SAPbobsCOM;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo;
using SboCommands = Fensanix.Foundation.Data.Sbo.SboCommands;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
    /// <summary>
    /// Provides object for Stock Transfer Request  functionality
    /// </summary>
    public abstract class SboStockTransferRequestProvider<T, S> : SboBOProviderBase<T>
        where T : SboStockTransferRequest<S>
        where S : SboStockTransferRequestLine, new()
    {
        /// <summary>
        /// A static field of a generic class exists once for each closed combination of type
        /// arguments, so every concrete provider gets its own logger instance.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Closes the stock transfer request of given type with given key.
        /// </summary>
        /// <param name="bo">Document object</param>
        /// <exception cref="FensanixException">Thrown when there was an error while closing the stock transfer request.</exception>
        public void CloseBO(T bo)
        {
            // This runs before the null check, so even a call with a null document is logged.
            s_log.DebugFormat("Close document of type '{0}'.", typeof(T));

            // This sits outside the try, so a validation failure propagates as thrown and is not
            // wrapped into UnknownErrorClosingBO.
            Validate.IsNotNull(bo, "bo");

            try
            {
                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Close document of type '{0}' with docEntry '{1}'", typeof(T),
                        bo.DocEntry);
                }

                // The DI Close acts on the COM object the BO already holds, so that object must be
                // loaded (for example through GetBO). A return of 0 means success, and any other
                // value makes the code read the error code and description from the shared
                // Company.
                if (bo.SboObject.Close() != 0)
                {
                    throw new FensanixException(FensanixErrors.SboErrorClosingBO(s_log, typeof(T).ToString(),
                        bo.DocEntry.ToString(Connection.DbCultureInfo), SboConnection.Company.GetLastErrorCode(), SboConnection.Company.GetLastErrorDescription()));
                }
            }
            catch (FensanixException)
            {
                // Errors already built above are rethrown as they are, so the general catch below
                // does not wrap them a second time.
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure, such as a COM exception, is reported as an unknown close
                // error that keeps the original exception as its inner exception.
                throw new FensanixException(FensanixErrors.UnknownErrorClosingBO(s_log, typeof(T).ToString(),
                    bo.DocEntry.ToString(Connection.DbCultureInfo), ex), ex);
            }
        }


        /// <summary>
        /// Gets a new stock transfer request object.
        /// </summary>
        /// <returns>New bo.</returns>
        /// <exception cref="FensanixException">Thrown when getting new stock transfer request object from SBO failed.</exception>
        public override T GetNewBO()
        {
            try
            {
                s_log.DebugFormat("Getting new stock transfer request of type '{0}'", typeof(T));

                IStockTransfer sboDocument = GetSBOStockTransferRequestObject();

                // The true flag tells the subclass conversion that the object is a fresh, unsaved
                // document rather than one loaded by key.
                return ConvertSboObjectToBO(sboDocument, true);
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorGettingNewBO(s_log, typeof(T).ToString(), ex), ex);
            }
        }

        /// <summary>
        /// Converts an SBO stock transfer request object to a BO.
        /// </summary>
        /// <param name="obj">Sbo object.</param>
        /// <param name="isNewDocument">Whether the document is new.</param>
        /// <returns>The bo.</returns>
        [CLSCompliant(false)]
        protected abstract T ConvertSboObjectToBO(IStockTransfer obj, bool isNewDocument);

        public override T GetBO(string key)
        {
            // Convert.ToInt32 runs outside any try, so a non-numeric or out-of-range key throws
            // FormatException or OverflowException unwrapped. A null key converts to 0.
            return GetBO(Convert.ToInt32(key));
        }

        /// <inheritdoc />
        public override void UpdateBO(T bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
        {
            s_log.DebugFormat("Updating product tree of type '{0}'.", typeof(T));

            Validate.IsNotNull(bo, "SboStockTransferRequest");

            // Writes refuse to run without an open transaction. The check comes before validation
            // and before any DI call, so nothing is sent to SBO.
            if (!Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            // IsBOValid from the base class is checked first, and any errors stop the update
            // before the DI object is touched. AddBO has no such step.
            var errors = IsBOValid(bo);
            if (FensanixErrorHelper.HasErrors(errors))
            {
                throw new FensanixException(FensanixErrors.ErrorUpdatingBO(s_log, typeof(T).ToString(),
                    Convert.ToString(bo.DocEntry, CultureInfo.InvariantCulture), errors));
            }

            try
            {
                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Updating product tree of type '{0}' with code '{1}'", typeof(T),
                        bo.DocEntry);
                }
                // Update sends the field values currently set on the held DI object, so the
                // changes must already be applied to bo.SboObject.
                if (bo.SboObject.Update() != 0)
                {
                    throw new FensanixException(FensanixErrors.SboErrorUpdatingBO(s_log, typeof(T).ToString(),
                        bo.DocEntry.ToString(Connection.DbCultureInfo), SboConnection.Company.GetLastErrorCode(), SboConnection.Company.GetLastErrorDescription()));
                }
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorUpdatingBO(s_log, typeof(T).ToString(),
                    bo.DocEntry.ToString(Connection.DbCultureInfo), ex), ex);
            }
        }

        /// <inheritdoc />
        public override string AddBO(T bo)
        {
            s_log.Debug("Adding stock transfer request");

            Validate.IsNotNull(bo, "SboStockTransferRequest");

            if (!Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            try
            {
                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Adding product tree of type '{0}'", typeof(T));
                }
                if (bo.SboObject.Add() != 0)
                {
                    int errCode;
                    string errDescription;
                    // GetLastError returns both the code and the description in one call, and both
                    // are used by the two branches below.
                    SboConnection.Company.GetLastError(out errCode, out errDescription);
                    // Error code -10 is reported through GeneralSAPError with only the
                    // description. Every other code goes through SboErrorAddingBO with both code
                    // and description.
                    if (errCode == -10)
                    {
                        throw new FensanixException(
                            FensanixErrors.GeneralSAPError(s_log, errDescription));
                    }
                    // "0" stands in as the key in the message because the document has no key
                    // until Add succeeds.
                    throw new FensanixException(FensanixErrors.SboErrorAddingBO(s_log, typeof(T).ToString(), "0",
                        errCode, errDescription));
                }

                string key;
                // GetNewObjectCode returns the key of the last object added on this company
                // connection. It must therefore run right after the successful Add, before
                // anything else is added.
                SboConnection.Company.GetNewObjectCode(out key);
                return key;
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorAddingBO(s_log, typeof(T).ToString(), "0", ex),
                    ex);
            }
        }

        /// <returns>Returns true/false depending on if the document should be logged as an xml or not. Value is read from config.</returns>
        private static bool? s_logDocumentAsXML = null;

        /// <summary>
        /// Reads the LogDocumentAsXML app setting once and caches it in the static field. A missing
        /// or unparsable value caches false, so later config changes have no effect while the type
        /// stays loaded. Boolean.TryParse ignores case, so "TRUE" gives true, while "yes" fails and
        /// gives false.
        /// </summary>
        private bool LogDocumentAsXML()
        {
            if (s_logDocumentAsXML == null)
            {
                bool value;

                if (Boolean.TryParse(ConfigMgr.GI.GetAppSetting("LogDocumentAsXML"), out value))
                {
                    s_logDocumentAsXML = value;
                }
                else
                {
                    s_logDocumentAsXML = false;
                }
            }

            return s_logDocumentAsXML.Value;
        }

        /// <summary>
        /// AddBOXml for Stock Transfer Request, to be used when is desired to send big amount of data through XMLAsString.
        /// </summary>
        /// <param name="document">Header of document to be saved in XML</param>
        /// <param name="documentLines">Lines of document to be saved in XML</param>
        /// <param name="docObjectType">Object type of the document to add it in XML </param>
        /// <param name="serializeBO">Function to serialize the document</param>
        /// <returns>The key of the added document</returns>
        public virtual string AddBOXml(TordeniaStockTransferBOMBORow document, List<TordeniaStockTransferBOMBOLinesRow> documentLines, string docObjectType, Func<string> serializeBO)
        {
            s_log.Debug("Adding stock transfer request");

            Validate.IsNotNull(document, "SboStockTransferRequest");

            if (!Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            try
            {
                // The XML comes entirely from the serializeBO delegate, and this method only
                // null-checks document.
                string xmlstring = serializeBO.Invoke();

                if (LogDocumentAsXML())
                {
                    // At Info level this writes the full XML document to the log, which for large
                    // documents can be big.
                    s_log.InfoFormat("AddBo for Stock Transfer Request in XML: {0} {1}", Environment.NewLine,
                        xmlstring);
                }

                // XMLAsString makes GetBusinessObjectFromXML treat its argument as XML text
                // instead of a file path. The flag is set on the shared Company and stays set
                // after this call. Index 0 picks the first business object in the XML.
                SboConnection.Company.XMLAsString = true;
                IStockTransfer document_sbo = ((IStockTransfer)SboConnection.Company.GetBusinessObjectFromXML(xmlstring, 0));

                if (s_log.IsDebugEnabled)
                {
                    s_log.Debug("Adding stock transfer request");
                }
                // The add and key retrieval below follow the same rules as AddBO: -10 is handled
                // separately, and GetNewObjectCode must directly follow a successful Add.
                if (document_sbo.Add() != 0)
                {
                    int errCode;
                    string errDescription;
                    SboConnection.Company.GetLastError(out errCode, out errDescription);
                    if (errCode == -10)
                    {
                        throw new FensanixException(
                            FensanixErrors.GeneralSAPError(s_log, errDescription));
                    }
                    throw new FensanixException(FensanixErrors.SboErrorAddingBO(s_log, typeof(T).ToString(), "0",
                        errCode, errDescription));
                }

                string key;
                SboConnection.Company.GetNewObjectCode(out key);
                return key;
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorAddingBO(s_log, typeof(T).ToString(), "0", ex),
                    ex);
            }
        }

        /// <inheritdoc />
        public override void DeleteBO(T bo)
        {
            s_log.Debug("Deleting stock transfer request");

            Validate.IsNotNull(bo, "SboStockTransferRequest");

            if (!Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            try
            {
                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Deleting stock transfer request with key '{0}'", bo.DocEntry);
                }
                // Remove deletes the document the held DI object was loaded with, and a non-zero
                // return is reported with the company's last error.
                if(bo.SboObject.Remove() != 0)
                {
                    throw new FensanixException(FensanixErrors.SboErrorDeletingBO(s_log, typeof(T).ToString(), bo.DocEntry.ToString(Connection.DbCultureInfo), SboConnection.Company.GetLastErrorCode(), SboConnection.Company.GetLastErrorDescription()));
                }
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorDeletingBO(s_log, typeof(T).ToString(),
                    bo.DocEntry.ToString(Connection.DbCultureInfo), ex), ex);
            }
        }

        /// <summary>
        /// Not supported; use the overload with two parameters.
        /// </summary>
        /// <param name="obj">Sbo object.</param>
        /// <exception cref="NotSupportedException">Always thrown.</exception>
        protected override T ConvertSboObjectToBO(object obj)
        {
            // The base single-argument conversion is blocked because conversion here needs to know
            // whether the document is new.
            throw new NotSupportedException("Use the method with 2 parameters instead of this method.");
        }

        /// <summary>
        /// Gets a generic BO with defined type and key.
        /// </summary>
        /// <param name="key">BO key.</param>
        /// <returns>Generic BO object.</returns>
        /// <exception cref="FensanixException">Thrown when loading data from SBO failed.</exception>
        public T GetBO(int key)
        {
            IStockTransfer sboBO = null;
            // The flag decides who owns the COM object. It starts true so that an exception before
            // a successful load releases the object in the finally block.
            bool releaseIfError = true;
            try
            {
                sboBO = GetSBOStockTransferRequestObject();
                if (sboBO.GetByKey(key))
                {
                    s_log.DebugFormat("Product tree of type '{1}' found with key '{0}'", key, typeof(T));
                    // On success ownership passes to the returned BO, so the finally block must
                    // not release the object it wraps.
                    releaseIfError = false;
                    return ConvertSboObjectToBO(sboBO, false);
                }
                else
                {
                    s_log.InfoFormat("No product tree of type '{1}' found with key '{0}'", key, typeof(T));
                    releaseIfError = true;
                    // When the key is not found the COM object is released and null is returned,
                    // so callers must check the result before using it.
                    return default(T);
                }
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorGettingBO(s_log, typeof(T).ToString(),
                    key.ToString(Connection.DbCultureInfo), ex), ex);
            }
            finally
            {
                // Example trace: GetByKey(42) returns false, releaseIfError stays true, and the
                // object is released. If it returns true, the flag is false and the object lives
                // on inside the BO.
                if (releaseIfError && sboBO != null)
                {
                    Marshal.ReleaseComObject(sboBO);
                    sboBO = null;
                }
            }
        }

        /// <summary>
        /// Helper method for getting SBOBusinessObject stock transfer request object
        /// </summary>
        [CLSCompliant(false)]
        protected IStockTransfer GetSBOStockTransferRequestObject()
        {
            // Each call creates a new DI COM object, which the caller owns and must release or
            // hand to a BO.
            return SboHelper.GetSBOBusinessObject<IStockTransfer>(SboConnection, BoObjectTypes.oInventoryTransferRequest);
        }

        /// <summary>
        /// Gets a new stock transfer request line for the given stock transfer request.
        /// </summary>
        public virtual S GetNewAddedStockTransferRequestLine(T stockTransferRequest)
        {
            S stockTransferRequestLine = new S();

            // The first wrapper binds to row 0, which the DI Lines collection holds from the
            // start, so no row is added. Later wrappers ask CreateNewStockTransferRequestLine to
            // append a new DI row.
            if (stockTransferRequest.Lines.Count == 0)
            {
                stockTransferRequestLine.SetObjectAndLineNum(stockTransferRequest.SboObject.Lines, 0, true);
            }
            else
            {
                stockTransferRequestLine.CreateNewStockTransferRequestLine(stockTransferRequest.SboObject.Lines);
            }

            // Adding to the wrapper list here keeps Lines.Count equal to the number of bound DI
            // rows, which the empty-list test above relies on.
            stockTransferRequest.Lines.Add(stockTransferRequestLine);

            return stockTransferRequestLine;
        }

        /// <summary>
        /// Create new serial number for given stock transfer request line.
        /// </summary>
        public SboSerialNumber GetNewAddedSerialNumber(S docLine)
        {
            SboSerialNumber serialNumber;
            // The first serial number binds to row 0 of the line's DI collection. Later ones take
            // the DI count before Add as the new index: with 2 rows present, Add creates a third
            // row at index 2.
            if (docLine.SerialNumbers.Count == 0)
            {
                serialNumber = new SboSerialNumber(docLine.SboObject, docLine.LineNum, 0);
            }
            else
            {
                int newSerialNumInd = docLine.SboObject.SerialNumbers.Count;
                docLine.SboObject.SerialNumbers.Add();
                // last row indicator
                serialNumber = new SboSerialNumber(docLine.SboObject, docLine.LineNum, newSerialNumInd);
            }
            docLine.SerialNumbers.Add(serialNumber);
            return serialNumber;
        }

        public SboBatchNumber GetNewAddedBatchNumber(S docLine)
        {
            SboBatchNumber batchNumber;
            if (docLine.BatchNumbers.Count == 0)
            {
                // The batch number helper follows the serial number pattern but creates the
                // SboBatchNumberAdd subtype, while the declared return type stays SboBatchNumber.
                batchNumber = new SboBatchNumberAdd(docLine.SboObject, docLine.LineNum, 0);
            }
            else
            {
                int newSerialNumInd = docLine.SboObject.BatchNumbers.Count;
                docLine.SboObject.BatchNumbers.Add();
                // last row indicator
                batchNumber = new SboBatchNumberAdd(docLine.SboObject, docLine.LineNum, newSerialNumInd);
            }
            docLine.BatchNumbers.Add(batchNumber);
            return batchNumber;
        }

        /// <summary>
        /// Runs one batch query per line and converts each recordset row to a view with CanEditData
        /// set to false. The views are appended to that line's BatchNumbers, the same list
        /// GetNewAddedBatchNumber counts.
        /// </summary>
        private void AddBatchNumberOfDocumentToLines(T bo)
        {
            TordeniaCommandProviderInternal cp = new TordeniaCommandProviderInternal(Connection);
            foreach (S line in bo.Lines)
            {
                ISboRecordset rs =
                    cp.RunQuery(
                        SboCommands.GetQueryGetBatchNumbersStockTransferRequestLine(bo, line));

                while (!rs.EoF)
                {
                    SboBatchNumberView sboBatchNumberView =
                        TordeniaInternalBusinessObjectHelper.ConvertSboRecordsetRowToBO<SboBatchNumberView>(rs);
                    sboBatchNumberView.CanEditData = false;
                    line.BatchNumbers.Add(sboBatchNumberView);
                    rs.MoveNext();
                }
            }
        }

        /// <summary>
        /// Closes the document.
        /// </summary>
        /// <param name="bo">Document object.</param>
        /// <exception cref="FensanixException">Thrown when there was an error while closing the document.</exception>
        public void CloseDocument(T bo)
        {
            // Delegates to CloseBO, so the behaviour and exceptions are identical.
            CloseBO(bo);
        }

        /// <summary>
        /// Get non closed documents list
        /// </summary>
        /// <returns>Doc entries of the non closed documents.</returns>
        protected virtual List<int> GetNonClosedDocuments()
        {
            List<int> nonClosedDocs = new List<int>();
            // The query is built from the document type and the connection's database tool, and
            // the using block disposes the recordset once every row is read.
            using (var rs = SboRecordsetHelper.RunQuery(s_log, SboCommands.GetNonClosedSboDocuments(typeof(T), Connection.DbTool), Connection))
            {
                while (!rs.EoF)
                {
                    // Reads each DocEntry as an int, and the list keeps the order in which the
                    // query returns rows.
                    nonClosedDocs.Add(rs.GetTypedValue<int>("DocEntry"));

                    rs.MoveNext();
                }
            }

            return nonClosedDocs;
        }

        /// <summary>
        /// Close all documents
        /// </summary>
        public virtual void CloseAllDocuments()
        {
            // The list of open entries is collected first, and each document is then loaded by key
            // one at a time. Its status is checked again before CloseBO, so a document already
            // closed since the query is skipped.
            var nonClosedDocs = GetNonClosedDocuments();
            foreach (var docEntry in nonClosedDocs)
            {
                T transferRequest = GetBO(docEntry);
                if (transferRequest.SboObject.DocumentStatus != SAPbobsCOM.BoStatus.bost_Close)
                {
                    CloseBO(transferRequest);
                }
            }
        }
    }
}
