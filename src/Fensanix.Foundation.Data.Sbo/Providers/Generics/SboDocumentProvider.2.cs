using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using SAPbobsCOM;
using LogProvider = Fensanix.Foundation.Diagnostics.LogProvider;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
    /// <summary>
    /// Base class for every document SBO data provider implementation in the solution. 
    /// </summary>
    /// <typeparam name="T">The type the provider deals with.</typeparam>
    /// <typeparam name="S">The type of document line the document of type <typeparamref name="T"/> has.</typeparam>
    public abstract class SboDocumentProvider<T, S> : SboBOProviderBase<T>, ISboDocumentProvider
        where T : SboDocument<S>, new()
        where S : SboDocumentLine, new()
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Cached once per closed generic type (each T, S pair has its own static field), so the
        /// app setting is read at most once per provider type for the life of the process.
        /// </summary>
        private static bool? s_logDocumentAsXML = null;

        /// <summary>
        /// Initializes a new instance of the provider.
        /// </summary>
        protected SboDocumentProvider() { }

        /// <inheritdoc/>
        public override T GetNewBO()
        {
            try
            {
                s_log.DebugFormat("Getting new document of type '{0}'", typeof(T));
                IDocuments sboDocument = GetSBODocumentObject();
                // True marks the wrapped object as a new, unsaved document.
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

        /// <inheritdoc/>
        public override T GetBO(string key)
        {
            s_log.DebugFormat("Getting document of type '{1}' with key '{0}'", key, typeof(T));
            // The key is parsed with the database culture. A key that is not an integer throws a
            // format exception from Convert, which is not wrapped in a FensanixException.
            return GetBO(Convert.ToInt32(key, Connection.DbCultureInfo));
        }

        /// <summary>
        /// Updates a document in the database.
        /// </summary>
        /// <param name="bo">The document to be updated.</param>
        /// <param name="onlyUpdateHeader">Unused parameter.</param>
        /// <param name="baseDocumentIsClosing">Unused parameter.</param>
        public override void UpdateBO(T bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
        {
            s_log.DebugFormat("Updating document of type '{0}'.", typeof(T));
            Validate.IsNotNull(bo, "SboDocument");
            if (!Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            Collection<FensanixError> errors = IsBOValid(bo);
            if (FensanixErrorHelper.HasErrors(errors))
            {
                throw new FensanixException(FensanixErrors.ErrorUpdatingBO(s_log, typeof(T).ToString(),
                    Convert.ToString(bo.DocEntry, System.Globalization.CultureInfo.InvariantCulture), errors));
            }

            try
            {
                if (s_log.IsDebugEnabled)
                    s_log.DebugFormat("Updating document of type '{0}' with docEntry '{1}'", typeof(T), bo.DocEntry);

                // Writes the current state of the wrapped COM object. The checks above run on the
                // business object, but only SboObject changes are saved.
                if (bo.SboObject.Update() != 0)
                {
                    throw new FensanixException(FensanixErrors.SboErrorUpdatingBO(s_log, typeof(T).ToString(), bo.DocEntry.ToString(Connection.DbCultureInfo), this.SboConnection.Company.GetLastErrorCode(), this.SboConnection.Company.GetLastErrorDescription()));
                }
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorUpdatingBO(s_log, typeof(T).ToString(), bo.DocEntry.ToString(Connection.DbCultureInfo), ex), ex);
            }
        }

        private bool LogDocumentAsXML()
        {
            // The setting is read only on first use, and later changes to the configuration are
            // not seen. A missing or non-boolean value turns XML logging off.
            if (!s_logDocumentAsXML.HasValue)
            {
                if (bool.TryParse(ConfigMgr.GI.GetAppSetting("LogDocumentAsXML"), out bool logDocumentAsXML))
                {
                    s_logDocumentAsXML = logDocumentAsXML;
                }
                else
                {
                    s_logDocumentAsXML = false;
                }
            }
            return s_logDocumentAsXML.Value;
        }

        /// <summary>
        /// Registers addition of the document.
        /// <para>
        /// References:
        /// * <a href="https://help.sap.com/doc/4c963ab16f924f2aa170707b09ed058b/10.0/en-US/sdkdiapiref96/html/M_SAPbobsCOM_Documents_Add.htm">Add(IDocuments.Add)</a>
        /// </para>
        /// </summary>
        /// <param name="bo">The document object to be added.</param> 
        public override string AddBO(T bo)
        {
            s_log.Debug("Adding document");
            Validate.IsNotNull(bo, "SboDocument");
            if (!Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            // Branch and sequence must be set before validation, because validation and the later
            // Add see the values assigned here.
            SetBranchIDAndSequenceIfNeeded(bo);

            Collection<FensanixError> errors = IsNewBOValid(bo);
            if (FensanixErrorHelper.HasErrors(errors))
            {
                throw new FensanixException(FensanixErrors.ErrorAddingBO(s_log,
                    typeof(T).ToString(), "0", errors));
            }
            try
            {
                if (s_log.IsDebugEnabled)
                    s_log.DebugFormat("Adding document of type '{0}'", typeof(T));

                if (LogDocumentAsXML())
                {
                    // GetAsXML serializes the whole document, so this runs only when the setting
                    // is on.
                    s_log.InfoFormat("AddBo for {0} in XML: {1} {2}", typeof(T), Environment.NewLine, bo.SboObject.GetAsXML());
                }

                return AddDocumentBO(bo.SboObject);
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorAddingBO(s_log,
                    typeof(T).ToString(), "0", ex), ex);
            }
        }

        /// <summary>
        /// Adds document from XML.
        /// </summary>
        /// <param name="document">TordeniaBOMBODocumentRow document.</param>
        /// <param name="documentLines">List of TordeniaBOMBODocumentLinesRow documents.</param>
        /// <param name="docObjectType">Document object type.</param>
        /// <param name="serializeBO">Serialization function for document.</param>
        /// <returns>Key of the added object.</returns>
        public virtual string AddBOXml(TordeniaBOMBODocumentRow document, List<TordeniaBOMBODocumentLinesRow> documentLines, string docObjectType, Func<string> serializeBO)
        {
            s_log.Debug("Adding document xml");
            Validate.IsNotNull(document, "SboDocumentXml");

            if (!Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            // The branch and sequence code are written into the row objects before serializeBO
            // runs, so the caller's serializer must read them from these rows for them to reach
            // the XML.
            SetBranchIDAndSequenceIfNeeded(document, documentLines, docObjectType);

            Collection<FensanixError> errors = IsNewBOValid(document, documentLines);
            if (FensanixErrorHelper.HasErrors(errors))
            {
                throw new FensanixException(FensanixErrors.ErrorAddingBO(s_log,
                    typeof(T).ToString(), "0", errors));
            }

            try
            {
                // The XML is produced only after validation passes, so a document with errors is
                // never serialized or logged.
                string xmlStr = serializeBO();
                if (s_log.IsDebugEnabled)
                    s_log.DebugFormat("Adding document xml of type '{0}'", typeof(T));

                if (LogDocumentAsXML())
                {
                    s_log.InfoFormat("AddBo for {0} in XML: {1} {2}", typeof(T), Environment.NewLine, xmlStr);
                }

                // Tells the DI API that the next call gets XML text rather than a file path. The
                // flag stays set on the shared company object after this call.
                this.SboConnection.Company.XMLAsString = true;
                // The second argument is the index of the object within the XML; 0 takes the first
                // one.
                IDocuments sboDocument = (IDocuments)this.SboConnection.Company.GetBusinessObjectFromXML(xmlStr, 0);

                return AddDocumentBO(sboDocument);
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorAddingBO(s_log, typeof(T).ToString(), "0", ex), ex);
            }
        }

        private string AddDocumentBO(IDocuments sboDocument)
        {
            string newKey;
            // The DI API returns 0 on success and any other value on failure, with details held by
            // the company until its next call.
            if (sboDocument.Add() != 0)
            {
                this.SboConnection.Company.GetLastError(out int errorCode, out string errorMessage);
                // General FMS error
                if (errorCode == -10)
                {
                    throw new FensanixException(FensanixErrors.GeneralSAPError(s_log, errorMessage));
                }

                throw new FensanixException(FensanixErrors.SboErrorAddingBO(s_log, typeof(T).ToString(), "0", errorCode, errorMessage));
            }
            else
            {
                // The key of the new document comes from the company's last created object, so
                // nothing else may be added on this connection between Add and this call.
                this.SboConnection.Company.GetNewObjectCode(out newKey);
            }

            return newKey;
        }

        /// <summary>
        /// Sets the Branch of the document BO by Warehouse if needed and sets Sequence of the document BO if needed.
        /// </summary>
        /// <param name="bo">The specific document to be updated.</param>
        private void SetBranchIDAndSequenceIfNeeded(T bo)
        {
            StartUpValues startUpValues = Fensanix.Foundation.Data.Sbo.DataObjects.StartUpValues.GetStartUpValues(Connection);
            // A branch that is already set (greater than 0) is never overwritten; only 0 or
            // negative values count as unset.
            if (startUpValues.UseMultipleBranches && bo.BranchID <= 0)
            {
                //choose branch by the warehouse code of the first line
                if (startUpValues.ListOfBranchBySAPWhsCode != null &&
                    bo.Lines.Count > 0 && !string.IsNullOrEmpty(bo.Lines[0].WarehouseCode) &&
                    startUpValues.ListOfBranchBySAPWhsCode.ContainsKey(bo.Lines[0].WarehouseCode))
                {
                    // Only the first line's warehouse decides the branch. For example, if line 0
                    // uses warehouse "01" mapped to branch 3, the document gets branch 3 even when
                    // later lines use other warehouses.
                    bo.BranchID = startUpValues.ListOfBranchBySAPWhsCode[bo.Lines[0].WarehouseCode];
                }
                else if (startUpValues.CurrentBranch != null)
                {
                    // Fallback when there are no lines, the first warehouse is empty, or it has no
                    // mapping. If there is no current branch either, BranchID stays unset.
                    bo.BranchID = startUpValues.CurrentBranch.BranchID;
                }
            }

            // The sequence lookup runs even when multiple branches are off, using whatever
            // BranchID the document has. A null result leaves the document's sequence code
            // unchanged.
            int? sequence = startUpValues.GetSequence(bo.DocObjectCodeEx, bo.BranchID);
            if (sequence != null)
            {
                bo.SboObject.SequenceCode = sequence.Value;
            }
        }

        /// <summary>
        /// Gets the document with the given key.
        /// </summary>
        /// <param name="key">The document entry.</param>
        /// <returns>The document, or null if not found.</returns>
        public T GetBO(int key)
        {
            s_log.DebugFormat("Getting document of type '{1}' with key '{0}'", key, typeof(T));
            IDocuments sboDocument = null;
            // Ownership rule: the COM document stays alive only when it is handed to the returned
            // business object, which keeps using it as its SboObject; in every other case it is
            // released here.
            bool releaseObject = true;
            try
            {
                sboDocument = GetSBODocumentObject();
                if (sboDocument.GetByKey(key))
                {
                    s_log.DebugFormat("Document of type '{1}' found with key '{0}'", key, typeof(T));
                    // Cleared before conversion so the finally block does not release the COM
                    // object the returned document now wraps; if conversion then throws, the
                    // object is not released either.
                    releaseObject = false;
                    T sboDocumentItem = ConvertSboObjectToBO(sboDocument, false);

                    AddBatchNumberOfDocumentToLines(sboDocumentItem);

                    return sboDocumentItem;
                }
                else
                {
                    s_log.InfoFormat("No document of type '{1}' found with key '{0}'", key, typeof(T));
                    releaseObject = true;
                    return null;
                }
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorGettingBO(s_log, typeof(T).ToString(), key.ToString(Connection.DbCultureInfo), ex), ex);
            }
            finally
            {
                // This runs on the not-found path and on exceptions thrown before ownership moved,
                // so a failed lookup does not keep a COM reference alive.
                if (releaseObject && sboDocument != null)
                {
                    Marshal.ReleaseComObject(sboDocument);
                    sboDocument = null;
                }
            }
        }

        /// <summary>
        /// Deletes a document from the database.
        /// </summary>
        /// <param name="bo">The object to be deleted.</param>
        public override void DeleteBO(T bo)
        {
            s_log.Debug("Deleting document");
            Validate.IsNotNull(bo, "SboDocument");

            if (!Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            try
            {
                if (s_log.IsDebugEnabled)
                    s_log.DebugFormat("Deleting document with DocEntry '{0}'", bo.DocEntry);

                // Removes the document by the key already loaded into the wrapped COM object.
                if (bo.SboObject.Remove() != 0)
                {
                    throw new FensanixException(FensanixErrors.SboErrorDeletingBO(s_log, typeof(T).ToString(), bo.DocEntry.ToString(Connection.DbCultureInfo), this.SboConnection.Company.GetLastErrorCode(), this.SboConnection.Company.GetLastErrorDescription()));
                }
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorDeletingBO(s_log, typeof(T).ToString(), bo.DocEntry.ToString(Connection.DbCultureInfo), ex), ex);
            }
        }

        /// <summary>
        /// Returns the SBO document object.
        /// </summary>
        [CLSCompliant(false)]
        protected IDocuments GetSBODocumentObject()
        {
            // The SBO object type is read from the SboObjectTypeAttribute on T, so every document
            // type used with this provider needs that attribute.
            Enum.TryParse(((SboObjectTypeAttribute)Attribute.GetCustomAttribute(typeof(T), typeof(SboObjectTypeAttribute))).ObjectType, out SboObjectType objectType);
            return SboHelper.GetSBOBusinessObject<IDocuments>(this.SboConnection, objectType);
        }

        /// <summary>
        /// Converts a SAPbobsCOM document object to a generics document object.
        /// </summary>
        [CLSCompliant(false)]
        protected T ConvertSboObjectToBO(IDocuments obj, bool isNewDocument)
        {
            if (obj == null)
            {
                return null;
            }

            T sboDocument = new T();
            // isNewDocument tells the document whether it wraps an empty object waiting for Add or
            // one already loaded by GetByKey.
            sboDocument.InitDocument(obj, isNewDocument);
            return sboDocument;
        }

        /// <summary>
        /// Not supported. Use <see cref="ConvertSboObjectToBO(IDocuments, bool)"/> instead.
        /// </summary>
        protected override T ConvertSboObjectToBO(object obj)
        {
            // Documents need to know whether they are new, which this one-parameter signature
            // cannot say.
            throw new NotSupportedException("Use the method with 2 parameters instead of this method.");
        }

        /// <summary>
        /// Adds a new document line object to the document.
        /// This method should be used only if any new document lines are actually added to the document in the database, so a new <typeparamref name="T"/> object was fetched from the database.
        /// </summary>
        /// <param name="doc">The added document.</param>
        /// <returns>The added document line.</returns>
        public S GetNewAddedDocumentLine(T doc)
        {
            S documentLine = new S();
            // The DI lines collection has one current line. An empty document already has one
            // blank line at position 0, so the first wrapper binds to it instead of adding a row.
            Document_Lines baseDocumentLine = doc.SboObject.Lines;

            //if there are no BO lines, but there are SBO lines at least the first line is checked
            if (doc.Lines.Count == 0)
            {
                //if it is the first record so the current line is available
                documentLine.SetObjectAndLineNum(baseDocumentLine, baseDocumentLine.LineNum, true);
            }
            else
            {
                //if it has already been iterated the position in TSBolines has to be changed by adding
                documentLine.CreateNewDocLine(baseDocumentLine);
            }

            // The wrapper list must stay in step with the DI lines: the n-th entry maps to the
            // n-th SBO line.
            doc.Lines.Add(documentLine);

            return documentLine;
        }

        /// <summary>
        /// Adds a new document additional expenses object to the document.
        /// This method should be used only if any new document additional expenses are actually added to the document in the database, so a new <typeparamref name="T"/> object was fetched from the database. 
        /// </summary>
        /// <param name="doc">The added document.</param>
        /// <returns>The added additional expenses object.</returns>
        public SboDocumentAdditionalExpenses GetNewAddedDocumentAdditionalExpenses(T doc)
        {
            SboDocumentAdditionalExpenses docAdditionalExpense = new SboDocumentAdditionalExpenses();

            //if there are no BO lines, but there are SBO lines at least the first line is checked
            if (doc.AdditionalExpenses.Count == 0)
            {
                //if it is the first record so the current line is available
                docAdditionalExpense.SetObjectAndLineNum(doc.SboObject.Expenses, doc.SboObject.Expenses.LineNum, true);
            }
            else
            {
                //if it has already been iterated the position in TSBolines has to be changed by adding
                docAdditionalExpense.CreateNewDocAdditionalExpenses(doc.SboObject.Expenses);
            }

            doc.AdditionalExpenses.Add(docAdditionalExpense);

            return docAdditionalExpense;
        }

        /// <summary>
        /// Adds a new document special line to the document.
        /// This method should be used only if any new document special lines are actually added to the document in the database, so a new <typeparamref name="T"/> object was fetched from the database. 
        /// </summary>
        /// <param name="doc">The object to which the special line should be added.</param>
        /// <returns>The added special line.</returns>
        public SboDocumentSpecialLine GetNewAddedDocumentSpecialLine(T doc)
        {
            SboDocumentSpecialLine docSpecialLine = new SboDocumentSpecialLine();

            //if there are no BO lines, but there are SBO lines at least the first line is checked
            if (doc.SpecialLines.Count == 0)
            {
                //if it is the first record so the current line is available
                docSpecialLine.SetObjectAndLineNum(doc.SboObject.SpecialLines, doc.SboObject.SpecialLines.LineNum, true);
            }
            else
            {
                //if it has already been iterated the position in TSBolines has to be changed by adding
                docSpecialLine.CreateNewDocLine(doc.SboObject.SpecialLines);
            }

            doc.SpecialLines.Add(docSpecialLine);

            return docSpecialLine;
        }

        /// <summary>
        /// Registers the addition of a new serial number by updating the underlying data object accordingly.
        /// This method should be used only if any new serial numbers are actually added to the document in the database, so a new <typeparamref name="T"/> object was fetched from the database.
        /// </summary>
        /// <param name="docLine">The document line.</param>
        /// <returns>The added serial number.</returns>
        public SboSerialNumber GetNewAddedSerialNumber(S docLine)
        {
            SboSerialNumber serialNumber;
            if (docLine.SerialNumbers.Count == 0)
            {
                serialNumber = new SboSerialNumber(docLine.SboObject, docLine.LineNum, 0);
            }
            else
            {
                // The position is the count before Add, so it is the index of the new row. For
                // example, with 2 rows present, Add makes row 2 and the wrapper points to position
                // 2.
                int position = docLine.SerialNumbers.SboObjectSerialNumbers.Count;
                docLine.SerialNumbers.SboObjectSerialNumbers.Add();
                serialNumber = new SboSerialNumber(docLine.SboObject, docLine.LineNum, position);
            }
            docLine.SerialNumbers.Add(serialNumber);
            return serialNumber;
        }

        /// <summary>
        /// Registers the addition of a new batch number by updating the underlying data object accordingly.
        /// This method should be used only if any new batch numbers are actually added to the document in the database, so a new <typeparamref name="T"/> object was fetched from the database.
        /// </summary>
        /// <param name="docLine">The document line.</param>
        /// <returns>The added batch number.</returns>
        public SboBatchNumber GetNewAddedBatchNumber(S docLine)
        {
            SboBatchNumber batchNumber;

            if (docLine.BatchNumbers.Count == 0)
            {
                batchNumber = new SboBatchNumberAdd(docLine.SboObject, docLine.LineNum, 0);
            }
            else
            {
                // Same indexing as for serial numbers: with 3 batch rows, the new row is at
                // position 3.
                int position = docLine.BatchNumbers.SboObjectBatchNumbers.Count;
                docLine.BatchNumbers.SboObjectBatchNumbers.Add();
                batchNumber = new SboBatchNumberAdd(docLine.SboObject, docLine.LineNum, position);
            }
            docLine.BatchNumbers.Add(batchNumber);
            return batchNumber;
        }

        /// <summary>
        /// Adds a new document line additional expenses object to the document line.
        /// This method should be used only if any new document line additional expenses are actually added to the document in the database, so a new <typeparamref name="T"/> object was fetched from the database. 
        /// </summary>
        /// <param name="docLine">Document line.</param>
        /// <returns>The new document line additional expenses object.</returns>
        public SboDocumentLineAdditionalExpenses GetNewAddedDocumentLineAdditionalExpenses(S docLine)
        {
            SboDocumentLineAdditionalExpenses docLineAdditionalExpense;

            if (docLine.AdditionalExpenses.Count == 0)
            {
                //if it is the first record so the current line is available
                docLineAdditionalExpense = new SboDocumentLineAdditionalExpenses(docLine.SboObject, docLine.LineNum, 0);
            }
            else
            {
                // The position comes from the DI line's Expenses count, while the branch above
                // checks the wrapper list, so the two must stay the same length.
                int position = docLine.SboObject.Expenses.Count;
                docLine.SboObject.Expenses.Add();
                docLineAdditionalExpense = new SboDocumentLineAdditionalExpenses(docLine.SboObject, docLine.LineNum, position);
            }

            docLine.AdditionalExpenses.Add(docLineAdditionalExpense);
            return docLineAdditionalExpense;
        }

        /// <summary>
        /// Fills views of batch numbers of bo document. 
        /// </summary>
        /// <param name="bo">The specific document to be updated.</param>
        private void AddBatchNumberOfDocumentToLines(T bo)
        {
            // Batch numbers are loaded by query per line because they are not filled from the
            // document object itself. Each line costs one query.
            TordeniaCommandProviderInternal commandProvider = new TordeniaCommandProviderInternal(Connection);
            foreach (S line in bo.Lines)
            {
                ISboRecordset recSetOfBatchNumbers = commandProvider.RunQuery(SboCommands.GetQueryGetBatchNumbersDocumentLine<S>(bo, line));

                // An empty result adds nothing, so the line's batch list stays as it is.
                if (recSetOfBatchNumbers.RecordCount != 0)
                {
                    while (!recSetOfBatchNumbers.EoF)
                    {
                        SboBatchNumberView sboBatchNumberView = TordeniaInternalBusinessObjectHelper.ConvertSboRecordsetRowToBO<SboBatchNumberView>(recSetOfBatchNumbers);
                        // These rows show stored batches and are marked read-only so they are not
                        // edited as new ones.
                        sboBatchNumberView.CanEditData = false;
                        line.BatchNumbers.Add(sboBatchNumberView);
                        recSetOfBatchNumbers.MoveNext();
                    }
                }
            }
        }

        /// <summary>
        /// Checks if the object exists in the database by fetching the object with the given key. 
        /// </summary>
        /// <param name="key">String of the object key.</param>
        /// <returns>True if the object exists.</returns>
        public override bool DoesBOExists(string key)
        {
            return DoesBOExists(Convert.ToInt32(key));
        }

        /// <summary>
        /// Checks if the object exists in the database by fetching the object with the given key. 
        /// </summary>
        /// <param name="key">Int of the object key.</param>
        /// <returns>True if the object exists.</returns>
        public bool DoesBOExists(int key)
        {
            return TordeniaInternalBusinessObjectHelper.DoesBOExists(s_log, Connection, typeof(T), key);
        }

        /// <summary>
        /// Closes the given document if opened.
        /// </summary>
        /// <param name="bo">The given document.</param>
        public void CloseDocument(T bo)
        {
            CloseBO(bo);
        }

        /// <summary>
        /// Closes the given document if opened.
        /// </summary>
        /// <param name="bo">The given document.</param>
        public void CloseBO(T bo)
        {
            s_log.DebugFormat("Close document of type '{0}'.", typeof(T));
            Validate.IsNotNull(bo, "bo");

            try
            {
                if (s_log.IsDebugEnabled)
                    s_log.DebugFormat("Close document of type '{0}' with docEntry '{1}'", typeof(T), bo.DocEntry);

                // A return value other than 0 means the DI API refused to close the document; the
                // error is read from the company right away, before any other call.
                if (bo.SboObject.Close() != 0)
                {
                    throw new FensanixException(FensanixErrors.SboErrorClosingBO(s_log, typeof(T).ToString(), bo.DocEntry.ToString(Connection.DbCultureInfo), this.SboConnection.Company.GetLastErrorCode(), this.SboConnection.Company.GetLastErrorDescription()));
                }
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorClosingBO(s_log, typeof(T).ToString(), bo.DocEntry.ToString(Connection.DbCultureInfo), ex), ex);
            }
        }

        /// <summary>
        /// Adds a new document line object to any document.
        /// </summary>
        /// <param name="doc">The added document.</param>
        [CLSCompliant(false)]
        public SboDocumentLine GetNewAddedBaseDocumentLine(ISboDocument doc)
        {
            // The cast throws InvalidCastException if doc is not a T.
            return GetNewAddedDocumentLine((T)doc);
        }

        /// <summary>
        /// Sets the Branch of the document BO by Warehouse if needed and sets Sequence of the document BO if needed.
        /// </summary>
        /// <param name="document">The specific document to be updated.</param>
        /// <param name="documentLines">The lines of the document.</param>
        /// <param name="docObjectType">Document object type.</param>
        protected void SetBranchIDAndSequenceIfNeeded(TordeniaBOMBODocumentRow document, List<TordeniaBOMBODocumentLinesRow> documentLines, string docObjectType)
        {
            StartUpValues startUpValues = Fensanix.Foundation.Data.Sbo.DataObjects.StartUpValues.GetStartUpValues(Connection);
            // Same rules as the business-object overload, applied to the XML row model before it
            // is serialized.
            if (startUpValues.UseMultipleBranches && document.BranchID <= 0)
            {
                //choose branch by the warehouse code of the first line
                if (startUpValues.ListOfBranchBySAPWhsCode != null &&
                    documentLines.Count > 0 && !string.IsNullOrEmpty(documentLines[0].WarehouseCode) &&
                    startUpValues.ListOfBranchBySAPWhsCode.ContainsKey(documentLines[0].WarehouseCode))
                {
                    document.BranchID = startUpValues.ListOfBranchBySAPWhsCode[documentLines[0].WarehouseCode];
                }
                else if (startUpValues.CurrentBranch != null)
                {
                    document.BranchID = startUpValues.CurrentBranch.BranchID;
                }
            }

            // The object type comes from the caller here, not from the document, so it must match
            // the type of the XML being added.
            int? sequence = startUpValues.GetSequence(docObjectType, document.BranchID);
            if (sequence != null)
            {
                document.SequenceCode = sequence.Value;
            }
        }

        /// <summary>
        /// Returns the item code of the first non logistic carrier in the xml document.
        /// </summary>
        /// <param name="documentLines">List of lines.</param>
        /// <param name="isLogisticCarrier">Function for determining if an item is a logistic carrier.</param>
        /// <param name="itemCode">Default return value.</param>
        /// <returns>Item code of the first non logistic carrier if exists else <paramref name="itemCode"/> value.</returns>
        protected static string GetFirstNonLogisticCarrierItemCode(List<TordeniaBOMBODocumentLinesRow> documentLines, Func<string, bool> isLogisticCarrier, string itemCode)
        {
            // Returns the first line whose item is not a carrier. If every line is a carrier, or
            // the list is empty, the given default is returned.
            var firstNonLogisticCarrierLine = documentLines.FirstOrDefault(l => !isLogisticCarrier(l.ItemCode));
            if (firstNonLogisticCarrierLine != null)
            {
                itemCode = firstNonLogisticCarrierLine.ItemCode;
            }

            return itemCode;
        }

        /// <summary>
        /// Returns the item code of the first non logistic carrier in the document.
        /// </summary>
        /// <param name="bo">Input document.</param>
        /// <param name="isLogisticCarrier">Function for determining if an item is a logistic carrier.</param>
        /// <param name="itemCode">Default return value.</param>
        /// <returns>Item code of the first non logistic carrier if exists else <paramref name="itemCode"/> value.</returns>
        protected static string GetFirstNonLogisticCarrierItemCode(T bo, Func<string, bool> isLogisticCarrier, string itemCode)
        {
            var firstNonLogisticCarrierLine = bo.Lines.FirstOrDefault(l => !isLogisticCarrier(l.ItemCode));
            if (firstNonLogisticCarrierLine != null)
            {
                itemCode = firstNonLogisticCarrierLine.ItemCode;
            }

            return itemCode;
        }

        /// <summary>
        /// Sets series to the xml document if exists.
        /// </summary>
        /// <param name="document">Document xml.</param>
        /// <param name="getDocumentSeries">Function for getter series.</param>
        /// <param name="docObjectType">Document object type.</param>
        /// <param name="itemCode">Item code.</param>
        protected static void SetDocumentSeriesIfNeeded(TordeniaBOMBODocumentRow document, Func<string, string, int?> getDocumentSeries, string docObjectType, string itemCode)
        {
            int? series = getDocumentSeries(docObjectType, itemCode);
            if (series != null)
            {
                // The XML row stores series as long, so the int result is widened.
                document.Series = (long)series.Value;
            }
        }

        /// <summary>
        /// Sets series to the document if exists.
        /// </summary>
        /// <param name="bo">The input document.</param>
        /// <param name="getDocumentSeries">Function for getter series.</param>
        /// <param name="docObjectType">Document object type.</param>
        /// <param name="itemCode">Item code.</param>
        protected static void SetDocumentSeriesIfNeeded(T bo, Func<string, string, int?> getDocumentSeries, string docObjectType, string itemCode)
        {
            int? series = getDocumentSeries(docObjectType, itemCode);
            if (series != null)
            {
                bo.Series = series.Value;
            }
        }

        /// <summary>
        /// Gets the list of non-closed documents.
        /// </summary>
        protected virtual List<int> GetNonClosedDocuments()
        {
            // Only DocEntry is read from each row; the documents are loaded later one by one.
            List<int> docEntries_NonClosedDocuments = new List<int>();
            using (ISboRecordset recSet = SboRecordsetHelper.RunQuery(s_log,
                SboCommands.GetNonClosedSboDocuments(typeof(T), Connection.DbTool), Connection))
            {
                while (!recSet.EoF)
                {
                    docEntries_NonClosedDocuments.Add(recSet.GetTypedValue<int>("DocEntry"));
                    recSet.MoveNext();
                }
            }

            return docEntries_NonClosedDocuments;
        }

        /// <summary>
        /// Closes all non-closed type <typeparamref name="T"/> documents if opened.
        /// </summary>
        public virtual void CloseAllDocuments()
        {
            // Each open document is loaded and closed separately, so closing many documents takes
            // one load and one close per document.
            List<int> docEntries_NonClosedDocuments = GetNonClosedDocuments();
            foreach (int docEntry in docEntries_NonClosedDocuments)
            {
                T productionOrder = GetBO(docEntry);
                // The status is checked again on the loaded document before closing it.
                if (productionOrder.SboObject.DocumentStatus != BoStatus.bost_Close) //this is an extra check
                {
                    CloseBO(productionOrder);
                }
            }
        }
    }
}
