using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using SAPbobsCOM;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Reflection;
using System.Transactions;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
    /// <summary>
    /// Abstract generic document provider class.
    /// </summary>
    /// <typeparam name="T">Document Type</typeparam>
    /// <typeparam name="S">Document child lines type</typeparam>
    public abstract class TordeniaBasicDocumentProvider<T, S> : TordeniaBOProviderInternalDb<T>
        where T : TordeniaBasicDocument<S>, new()
        where S : TordeniaBasicDocumentLine, new()
    {
        /// <summary>
        /// A logger instance for this class
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        protected TordeniaBasicDocumentProvider()
        {
        }
        /// <summary>
        /// Gets T type object from database
        /// </summary>
        /// <param name="key">Key for T object</param>
        /// <returns>TordeniaBasicDocument&lt;S&gt;?</returns>
        public T GetBO(int key)
        {
            return GetBO(key, false);
        }
        
        /// <summary>
        /// Gets T type object from database
        /// </summary>
        /// <param name="key">Key for T object</param>
        /// <param name="updateLock">Flag for querying record with update lock</param>
        /// <returns>TordeniaBasicDocument&lt;S&gt;?</returns>
        public T GetBO(int key, bool updateLock)
        {
            return GetBO(key.ToString(CultureInfo.InvariantCulture), updateLock);
        }

        /// <summary>
        /// Gets a new S type line of the document.
        /// </summary>
        /// <param name="bo">The bo.</param>
        /// <param name="autoLineNum">if set to <c>true</c> [automatic line number].</param>
        /// <returns>TordeniaBasicDocumentLine?</returns>
        protected virtual S GetNewLine(T bo, bool autoLineNum)
        {
            // Line numbers continue from the highest LineNum already in the document, so gaps are
            // kept: lines 0, 1 and 4 give 5, and an empty document gives 0.
            S line = GetNewLineOfBO<S>(bo);
            if (autoLineNum)
            {
                int lineNum = 0;
                foreach (S uoLine in bo.Lines)
                {
                    // LineNum.Value throws if any existing line has no line number, so every line
                    // already in the collection must carry one.
                    lineNum = Math.Max(lineNum, uoLine.LineNum.Value + 1);
                }
                line.LineNum = lineNum;
            }
            else
            {
                // -1 defers numbering: AddLine replaces it with the next number read from the
                // database when the line is saved.
                line.LineNum = -1;
            }

            line.LineStatus = TordeniaDocumentLineStatus.Open;
            return line;
        }

        /// <summary>
        /// Gets S type object;
        /// </summary>
        /// <typeparam name="L">Document line extension type</typeparam>
        /// <param name="bo">Bo.</param>
        /// <param name="lines">Lines</param>
        /// <param name="autoLineNum">if set to <c>true</c> [automatic line number].</param>
        /// <returns></returns>
        protected virtual L GetNewExtraLineOfBO<L>(T bo, CollectionWithDispose<L> lines, bool autoLineNum) where L : TordeniaBasicDocumentLine, new()
        {
            // Same numbering rule as GetNewLine, but taken over the given extension collection
            // instead of bo.Lines, so each line type is numbered on its own.
            L line = GetNewLineOfBO<L>(bo);
            if (autoLineNum)
            {
                int lineNum = 0;
                foreach (L uoLine in lines)
                {
                    lineNum = Math.Max(lineNum, uoLine.LineNum.Value + 1);
                }
                line.LineNum = lineNum;
            }
            else
            {
                line.LineNum = -1;
            }

            line.LineStatus = TordeniaDocumentLineStatus.Open;
            return line;
        }

        /// <summary>
        /// Gets new line which will be added in SBO object after that.
        /// </summary>
        /// <param name="doc">The Document.</param>
        /// <returns>S type object</returns>
        public S GetNewAddedLine(T doc)
        {
            return GetNewAddedLine(doc, false);
        }

        /// <summary>
        /// Gets new line which will be added in SBO object after that.
        /// </summary>
        /// <param name="doc">The Document.</param>
        /// <param name="autoLineNum">if set to <c>true</c> [automatic line number].</param>
        /// <returns>S type object</returns>
        public S GetNewAddedLine(T doc, bool autoLineNum)
        {
            S line = GetNewLine(doc, autoLineNum);
            // The line is attached to the document only here; GetNewLine alone returns a line that
            // the document does not yet hold.
            doc.Lines.Add(line);
            return line;
        }

        /// <summary>
        /// Gets an empty T type object
        /// </summary>
        /// <returns>TordeniaBasicDocument&lt;S&gt;?</returns>
        public override T GetNewBO()
        {
            T newBo = base.GetNewBO();
            // New documents start open and not canceled; CancelDocument and CloseDocument are the
            // only places here that change these flags.
            newBo.Canceled = false;

            // Getting new boInfo for inserting proper objtype value
            BusinessObjectInfo boInfo = BusinessObjectsInfo.Instance[typeof(T)];
            // ObjType comes from the registered metadata for T, so the object type always matches
            // the concrete document class.
            newBo.ObjType = boInfo.ObjectType;

            newBo.DocStatus = TordeniaDocumentStatus.Open;           

            return newBo;
        }

        /// <summary>
        /// Does BO exists in the database.
        /// </summary>
        /// <param name="key">Primary key of the business object.</param>
        /// <returns>True if exists, false if not.</returns>
        public override bool DoesBOExists(string key)
        {
            // Convert.ToInt32 throws on a key that is not an integer, and returns 0 for a null
            // key.
            return DoesBOExists(Convert.ToInt32(key));
        }

        /// <summary>
        /// Does BO exists in the database.
        /// </summary>
        /// <param name="key">Primary key of the business object.</param>
        /// <returns>True if exists, false if not.</returns>
        public bool DoesBOExists(int key)
        {
            return TordeniaInternalBusinessObjectHelper.DoesBOExists(s_log, Connection, typeof(T), key);
        }

        /// <summary>
        /// Implementaion of the base method. Checks the BO for anormalities and potential problems.
        /// </summary>
        /// <param name="errors">Already generated errors on the BO.</param>
        /// <param name="bo">The BO.</param>
        /// <param name="baseDocumentIsClosing">Indicates whether the base document is setting to closed status.</param>
        protected override void CheckBO(Collection<FensanixError> errors, T bo, bool baseDocumentIsClosing)
        {
            // Header checks run before line checks, so header errors come first in the collection.
            base.CheckBO(errors, bo, baseDocumentIsClosing);

            foreach (S line in bo.Lines)
            {
                CheckBOLine(errors, line);
            }
        }

        /// <summary>
        /// Checks the BO line for anormalities and potential problems.
        /// </summary>
        /// <param name="errors">Already generated errors on the BO.</param>
        /// <param name="line">BO line.</param>
        protected virtual void CheckBOLine(Collection<FensanixError> errors, S line)
        {
        }

        /// <summary>
        /// Adds line into SBO object, and if not specified, counts new line number (by DocEntry).
        /// </summary>
        /// <param name="bo">SboBusinessObject object.</param>
        /// <param name="line">Line object that will be added.</param>
        protected override void AddLine(SboBusinessObject bo, TordeniaBusinessObjectLine line)
        {
            TordeniaBasicDocumentLine docLine = line as TordeniaBasicDocumentLine;
            int boDocEntry = 0;
            //Check that primary key of SBO object is TordeniaBasicDocumentKey (key for documents) or 
            //                                       TordeniaBasicDocumentLineKey (key for OperationDocumentLines)
            if(bo is T)
            {
                // The owner is either the document itself (use DocEntry) or a document line that
                // owns sub-lines (use its InternalKey).
                boDocEntry = ((T)(object)bo).DocEntry.Value;
            }
            else
            {
                // Any owner that is not T must be a TordeniaBasicDocumentLine, or this cast
                // throws.
                boDocEntry = ((TordeniaBasicDocumentLine)(object)bo).InternalKey.Value;
            }
            // Only lines left at -1 are renumbered; a number given by the caller is kept as it is.
            if (docLine.LineNum == -1)
            {
                docLine.LineNum = GetNewLineNum(boDocEntry, line.GetType());
            }

            // The line number must be set before the base add, which writes the line.
            base.AddLine(bo, line);
        }

        /// <summary>
        /// Deletes the SBO object line.
        /// </summary>
        /// <param name="line">Line object that will be deleted.</param>
        protected override void DeleteLine(TordeniaBusinessObjectLine line)
        {
            base.DeleteLine(line);
        }

        /// <summary>
        /// Return a new Line number - for the lineType.
        /// </summary>
        /// <param name="docEntry">Document Entry.</param>
        /// <param name="lineType">Type of line.</param>
        /// <returns>Line number.</returns>
        private int GetNewLineNum(int docEntry, Type lineType)
        {            
            // The next number is MAX + 1 for this document and line type; with no rows MAX is null
            // and numbering starts at 0. Lines saved at 0, 1 and 3 give 4.
            using (ISboRecordset reader = new TordeniaCommandProviderInternal(Connection).RunQuery(SboCommands.GetQueryNewItemNumber(docEntry, lineType, Connection.DbCultureInfo)))
            {
                int? max = (int?)reader["MAX"];
                if (max.HasValue)
                {
                    return max.Value + 1;
                }
                return 0;
            }
        }

        /// <summary>
        /// Closes the extra document lines.
        /// </summary>
        /// <typeparam name="L">Document line extension type</typeparam>
        /// <param name="document">Document</param>
        /// <param name="lines">Lines</param>
        public virtual void CloseExtraDocumentLines<L>(T document, CollectionWithDispose<L> lines) where L : TordeniaBasicDocumentLine, new()
        {
            s_log.DebugFormat("Closing document lines with docEntry '{0}'", document.DocEntry);

            // All extra lines close inside one transaction, so a failure part way leaves none of
            // them closed.
            using (TransactionScope transaction = TordeniaDbConnection.GetNewTransactionScope())
            {
                foreach (L line in lines)
                {
                    // Lines that are already closed are skipped, so calling this again has no
                    // further effect on them.
                    if (line.LineStatus != TordeniaDocumentLineStatus.Closed)
                    {
                        CloseExtraLine(line);
                    }
                }

                transaction.Complete();
            }
        }

        /// <summary>
        /// Closes the document.
        /// </summary>
        /// <param name="document">Document</param>
        public virtual void CloseDocument(T document)
        {
            s_log.DebugFormat("Closing document with docEntry '{0}'", document.DocEntry);

            using (TransactionScope transaction = TordeniaDbConnection.GetNewTransactionScope())
            {
                // The header status is set before the lines and saved together with them by the
                // single UpdateBO below.
                document.DocStatus = TordeniaDocumentStatus.Closed;

                foreach (S line in document.Lines)
                {
                    if (line.LineStatus != TordeniaDocumentLineStatus.Closed)
                    {
                        CloseLine(line);
                    }
                }

                // Only the document is written here; the line status changes reach the database
                // through this update.
                this.UpdateBO(document, false, false);
                transaction.Complete();
            }
        }

        /// <summary>
        /// Closes the line.
        /// </summary>
        /// <param name="line">The line.</param>
        protected virtual void CloseLine(S line)
        {
            line.LineStatus = TordeniaDocumentLineStatus.Closed;

            // CloseExtraLine is called so that an override of it also runs for ordinary document
            // lines.
            this.CloseExtraLine<S>(line);
        }

        /// <summary>
        /// Closes the extra line.
        /// </summary>
        /// <typeparam name="L"></typeparam>
        /// <param name="line">The line.</param>
        protected virtual void CloseExtraLine<L>(L line) where L : TordeniaBasicDocumentLine, new ()
        {
            line.LineStatus = TordeniaDocumentLineStatus.Closed;
        }

        /// <summary>
        /// Cancels the document.
        /// </summary>
        /// <param name="document">Document</param>
        public virtual void CancelDocument(T document)
        {
            // The outer scope joins the canceled flag and the close into one unit; the scope
            // opened in CloseDocument runs inside it.
            using (TransactionScope transaction = TordeniaDbConnection.GetNewTransactionScope())
            {      
                // Canceled is set before CloseDocument so that the same UpdateBO saves it.
                document.Canceled = true;
                CloseDocument(document);

                transaction.Complete();
            }
        }

        /// <summary>
        /// Retrives document line object from db by docentry and line number
        /// </summary>
        protected virtual S GetDocLineOfBO(int docEntry, int lineNum, bool updateLock)
        {         

            CollectionWithDispose<S> bos = new CollectionWithDispose<S>();
            string where = SboCommands.GetWhereClauseGetDocLine(docEntry, lineNum, Connection.DbCultureInfo);
            // The query may return several rows, but only the first is used; with none, null is
            // returned.
            TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log, Connection, typeof(S), where, null, updateLock, bos);
            if (bos.Count == 0)
            {
                return default(S);
            }        
            return bos[0];
            
        }
    }
}
