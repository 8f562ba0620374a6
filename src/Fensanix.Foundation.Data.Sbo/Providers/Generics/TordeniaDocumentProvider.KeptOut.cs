using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.Providers.TordeniaTables;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo.Validations;
using Fensanix.Foundation.Data.SqlClient;
using System.Collections.ObjectModel;
using Fensanix.Foundation.Diagnostics;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Transactions;
using Fensanix.Foundation.Collections;
using SysTransaction = System.Transactions;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
    /// <summary>
    /// Provider for TordeniaDocument<TordeniaDocumentLine> and TordeniaDocument<TordeniaDocumentLine1>.
    /// </summary>
    public class TordeniaDocumentProvider<T, S> : TordeniaBOProviderInternalDb<T> where T : TordeniaDocument<S>, new() where S : TordeniaDocumentLine, new()
    {
        #region Protected Methods

        protected TordeniaDocumentProvider()
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns a business document object that is populated with the available values.
        /// </summary>
        /// <param name="key">Key of the business document</param>
        public T GetBO(int key)
        {
            return GetBO(key, false);
        }

        /// <summary>
        /// Returns a business document object that is populated with the available values.
        /// </summary>
        /// <param name="key">Key of the business document</param>
        /// <param name="updateLock">is update lock</param>
        public T GetBO(int key, bool updateLock)
        {
            return GetBO(key.ToString(CultureInfo.InvariantCulture), updateLock);
        }

        /// <summary>
        /// Retuns a new <see cref="TordeniaDocument.Lines"/> object that is populated with
        /// the available default values.
        /// </summary>
        /// <param name="bo">Business document</param>
        /// <param name="autoLineNum">automatic line number</param>
        protected virtual S GetNewLine(T bo, bool autoLineNum)
        {
            // The manual branch uses -1 as a marker; AddLine replaces it with a number read from
            // the database when the line is saved.
            S returnValue = GetNewLineOfBO<S>(bo);
            if (autoLineNum)
            {
                int lineNum = 0;
                foreach (S line in bo.Lines)
                {
                    // The next number is one past the highest existing LineNum, not the count of
                    // lines: lines 0, 1 and 5 give 6. Any line with a null LineNum throws here.
                    lineNum = Math.Max(lineNum, line.LineNum.Value + 1);
                }
                returnValue.LineNum = lineNum;
            }
            else
            {
                returnValue.LineNum = -1;
            }
            returnValue.LineStatus = TordeniaDocumentLineStatus.Open;
            // Defaults to one unit per UoM; CheckBOLine rejects a line whose QuantityPerUom is 0.
            returnValue.QuantityPerUom = 1.0;
            returnValue.Uom = "";
            return returnValue;
        }

        /// <summary>
        /// Retuns a new <see cref="TordeniaDocument.Lines"/> object that is populated with
        /// the available default values and adds a line into bo.Lines.
        /// </summary>
        /// <param name="doc">Business document</param>
        public S GetNewAddedLine(T doc)
        {
            return GetNewAddedLine(doc, false);
        }

        /// <summary>
        /// Retuns a new <see cref="TordeniaDocument.Lines"/> object that is populated with
        /// the available default values and adds a line into bo.Lines.
        /// </summary>
        /// <param name="doc">Business document</param>
        /// <param name="autoLineNum">automatic line number</param>
        public S GetNewAddedLine(T doc, bool autoLineNum)
        {
            S line = GetNewLine(doc, autoLineNum);
            doc.Lines.Add(line);
            return line;
        }

        /// <summary>
        /// Retuns a new object that is populated with the available default values.
        /// </summary>
        public override T GetNewBO()
        {
            var bo = base.GetNewBO();
            bo.Canceled = false;
            // Uses local time, not UTC.
            bo.CreateDateTime = DateTime.Now;
            var info = BusinessObjectsInfo.Instance[typeof(T)];
            bo.ObjType = info.ObjectType;
            bo.DocStatus = TordeniaDocumentStatus.Open;
            return bo;
        }

        /// <summary>
        /// Checks does record exists or not
        /// </summary>
        /// <param name="key">Key of the record</param>
        /// <returns>True if exists, otherwise false</returns>
        public override bool DoesBOExists(string key)
        {
            return DoesBOExists(Convert.ToInt32(key));
        }

        /// <summary>
        /// Checks does record exists or not
        /// </summary>
        /// <param name="key">Key of the record</param>
        /// <returns>True if exists, otherwise false</returns>
        public bool DoesBOExists(int key)
        {
            return TordeniaInternalBusinessObjectHelper.DoesBOExists(s_log, Connection, typeof(T), key);
        }

        #endregion

        #region Protected Methods

        protected override void CheckBO(Collection<FensanixError> errors, T bo, bool baseDocumentIsClosing)
        {
            base.CheckBO(errors, bo, baseDocumentIsClosing);
            foreach (S line in bo.Lines)
            {
                CheckBOLine(errors, line);
            }
        }

        protected virtual void CheckBOLine(Collection<FensanixError> errors, S line)
        {
            var info = BusinessObjectsInfo.Instance[typeof(S)];
            // A BaseType of "-1" counts as "no base document", so BaseEntry is required only when
            // a real base type is set.
            if (line.BaseType != null && line.BaseType != "-1" && (line.BaseEntry == null))
            {
                // Error arguments differ from the check below: a missing DocEntry is reported as
                // -1 here, and LineNum.Value throws if LineNum is null.
                errors.Add(FensanixErrors.BaseEntryNotFilledIn(s_log, info.ObjectType, line.DocEntry ?? -1, line.LineNum.Value));
            }
            if (line.QuantityPerUom == 0)
            {
                errors.Add(FensanixErrors.QuatityPerUomIsZero(s_log, info.ObjectType, line.DocEntry ?? 0, line.LineNum ?? 0));
            }
        }

        /// <summary>
        /// This method sets line number from internal code (line number starts from 0)
        /// </summary>
        protected void SetLineNumsFromCode(T bo)
        {
            // Renumbers every line 0, 1, 2, … in list order and overwrites any LineNum already
            // set; AddBO calls this before saving.
            var lineNum = 0;
            foreach (var line in bo.Lines)
            {
                line.LineNum = lineNum;
                lineNum++;
            }
        }

        protected override void AddLine(SboBusinessObject bo, TordeniaBusinessObjectLine line)
        {
            var documentLine = line as TordeniaDocumentLine;
            var docEntry = 0;
            // The parent is either a header of type T or a line acting as parent, and a line
            // parent is keyed by InternalKey. Either Value throws if the key is null.
            if (bo is T)
            {
                docEntry = ((T) bo).DocEntry.Value;
            }
            else
            {
                docEntry = ((TordeniaDocumentLine) bo).InternalKey.Value;
            }
            // Only lines still holding the -1 marker get a number from the database; lines with a
            // number keep it.
            if (documentLine.LineNum == -1)
            {
                documentLine.LineNum = GetNewLineNum(docEntry, line.GetType());
            }
            // A newly stored line is fully open, so its open quantities start equal to its ordered
            // quantities.
            documentLine.OpenQuantity = documentLine.Quantity;
            documentLine.OpenQuantityUom2 = documentLine.QuantityUom2;
            base.AddLine(bo, line);
        }

        protected override void DeleteLine(TordeniaBusinessObjectLine line)
        {
            var documentLine = line as TordeniaDocumentLine;
            // Any difference between ordered and open quantity means another line has consumed
            // from it, so deletion is refused.
            if (documentLine.Quantity != documentLine.OpenQuantity || documentLine.QuantityUom2 != documentLine.OpenQuantityUom2)
            {
                throw new FensanixException(FensanixErrors.CanNotDeleteConsumedLine(s_log, documentLine.DocEntry, documentLine.LineNum));
            }
            base.DeleteLine(line);
        }

        /// <summary>
        /// Returns a new line of document.
        /// </summary>
        /// <param name="docEntry">Doc Entry</param>
        /// <param name="lineType">Type of the line.</param>
        /// <returns>Returns the next line number</returns>
        private int GetNewLineNum(int docEntry, Type lineType)
        {
            using (var q = new TordeniaCommandProviderInternal(Connection).RunQuery(SboCommandsCommon.GetQueryNewItemNumber(docEntry, lineType, Connection.DbCultureInfo)))
            {
                // A null MAX means no lines exist yet, so numbering starts at 0; for MAX 4 the
                // result is 5.
                var maxLineNum = (int?) q["MAX"];
                if (maxLineNum != null)
                {
                    return (int) maxLineNum + 1;
                }
                return 0;
            }
        }
        #endregion

        #region Protected virtual

        /// <summary>
        /// Closes the document given as an argument
        /// </summary>
        /// <param name="document">document</param>
        public virtual void CloseDocument(T document)
        {
            Validate.IsNotNull(document, nameof(document));
            s_log.DebugFormat("Closing document with docEntry '{0}'", document.DocEntry);
            // The header and all line updates commit together. When nested inside CancelDocument
            // or a consume operation, this joins the outer scope.
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                document.DocStatus = TordeniaDocumentStatus.Closed;

                foreach (S line in document.Lines)
                {
                    // Lines already closed are skipped so their open quantities are left as they
                    // are.
                    if (line.LineStatus != TordeniaDocumentLineStatus.Closed)
                    {
                        CloseLine(line);
                    }
                }
                // The header status is set before UpdateBO so the closed status is saved in the
                // same update as the lines.
                UpdateBO(document, false, true);
                scope.Complete();
            }
        }

        protected virtual void CloseLine(S line)
        {
            line.OpenQuantity = 0;
            // A null second-UoM quantity stays null, so lines that never used a second UoM are not
            // given one.
            if (line.OpenQuantityUom2 != null)
            {
                line.OpenQuantityUom2 = 0;
            }
            line.LineStatus = TordeniaDocumentLineStatus.Closed;
        }

        /// <summary>
        /// Close and cancel the given document.
        /// </summary>
        /// <param name="document">document</param>
        public virtual void CancelDocument(T document)
        {
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                // The cancel flag is set before CloseDocument so that its UpdateBO saves both
                // changes in one transaction.
                document.Canceled = true;
                CloseDocument(document);
                scope.Complete();
            }
        }

        /// <summary>
        /// Consumption from a source line into the target line
        /// The source and the target lines are identified by the same document type
        /// </summary>
        /// <param name="consumerLine">consumer line</param>
        /// <typeparam name="U">Type of consumer line</typeparam>
        internal protected virtual void ConsumeDocLineByDocLine<U>(U consumerLine) where U : TordeniaDocumentLine
        {
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Line of type '{0}' docEntry '{1}' and lineNum '{2}' is consuming '{3}' items from line of type '{4}' docEntry '{5}' and lineNum '{6}'.",
                                      typeof(U), consumerLine.DocEntry, consumerLine.LineNum, consumerLine.Quantity, typeof(S), consumerLine.BaseEntry, consumerLine.BaseLine);
                }
                // The source line is read with an update lock so concurrent consumers cannot
                // reduce the same open quantity at once. A null BaseEntry or BaseLine throws here.
                S sourceLine = GetDocLineOfBO(consumerLine.BaseEntry.Value, consumerLine.BaseLine.Value, true);

                ConsumeDocLineByDocLine(sourceLine, consumerLine);

                scope.Complete();
            }
        }

        /// <summary>
        /// Tells if the line should be closed after quantity reduce
        /// </summary>
        /// <param name="line">line</param>
        /// <returns></returns>
        protected bool CloseLineAfterQuantityReduce(S line)
        {
            // A value of zero or below counts as closed, so over-consumption into negative open
            // quantity also closes the line.
            return line.OpenQuantity <= 0;
        }

        /// <summary>
        /// Consumption from a source line into the target line
        /// The source and the target lines are identified by the same document type
        /// </summary>
        /// <param name="sourceLine">source line</param>
        /// <param name="consumerLine">consumer line</param>
        /// <typeparam name="U">Type of consumer line</typeparam>
        protected virtual void ConsumeDocLineByDocLine<U>(S sourceLine, U consumerLine) where U : TordeniaDocumentLine
        {
            bool willBeClosed = false;

            consumerLine.ItemCode = sourceLine.ItemCode;
            consumerLine.ItemDescription = sourceLine.ItemDescription;

            // No lower bound is checked: open 10 minus consumed 12 leaves -2, and the line is then
            // closed.
            sourceLine.OpenQuantity = sourceLine.OpenQuantity - (double)consumerLine.Quantity;
            // The second-UoM quantity is reduced only when both lines carry one; otherwise it is
            // left untouched.
            if (consumerLine.QuantityUom2.HasValue && sourceLine.OpenQuantityUom2.HasValue)
            {
                sourceLine.OpenQuantityUom2 = sourceLine.OpenQuantityUom2.Value - consumerLine.QuantityUom2.Value;
            }

            if (CloseLineAfterQuantityReduce(sourceLine))
            {
                CloseLine(sourceLine);
                willBeClosed = true;
            }

            BeforeSaveConsumeDocLineByDocLine(sourceLine, consumerLine);

            // The source line is saved before the document is re-read, so the check below sees
            // this line as closed.
            UpdateLineOfBO(sourceLine);

            if (willBeClosed)
            {
                // The document is re-read with a lock; closing it happens only when every line,
                // including this one, is closed.
                T doc = GetBO(sourceLine.DocEntry.Value, true);
                var allLinesClosed = true;
                foreach (var line in doc.Lines)
                {
                    if (line.LineStatus != TordeniaDocumentLineStatus.Closed)
                    {
                        allLinesClosed = false;
                        break;
                    }
                }
                if (allLinesClosed)
                {
                    CloseDocument(doc);
                }
            }
        }

        /// <summary>
        /// Returns document line with given doc entry and line num from database.
        /// </summary>
        /// <param name="docEntry">Document entry</param>
        /// <param name="lineNum">Document line num</param>
        /// <param name="updateLock">Update lock</param>
        /// <returns>Document line business object</returns>
        protected virtual S GetDocLineOfBO(int docEntry, int lineNum, bool updateLock)
        {
            var coll = new CollectionWithDispose<S>();

            var whereClause = SboCommandsCommon.GetWhereClauseGetDocLine(docEntry, lineNum, Connection.DbCultureInfo);
            TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log, Connection, typeof(S), whereClause, null, updateLock, coll);

            // Returns null when no such line exists; the consuming caller does not check for null.
            if (coll.Count == 0)
            {
                return null;
            }

            return coll[0];
        }

        /// <summary>
        /// Perform additional task before save line (line has already modified quantities)
        /// </summary>
        /// <param name="sourceLine">Source line</param>
        /// <param name="consumerLine">Consumer line</param>
        protected virtual void BeforeSaveConsumeDocLineByDocLine<U>(S sourceLine, U consumerLine)
        {
        }

        /// <summary>
        /// Changes quantities (adds a difference to OpenQuantities).
        /// Usefull also for changing common line properties because line has no interface to change them by line
        /// </summary>
        /// <param name="quantity">New quantity</param>
        /// <param name="quantityUom2">New quantity2</param>
        /// <param name="line">Line</param>
        public void ChangeQuantity(double quantity, double? quantityUom2, TordeniaDocumentLine line)
        {
            // diff is old quantity minus new: raising the quantity from 10 to 12 gives diff -2 and
            // adds 2 to the open quantity.
            var diff = line.Quantity - quantity;
            line.Quantity = quantity;
            // Quantity is assigned before this check, so a throw leaves the line with the new
            // Quantity but the old OpenQuantity.
            if (line.OpenQuantity - diff < 0)
            {
                throw new FensanixException(FensanixErrors.OpenQuantityOnDocLineLowerThanZero(s_log, line.DocEntry, line.LineNum));
            }
            line.OpenQuantity = line.OpenQuantity - diff;
            if (quantityUom2 != null)
            {
                // The second-UoM quantity is adjusted only when the line already has one; a new
                // value for a line without it is ignored.
                if (line.QuantityUom2 != null)
                {
                    var diffUom2 = line.QuantityUom2.Value - quantityUom2.Value;
                    line.QuantityUom2 = quantityUom2;
                    if (line.OpenQuantityUom2.Value - diffUom2 < 0)
                    {
                        throw new FensanixException(FensanixErrors.OpenQuantityUom2OnDocLineLowerThanZero(s_log, line.DocEntry, line.LineNum));
                    }
                    line.OpenQuantityUom2 = line.OpenQuantityUom2.Value - diffUom2;
                }
            }
        }

        /// <summary>
        /// Changes quantities (adds a difference to OpenQuantities).
        /// Usefull also for changing common line properties because line has no interface to change them by line
        /// </summary>
        /// <param name="quantity">New quantity</param>
        /// <param name="line">Line</param>
        public void ChangeQuantity(double quantity, TordeniaDocumentLine line)
        {
            ChangeQuantity(quantity, null, line);
        }

        public override string AddBO(T bo)
        {
            SetLineNumsFromCode(bo);
            return base.AddBO(bo);
        }

        protected virtual List<T> GetNonClosedDocuments()
        {
            var documentsList = new List<T>();
            // Selects by the status code 'C' in SQL; the loop below still rechecks DocStatus on
            // each loaded document.
            var whereClause = $"{SqlCommandHelper.EscapeColumnName("DocStatus")} != {SqlCommandHelper.FormatColumnValue('C', Connection.DbCultureInfo)}";
            GetBOsByWhereClause(s_log, whereClause, null, 0, false, documentsList, true);

            return documentsList;
        }

        public virtual void CloseAllDocuments()
        {
            var docs = GetNonClosedDocuments();
            foreach (var doc in docs)
            {
                if (doc.DocStatus != TordeniaDocumentStatus.Closed)
                {
                    CloseDocument(doc);
                }
            }
        }
        #endregion

        #region Private Data
        private static readonly ILog s_log = LogProviderCommon.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        #endregion
    }
}
