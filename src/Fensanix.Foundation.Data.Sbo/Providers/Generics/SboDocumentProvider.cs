/*
 * Implements a generic provider for SAP Business One documents of type T with lines of type S,
 * built on the SAPbobsCOM IDocuments COM object. Reads go through GetSBODocumentObject: GetBO
 * loads a document by DocEntry, wraps the COM object in a new T through InitDocument, then fills
 * each line's batch numbers by query. Add, update and delete need an open transaction on
 * Connection and validate the BO before any COM call. They turn a nonzero COM return code into a
 * FensanixException that carries the company's last error. The GetNewAdded helpers keep the
 * wrapper collections and the COM sub-collections aligned by position.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing;
using Fensanix.Foundation.Data.Sbo.Utilities;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo.DataObjects;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
    /// <summary>
    /// Abstarct document provider. 
    /// </summary>
    public abstract class SboDocumentProvider<T, S> : SboBOProviderBase<T>, ISboDocumentProvider
        where T : SboDocument<S>, new()
        where S : SboDocumentLine, new()
    {
        /// <summary>
        /// Static fields of a generic class exist once per closed type, so each T,S pair has its
        /// own logger and its own cached flag below.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Null means the LogDocumentAsXML setting has not been read yet; LogDocumentAsXML fills it
        /// on first use.
        /// </summary>
        private static bool? s_logDocumentAsXML = null;

        protected SboDocumentProvider() : base()
        {
        }

        /// <summary>
        /// Creates an empty COM document and wraps it with isNewDocument true, so nothing is loaded
        /// from the database.
        /// </summary>
        public override T GetNewBO()
        {
            try
            {
                s_log.DebugFormat("Getting new document of type '{0}'", typeof(T));
                SAPbobsCOM.IDocuments sboDocument = GetSBODocumentObject();
                return ConvertSboObjectToBO(sboDocument, true);
            }
            catch (FensanixException)
            {
                // Domain errors are rethrown as they are so they are not wrapped a second time by
                // the generic handler below.
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorGettingNewBO(s_log, typeof(T).ToString(), ex), ex);
            }
        }

        /// <summary>
        /// Gets BO by key
        /// </summary>
        public override T GetBO(string key)
        {
            s_log.DebugFormat("Getting document of type '{1}' with key '{0}'", key, typeof(T));
            // The string key is parsed with the database culture, so "125" loads DocEntry 125
            // through the int overload.
            return GetBO(Convert.ToInt32(key, Connection.DbCultureInfo));
        }

        /// <summary>
        /// Updates BO. 
        /// </summary>
        public override void UpdateBO(T bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
        {
            s_log.DebugFormat("Updating document of type '{0}'.", typeof(T));
            // Checks run in a fixed order: null, then open transaction, then business validation,
            // and all of them before the COM object is touched.
            Validate.IsNotNull(bo, "SboDocument");
            if (!Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            // Any reported error stops the update before Update is called, and the errors travel
            // inside the exception.
            var errors = (IsBOValid(bo));
            if (FensanixErrorHelper.HasErrors(errors))
            {
                throw new FensanixException(FensanixErrors.ErrorUpdatingBO(s_log, typeof(T).ToString(), Convert.ToString(bo.DocEntry, CultureInfo.InvariantCulture), errors));
            }

            try
            {
                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Updating document of type '{0}' with docEntry '{1}'", typeof(T), bo.DocEntry);
                }
                // The COM Update returns 0 on success; any other value makes the code read the
                // code and text of the last error from the shared Company.
                if (bo.SboObject.Update() != 0)
                {
                    throw new FensanixException(FensanixErrors.SboErrorUpdatingBO(s_log,
                        typeof(T).ToString(),
                        bo.DocEntry.ToString(Connection.DbCultureInfo),
                        SboConnection.Company.GetLastErrorCode(),
                        SboConnection.Company.GetLastErrorDescription()));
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

        /// <summary>
        /// Reads the app setting once and caches it for the life of the process, so later config
        /// changes are not seen. A missing value or one that does not parse, such as "yes", gives
        /// false; Boolean.TryParse ignores case, so "True" and "true" both give true.
        /// </summary>
        private bool LogDocumentAsXML()
        {
            if (!s_logDocumentAsXML.HasValue)
            {
                bool logDocumentAsXML;
                if (Boolean.TryParse(ConfigMgr.GI.GetAppSetting("LogDocumentAsXML"), out logDocumentAsXML))
                    s_logDocumentAsXML = logDocumentAsXML;
                else
                    s_logDocumentAsXML = false;
            }
            return s_logDocumentAsXML.Value;
        }

        /// <summary>
        /// Adds BO to SAP and returns created BO DocEntry
        /// </summary>
        public override string AddBO(T bo)
        {
            s_log.Debug("Adding document");
            Validate.IsNotNull(bo, "SboDocument");
            if (!Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }
            // Branch and sequence are filled before validation so that IsNewBOValid checks the
            // final values.
            SetBranchIDAndSequenceIfNeeded(bo);

            var errors = (IsNewBOValid(bo));
            if (FensanixErrorHelper.HasErrors(errors))
            {
                // "0" stands for the key because the document has no DocEntry before it is added.
                throw new FensanixException(FensanixErrors.ErrorAddingBO(s_log, typeof(T).ToString(), "0", errors));
            }

            try
            {
                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Adding document of type '{0}'", typeof(T));
                }

                // The full COM XML is logged at Info level, so it shows without debug logging
                // whenever the setting is on.
                if (LogDocumentAsXML())
                    s_log.InfoFormat("AddBo for {0} in XML: {1} {2}", typeof(T), Environment.NewLine, bo.SboObject.GetAsXML());

                // Returns the key string that AddDocumentBO reads from GetNewObjectCode.
                return AddDocumentBO(bo.SboObject);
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

        /// <summary>
        /// Adds a document from XML produced by the caller instead of from a filled COM object. The
        /// serializeBO delegate is called only after branch, sequence and validation have run. If
        /// it serializes the passed rows, the XML therefore includes the BranchID and SequenceCode
        /// set here.
        /// </summary>
        public virtual string AddBOXml(TordeniaBOMBODocumentRow document, List<TordeniaBOMBODocumentLinesRow> documentLines,
            string docObjectType, Func<string> serializeBO)
        {
            s_log.Debug("Adding document xml");
            Validate.IsNotNull(document, "SboDocumentXml");
            if (!Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }
            SetBranchIDAndSequenceIfNeeded(document, documentLines, docObjectType);

            var errors = IsNewBOValid(document, documentLines);
            if (FensanixErrorHelper.HasErrors(errors))
            {
                throw new FensanixException(FensanixErrors.ErrorAddingBO(s_log, typeof(T).ToString(), "0", errors));
            }

            try
            {
                var xmlAsString = serializeBO();

                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Adding document xml of type '{0}'", typeof(T));
                }

                if (LogDocumentAsXML())
                    s_log.InfoFormat("AddBo for {0} in XML: {1} {2}", typeof(T), Environment.NewLine, xmlAsString);

                // With XMLAsString set, GetBusinessObjectFromXML treats its first argument as XML
                // content rather than a file path. The flag is set on the shared Company and is
                // left set afterwards. Index 0 takes the first object in the XML.
                SboConnection.Company.XMLAsString = true;
                var boBo = (SAPbobsCOM.IDocuments)SboConnection.Company.GetBusinessObjectFromXML(xmlAsString, 0);

                return AddDocumentBO(boBo);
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

        /// <summary>
        /// Shared final step for AddBO and AddBOXml: calls Add on the COM document and converts the
        /// result.
        /// </summary>
        private string AddDocumentBO(SAPbobsCOM.IDocuments sboDocument)
        {
            string docKey;

            if (sboDocument.Add() != 0)
            {
                int sapErrorCode;
                string sapErrorMessage;

                SboConnection.Company.GetLastError(out sapErrorCode, out sapErrorMessage);

                // Code -10 is reported as a general error with only the message. Every other code
                // goes to SboErrorAddingBO together with the type name and the code.
                if (sapErrorCode == -10)
                {
                    throw new FensanixException(FensanixErrors.GeneralSAPError(s_log, sapErrorMessage));
                }

                throw new FensanixException(FensanixErrors.SboErrorAddingBO(s_log,
                    typeof(T).ToString(),
                    "0",
                    sapErrorCode,
                    sapErrorMessage));
            }
            // GetNewObjectCode returns the key of the object most recently added through this
            // Company, so it has to follow the Add directly.
            SboConnection.Company.GetNewObjectCode(out docKey);

            return docKey;
        }

        private void SetBranchIDAndSequenceIfNeeded(T bo)
        {
            var startUpValues = StartUpValues.GetStartUpValues(Connection);

            if (startUpValues.UseMultipleBranches && bo.BranchID <= 0)
            {
                if (startUpValues.ListOfBranchBySAPWhsCode != null && bo.Lines.Count > 0 &&
                    !string.IsNullOrEmpty(bo.Lines[0].WarehouseCode) &&
                    startUpValues.ListOfBranchBySAPWhsCode.ContainsKey(bo.Lines[0].WarehouseCode))
                {
                    bo.BranchID = startUpValues.ListOfBranchBySAPWhsCode[bo.Lines[0].WarehouseCode];
                }
                else if (startUpValues.CurrentBranch != null)
                {
                    bo.BranchID = startUpValues.CurrentBranch.BranchID;
                }
            }

            // The sequence lookup runs even when branches are off; a null result leaves the COM
            // SequenceCode untouched.
            var sequenceCode = startUpValues.GetSequence(bo.DocObjectCodeEx, bo.BranchID);
            if (sequenceCode != null)
            {
                bo.SboObject.SequenceCode = sequenceCode.Value;
            }
        }

        /// <summary>
        /// Deletes document from DB. 
        /// </summary>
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
                {
                    s_log.DebugFormat("Deleting document with DocEntry '{0}'", bo.DocEntry);
                }
                // Remove follows the same convention as Update: a nonzero return means failure,
                // with details taken from the Company's last error.
                if (bo.SboObject.Remove() != 0)
                {
                    throw new FensanixException(FensanixErrors.SboErrorDeletingBO(s_log,
                        typeof(T).ToString(),
                        bo.DocEntry.ToString(Connection.DbCultureInfo),
                        SboConnection.Company.GetLastErrorCode(),
                        SboConnection.Company.GetLastErrorDescription()));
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
        /// Reads SboObjectTypeAttribute from T and parses its ObjectType string into SboObjectType.
        /// The value is then cast to the COM BoObjectTypes, which relies on the two enums sharing
        /// numeric values.
        /// </summary>
        [CLSCompliant(false)]
        protected SAPbobsCOM.IDocuments GetSBODocumentObject()
        {
            SboObjectType sboObjectType;
            Enum.TryParse(((SboObjectTypeAttribute)Attribute.GetCustomAttribute(typeof(T), typeof(SboObjectTypeAttribute))).ObjectType, out sboObjectType);

            return SboHelper.GetSBOBusinessObject<SAPbobsCOM.IDocuments>(SboConnection, (SAPbobsCOM.BoObjectTypes)sboObjectType);
        }

        /// <summary>
        /// Returns null for a null COM object. Otherwise the new T is bound to the COM object
        /// through InitDocument, and isNewDocument tells it whether the object is blank or loaded.
        /// </summary>
        [CLSCompliant(false)]
        protected T ConvertSboObjectToBO(SAPbobsCOM.IDocuments obj, bool isNewDocument)
        {
            if (obj == null)
            {
                return null;
            }

            var bo = new T();
            bo.InitDocument(obj, isNewDocument);
            return bo;
        }

        /// <summary>
        /// Always throws, so callers must use the overload that states whether the document is new.
        /// </summary>
        protected override T ConvertSboObjectToBO(Object obj)
        {
            throw new NotSupportedException("Use the method with 2 parameters instead of this method.");
        }

        /// <summary>
        /// Gets BO by key
        /// </summary>
        public T GetBO(int key)
        {
            s_log.DebugFormat("Getting document of type '{1}' with key '{0}'", key, typeof(T));
            SAPbobsCOM.IDocuments sboDocument = null;
            bool releaseObject = true;
            try
            {
                sboDocument = GetSBODocumentObject();
                if (sboDocument.GetByKey(key))
                {
                    s_log.DebugFormat("Document of type '{1}' found with key '{0}'", key, typeof(T));
                    releaseObject = false;
                    var docObject = ConvertSboObjectToBO(sboDocument, false); //sboDocument object is not released here
                    // Batch numbers are not taken from the COM lines. They come from a separate
                    // query per line after the wrapper exists.
                    AddBatchNumberOfDocumentToLines(docObject);
                    return docObject;
                }
                s_log.InfoFormat("No document of type '{1}' found with key '{0}'", key, typeof(T));
                releaseObject = true;
                return null;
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
                if (releaseObject && sboDocument != null)
                {
                    Marshal.ReleaseComObject(sboDocument);
                    sboDocument = null;
                }
            }
        }

        /// <summary>
        /// Whether to add a line is decided by the wrapper list's count, so that list must mirror
        /// the COM lines. A fresh COM document already holds one current line, so the first wrapper
        /// binds to it at its LineNum. Later wrappers call CreateNewDocLine instead.
        /// </summary>
        public S GetNewAddedDocumentLine(T doc)
        {
            S docLine = new S();
            SAPbobsCOM.Document_Lines lines = doc.SboObject.Lines;

            if (doc.Lines.Count == 0)
            {
                docLine.SetObjectAndLineNum(lines, lines.LineNum, true);
            }
            else
            {
                docLine.CreateNewDocLine(lines);
            }

            doc.Lines.Add(docLine);
            return docLine;
        }

        /// <summary>
        /// Same pattern for document-level expenses: the first wrapper binds to the current COM
        /// expense row, and later ones go through CreateNewDocAdditionalExpenses.
        /// </summary>
        public SboDocumentAdditionalExpenses GetNewAddedDocumentAdditionalExpenses(T doc)
        {
            SboDocumentAdditionalExpenses docLine = new SboDocumentAdditionalExpenses();

            if (doc.AdditionalExpenses.Count == 0)
            {
                docLine.SetObjectAndLineNum(doc.SboObject.Expenses, doc.SboObject.Expenses.LineNum, true);
            }
            else
            {
                docLine.CreateNewDocAdditionalExpenses(doc.SboObject.Expenses);
            }

            doc.AdditionalExpenses.Add(docLine);
            return docLine;
        }

        /// <summary>
        /// Same pattern for special lines, using the COM SpecialLines collection.
        /// </summary>
        public SboDocumentSpecialLine GetNewAddedDocumentSpecialLine(T doc)
        {
            SboDocumentSpecialLine docLine = new SboDocumentSpecialLine();

            if (doc.SpecialLines.Count == 0)
            {
                docLine.SetObjectAndLineNum(doc.SboObject.SpecialLines, doc.SboObject.SpecialLines.LineNum, true);
            }
            else
            {
                docLine.CreateNewDocLine(doc.SboObject.SpecialLines);
            }

            doc.SpecialLines.Add(docLine);
            return docLine;
        }

        /// <summary>
        /// The first serial number uses COM index 0 without calling Add. After that, the new index
        /// is the COM count read before Add. For example, with a count of 2, Add creates index 2
        /// and the wrapper points at 2.
        /// </summary>
        public SboSerialNumber GetNewAddedSerialNumber(S docLine)
        {
            SboSerialNumber serialNumber;

            if (docLine.SerialNumbers.Count == 0)
            {
                serialNumber = new SboSerialNumber(docLine.SboObject, docLine.LineNum, 0);
            }
            else
            {
                int newLineNum = docLine.SerialNumbers.SboObjectSerialNumbers.Count;
                docLine.SerialNumbers.SboObjectSerialNumbers.Add();
                serialNumber = new SboSerialNumber(docLine.SboObject, docLine.LineNum, newLineNum);
            }

            docLine.SerialNumbers.Add(serialNumber);
            return serialNumber;
        }

        /// <summary>
        /// Uses SboBatchNumberAdd entries, which are editable, in contrast to the read-only views
        /// loaded by GetBO. After GetBO the wrapper list already holds those views, so its count is
        /// nonzero and the else branch is taken.
        /// </summary>
        public SboBatchNumber GetNewAddedBatchNumber(S docLine)
        {
            SboBatchNumber batchNumber;

            if (docLine.BatchNumbers.Count == 0)
            {
                batchNumber = new SboBatchNumberAdd(docLine.SboObject, docLine.LineNum, 0);
            }
            else
            {
                int newLineNum = docLine.BatchNumbers.SboObjectBatchNumbers.Count;
                docLine.BatchNumbers.SboObjectBatchNumbers.Add();
                batchNumber = new SboBatchNumberAdd(docLine.SboObject, docLine.LineNum, newLineNum);
            }

            docLine.BatchNumbers.Add(batchNumber);
            return batchNumber;
        }

        /// <summary>
        /// Same indexing as serial numbers, but the count and Add go straight to the line's COM
        /// Expenses collection.
        /// </summary>
        public SboDocumentLineAdditionalExpenses GetNewAddedDocumentLineAdditionalExpenses(S docLine)
        {
            SboDocumentLineAdditionalExpenses docLineAdditionalExpenses;

            if (docLine.AdditionalExpenses.Count == 0)
            {
                docLineAdditionalExpenses = new SboDocumentLineAdditionalExpenses(docLine.SboObject, docLine.LineNum, 0);
            }
            else
            {
                int newLineNum = docLine.SboObject.Expenses.Count;
                docLine.SboObject.Expenses.Add();
                docLineAdditionalExpenses = new SboDocumentLineAdditionalExpenses(docLine.SboObject, docLine.LineNum, newLineNum);
            }

            docLine.AdditionalExpenses.Add(docLineAdditionalExpenses);
            return docLineAdditionalExpenses;
        }

        /// <summary>
        /// Runs one query per line. A RecordCount of 0 skips the loop, and each row becomes a
        /// SboBatchNumberView marked read-only through CanEditData.
        /// </summary>
        private void AddBatchNumberOfDocumentToLines(T bo)
        {
            var provider = new TordeniaCommandProviderInternal(Connection);

            foreach (var line in bo.Lines)
            {
                var recordSet = provider.RunQuery(SboCommands.GetQueryGetBatchNumbersDocumentLine(bo, line));

                if (recordSet.RecordCount != 0)
                {
                    while(!recordSet.EoF)
                    {
                        SboBatchNumberView batchNumber = TordeniaInternalBusinessObjectHelper.ConvertSboRecordsetRowToBO<SboBatchNumberView>(recordSet);
                        batchNumber.CanEditData = false;
                        line.BatchNumbers.Add(batchNumber);

                        recordSet.MoveNext();
                    }
                }
            }
        }

        /// <summary>
        /// Checks if document with a given Key exists in DB
        /// </summary>
        public override bool DoesBOExists(string key)
        {
            // Parses the key and defers to the int overload.
            return DoesBOExists(Convert.ToInt32(key));
        }

        /// <summary>
        /// Checks if document with a given Key exists in DB
        /// </summary>
        public bool DoesBOExists(int key)
        {
            // The existence check runs through the shared helper with T's type, without loading a
            // COM object.
            return TordeniaInternalBusinessObjectHelper.DoesBOExists(s_log, Connection, typeof(T), key);
        }

        public void CloseDocument(T bo)
        {
            // Alias that forwards to CloseBO.
            CloseBO(bo);
        }

        /// <summary>
        /// Close BO in SAP
        /// </summary>
        public void CloseBO(T bo)
        {
            // Unlike add, update and delete, closing does not check for an open transaction.
            s_log.DebugFormat("Close document of type '{0}'.", typeof(T));
            Validate.IsNotNull(bo, "bo");
            try
            {
                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Close document of type '{0}' with docEntry '{1}'", typeof(T), bo.DocEntry);
                }
                // Close uses the same nonzero-means-failure convention as the other COM calls.
                if (bo.SboObject.Close() != 0)
                {
                    throw new FensanixException(FensanixErrors.SboErrorClosingBO(s_log,
                        typeof(T).ToString(),
                        bo.DocEntry.ToString(Connection.DbCultureInfo),
                        SboConnection.Company.GetLastErrorCode(),
                        SboConnection.Company.GetLastErrorDescription()));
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
        #region ISboDocumentProvider Members

        [CLSCompliant(false)]
        public SboDocumentLine GetNewAddedBaseDocumentLine(ISboDocument doc)
        {
            // Entry point for ISboDocumentProvider. The cast throws InvalidCastException when doc
            // is not a T.
            return GetNewAddedDocumentLine((T)doc);
        }

        #endregion

        /// <summary>
        /// Applies the same branch and sequence rules as the BO overload, but to the XML row. The
        /// sequence is keyed by the docObjectType passed in rather than by DocObjectCodeEx.
        /// </summary>
        protected void SetBranchIDAndSequenceIfNeeded(TordeniaBOMBODocumentRow document,
            List<TordeniaBOMBODocumentLinesRow> documentLines, string docObjectType)
        {
            var startUpValues = StartUpValues.GetStartUpValues(Connection);

            if (startUpValues.UseMultipleBranches && document.BranchID <= 0)
            {
                if (startUpValues.ListOfBranchBySAPWhsCode != null && documentLines.Count > 0 &&
                    !string.IsNullOrEmpty(documentLines[0].WarehouseCode) &&
                    startUpValues.ListOfBranchBySAPWhsCode.ContainsKey(documentLines[0].WarehouseCode))
                {
                    document.BranchID = startUpValues.ListOfBranchBySAPWhsCode[documentLines[0].WarehouseCode];
                }
                else if (startUpValues.CurrentBranch != null)
                {
                    document.BranchID = startUpValues.CurrentBranch.BranchID;
                }
            }

            var sequenceCode = startUpValues.GetSequence(docObjectType, document.BranchID);
            if (sequenceCode != null)
            {
                document.SequenceCode = sequenceCode.Value;
            }
        }
        /// <summary>
        /// Returns the item code of the first line that the predicate does not mark as a logistic
        /// carrier. For example, with lines "PAL" and "A100" and "PAL" marked as a carrier, it
        /// returns "A100". If the list is empty or every line is a carrier, the passed itemCode is
        /// returned.
        /// </summary>
        protected static string GetFirstNonLogisticCarrierItemCode(List<TordeniaBOMBODocumentLinesRow> documentLines, Func<string, bool> isLogisticCarrier, string itemCode)
        {
            var line = documentLines.FirstOrDefault(l => !isLogisticCarrier(l.ItemCode));
            if (line != null)
                itemCode = line.ItemCode;

            return itemCode;
        }

        /// <summary>
        /// Same selection as above, applied to the BO's line wrappers.
        /// </summary>
        protected static string GetFirstNonLogisticCarrierItemCode(T bo, Func<string, bool> isLogisticCarrier, string itemCode)
        {
            var line = bo.Lines.FirstOrDefault(l => !isLogisticCarrier(l.ItemCode));
            if (line != null)
                itemCode = line.ItemCode;

            return itemCode;
        }

        /// <summary>
        /// The delegate picks a series from the object type and item code; a null result keeps the
        /// row's existing Series.
        /// </summary>
        protected static void SetDocumentSeriesIfNeeded(TordeniaBOMBODocumentRow document,
            Func<string, string, int?> getDocumentSeries,
            string docObjectType, string itemCode)
        {
            var seriesCode = getDocumentSeries(docObjectType, itemCode);
            if (seriesCode != null)
            {
                document.Series = seriesCode.Value;
            }
        }

        /// <summary>
        /// Same rule as above, writing to the BO's Series.
        /// </summary>
        protected static void SetDocumentSeriesIfNeeded(T bo,
    Func<string, string, int?> getDocumentSeries,
    string docObjectType, string itemCode)
        {
            var seriesCode = getDocumentSeries(docObjectType, itemCode);
            if (seriesCode != null)
            {
                bo.Series = seriesCode.Value;
            }
        }

        /// <summary>
        /// Collects the DocEntry of every document that the per-type query reports as not closed.
        /// The recordset is disposed by the using block once reading ends.
        /// </summary>
        protected virtual List<int> GetNonClosedDocuments()
        {
            List<int> docEntryList = new List<int>();

            using (ISboRecordset resultRecordSet = SboRecordsetHelper.RunQuery(s_log, SboCommands.GetNonClosedSboDocuments(typeof(T), Connection.DbTool), Connection))
            {
                while (!resultRecordSet.EoF)
                {
                    docEntryList.Add(resultRecordSet.GetTypedValue<int>("DocEntry"));
                    resultRecordSet.MoveNext();
                }
            }
            return docEntryList;
        }

        /// <summary>
        /// Loads each listed document in full, including the batch-number queries, and checks its
        /// status again. It closes only documents that are still open, one Close call per document.
        /// </summary>
        public virtual void CloseAllDocuments()
        {
            var docs = GetNonClosedDocuments();
            foreach (var docEntry in docs)
            {
                T document = GetBO(docEntry);
                if (document.SboObject.DocumentStatus != SAPbobsCOM.BoStatus.bost_Close)
                    CloseBO(document);
            }
        }
    }
}
