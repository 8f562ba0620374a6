using System;
using System.Collections.Generic;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using System.Globalization;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.SqlClient;
using System.Transactions;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
    /// <summary>
    /// Base SBO generic data provider for managing TordeniaDocuments. Contains CRUD operations only.
    /// </summary>
    public class TordeniaDocumentProvider<T, S> :
        TordeniaBOProviderInternalDb<T>
        where T : TordeniaDocument<S>, new()
        where S : TordeniaDocumentLine, new()
    {
        #region Logging
        /// <summary>
        /// A reference to the class logger.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the TordeniaDocument provider.
        /// </summary>
        protected TordeniaDocumentProvider() : base() { }
        #endregion

        #region CRUD
        /// <summary>
        /// Retreives the TordeniaDocument information BO from the database.
        /// </summary>
        /// <param name="key">Key of the TordeniaDocument</param>
        /// <returns>The TordeniaDocument information BO</returns>
        public T GetBO(int key)
        {
            return GetBO(key, false);
        }
        /// <summary>
        /// Retreives the TordeniaDocument information BO from the database.
        /// </summary>
        /// <param name="key">Key of the TordeniaDocument</param>
        /// <param name="updateLock">Keep DB lock for update or not</param>
        /// <returns>The TordeniaDocument information BO</returns>
        public T GetBO(int key, bool updateLock)
        {
            return GetBO(key.ToString(CultureInfo.InvariantCulture), updateLock);
        }
        /// <summary>
        /// Returns new BO generated from the schema of the database table.
        /// </summary>
        /// <returns>New BO object</returns>
        public override T GetNewBO()
        {
            // Defaults: not canceled, created now in local time, object type taken from the
            // registered type info, status Open.
            T bo = base.GetNewBO();

            // sets default values
            bo.Canceled = false;
            bo.CreateDateTime = DateTime.Now;

            var boInfo = BusinessObjectsInfo.Instance[typeof(T)];
            bo.ObjType = boInfo.ObjectType;

            bo.DocStatus = TordeniaDocumentStatus.Open;

            return bo;
        }
        /// <summary>
        /// Returns new line for the specified BO
        /// </summary>
        /// <param name="bo">The BO, the line will be for</param>
        /// <returns>The requested object, populated with default values</returns>
        protected virtual S GetNewLine(T bo, bool autoLineNum)
        {
            // With autoLineNum the new number is one above the highest in memory: lines 0, 1 and 4
            // give 5; no lines give 0. Otherwise -1 marks the line to be numbered when AddLine
            // saves it.
            var line = GetNewLineOfBO<S>(bo);

            if (autoLineNum)
            {
                int lineNum = 0;

                foreach (var item in bo.Lines)
                {
                    lineNum = Math.Max(lineNum, (int)(item.LineNum) + 1);
                }

                line.LineNum = lineNum;
            }
            else
                line.LineNum = -1;

            line.LineStatus = TordeniaDocumentLineStatus.Open;
            // Defaults to one unit per UoM because CheckBOLine rejects a QuantityPerUom of zero.
            line.QuantityPerUom = 1;
            line.Uom = "";

            return line;
        }

        public S GetNewAddedLine(T doc)
        {
            return this.GetNewAddedLine(doc, false);
        }

        public S GetNewAddedLine(T doc, bool autoLineNum)
        {
            S line = GetNewLine(doc, autoLineNum);
            doc.Lines.Add(line);

            return line;
        }
        /// <summary>
        /// Determines whether the TordeniaDocument exists in the database.
        /// </summary>
        /// <param name="key">Identifier of the TordeniaDocument</param>
        /// <returns>TRUE if TordeniaDocument exists, FALSE otherwise</returns>
        public override bool DoesBOExists(string key)
        {
            // Convert.ToInt32 turns a null key into 0 and throws on text that is not a number.
            return DoesBOExists(Convert.ToInt32(key));
        }
        /// <summary>
        /// Determines whether the TordeniaDocument exists in the database.
        /// </summary>
        /// <param name="key">Identifier of the TordeniaDocument</param>
        /// <returns>TRUE if TordeniaDocument exists, FALSE otherwise</returns>
        public bool DoesBOExists(int key)
        {
            return TordeniaInternalBusinessObjectHelper.DoesBOExists(s_log, Connection, typeof(T), key);
        }
        /// <summary>
        /// Converts an object pulled from the database into a businessObject.
        /// These kind of businessObjects should never be pulled from a sboObject.
        /// </summary>
        /// <param name="obj">The targetobject</param>
        protected override T ConvertSboObjectToBO(object obj)
        {
            throw new NotSupportedException("Documents can not be converted from an SBO object");
        }
        /// <summary>
        /// Checks the received DocEntry
        /// </summary>
        protected override void CheckBO(System.Collections.ObjectModel.Collection<FensanixError> errors, T bo, bool baseDocumentIsClosing)
        {
            base.CheckBO(errors, bo, baseDocumentIsClosing);

            foreach (var line in bo.Lines)
            {
                CheckBOLine(errors, line);
            }
        }
        /// <summary>
        /// Checks the received line
        /// </summary>
        protected virtual void CheckBOLine(System.Collections.ObjectModel.Collection<FensanixError> errors, S line)
        {
            var boInfo = BusinessObjectsInfo.Instance[typeof(S)];

            // A BaseType of null or "-1" means the line has no base document, so BaseEntry is only
            // required otherwise.
            if (line.BaseType != null && line.BaseType != "-1")
            {
                if (!line.BaseEntry.HasValue)
                    errors.Add(FensanixErrors.BaseEntryNotFilledIn(s_log, boInfo.ObjectType, line.DocEntry.GetValueOrDefault(-1), (int)line.LineNum));
            }

            if (line.QuantityPerUom == 0)
            {
                errors.Add(FensanixErrors.QuatityPerUomIsZero(s_log, boInfo.ObjectType, line.DocEntry ?? 0, line.LineNum ?? 0));
            }
        }
        protected void SetLineNumsFromCode(T bo)
        {
            // Renumbers every line from zero in list order, overwriting any numbers given before,
            // so a new document always has the numbers 0..n-1.
            int newLineNum = 0;
            foreach (var line in bo.Lines)
            {
                line.LineNum = newLineNum;
                newLineNum++;
            }
        }
        /// <summary>
        /// Adds the given line to the database.
        /// </summary>
        protected override void AddLine(SboBusinessObject bo, TordeniaBusinessObjectLine line)
        {
            var documentLine = line as TordeniaDocumentLine;
            int docEntry = 0;

            if (bo is T)
            {
                docEntry = ((T)bo).DocEntry.Value;
            }
            else // for recounting we need the detail row docEntry
            {
                // When the parent is itself a document line, its InternalKey is used as the
                // docEntry for line numbering.
                docEntry = ((TordeniaDocumentLine)(object)bo).InternalKey.Value;
            }


            // Only lines still marked -1 are numbered from the database; explicit numbers are
            // kept.
            if (documentLine.LineNum == -1)
                documentLine.LineNum = GetNewLineNum(docEntry, line.GetType());

            // A new line starts fully open; later consumption reduces these open quantities.
            documentLine.OpenQuantity = documentLine.Quantity;
            documentLine.OpenQuantityUom2 = documentLine.QuantityUom2;

            base.AddLine(bo, line);
        }
        /// <summary>
        /// Delete the given line (from the database)
        /// </summary>
        /// <param name="line">The BO</param>
        protected override void DeleteLine(TordeniaBusinessObjectLine line)
        {
            var pmxdocLine = line as TordeniaDocumentLine;

            // A line is consumed once its open quantity differs from its quantity in either unit,
            // and such a line must not be deleted.
            if (pmxdocLine.Quantity != pmxdocLine.OpenQuantity || pmxdocLine.QuantityUom2 != pmxdocLine.OpenQuantityUom2)
            {
                throw new FensanixException(FensanixErrors.CanNotDeleteConsumedLine(s_log, pmxdocLine.DocEntry, pmxdocLine.LineNum));
            }

            base.DeleteLine(line);
        }
        private int GetNewLineNum(int docEntry, Type lineType)
        {
            var providerHelper = new TordeniaCommandProviderInternal(Connection);
            using (ISboRecordset rs = providerHelper.RunQuery(SboCommands.GetQueryNewItemNumber(docEntry, lineType, Connection.DbCultureInfo)))
            {
                // MAX is null when the document has no lines yet, so the first line gets number 0.
                if ((int?)rs["MAX"] != null)
                    return ((int)rs["MAX"]) + 1;
                else
                    return 0;
            }
        }
        #endregion

        public virtual void CloseDocument(T document)
        {
            Validate.IsNotNull(document, "document");

            s_log.DebugFormat("Closing document with docEntry '{0}'", document.DocEntry);

            // Header and all line status changes are saved in one scope, so either the whole
            // document closes or nothing does.
            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                document.DocStatus = TordeniaDocumentStatus.Closed;

                foreach (var line in document.Lines)
                {
                    if (line.LineStatus != TordeniaDocumentLineStatus.Closed)
                        CloseLine(line);
                }

                // Passes true for baseDocumentIsClosing so checks run in closing mode.
                UpdateBO(document, false, true);

                scope.Complete();
            }
        }

        protected virtual void CloseLine(S line)
        {
            line.OpenQuantity = 0;
            
            if (line.OpenQuantityUom2.HasValue)
                line.OpenQuantityUom2 = 0;
            
            line.LineStatus = TordeniaDocumentLineStatus.Closed;
        }

        public virtual void CancelDocument(T document)
        {
            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                // Canceling is closing with the Canceled flag set, both within one transaction.
                document.Canceled = true;

                CloseDocument(document);

                scope.Complete();
            }
        }

        protected internal virtual void ConsumeDocLineByDocLine<U>(U consumerLine) where U : TordeniaDocumentLine
        {
            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                if (s_log.IsDebugEnabled)
                    s_log.DebugFormat("Line of type '{0}' docEntry '{1}' and lineNum '{2}' is consuming '{3}' items from line of type '{4}' docEntry '{5}' and lineNum '{6}'.", typeof(U), consumerLine.DocEntry, consumerLine.LineNum, consumerLine.Quantity, typeof(S), consumerLine.BaseEntry, consumerLine.BaseLine);

                // Loads the base line with an update lock so concurrent consumers cannot reduce
                // the same open quantity at once.
                S originalDocLine = GetDocLineOfBO(consumerLine.BaseEntry.Value, consumerLine.BaseLine.Value, true);

                ConsumeDocLineByDocLine(originalDocLine, consumerLine);

                scope.Complete();
            }
        }

        /// <summary>
        /// Negative open quantity after over-consumption also closes the line.
        /// </summary>
        protected bool CloseLineAfterQuantityReduce(S line)
        {
            //NOTE
            // in certain cases it can happen, that the sourceline OpenQuantity will be not 0 just negative 
            // it must be also closed in this case!
            return (line.OpenQuantity <= 0);
        }

        /// <summary>
        /// Link the document lines. Close the current and update the consuming lines BaseEntry and Line .
        /// </summary>
        protected virtual void ConsumeDocLineByDocLine<U>(S sourceLine, U consumerLine) where U : TordeniaDocumentLine
        {
            bool closeSourceDoc = false;

            consumerLine.ItemCode = sourceLine.ItemCode;
            consumerLine.ItemDescription = sourceLine.ItemDescription;

            // The open quantity may go below zero here; over-consumption is not rejected.
            sourceLine.OpenQuantity -= consumerLine.Quantity;

            if (consumerLine.QuantityUom2 != null)
            {
                // The second unit is reduced only when both lines carry one; otherwise it is left
                // untouched.
                if (sourceLine.OpenQuantityUom2 != null)
                    sourceLine.OpenQuantityUom2 -= (double)consumerLine.QuantityUom2;
            }

            if (CloseLineAfterQuantityReduce(sourceLine))
            {
                CloseLine(sourceLine);

                closeSourceDoc = true;
            }

            // The hook runs before the source line is saved, so overrides can still change it.
            BeforeSaveConsumeDocLineByDocLine(sourceLine, consumerLine);

            UpdateLineOfBO(sourceLine);


            if (closeSourceDoc)
            {
                // The document is reloaded with a lock after the line is saved, so the check sees
                // the saved status of every line.
                T doc = this.GetBO((int)sourceLine.DocEntry, true);
                var closeDocument = true;

                foreach (var line in doc.Lines)
                {
                    if (line.LineStatus != TordeniaDocumentLineStatus.Closed)
                    {
                        closeDocument = false;
                        break;
                    }
                }

                if (closeDocument)
                    CloseDocument(doc);
            }
        }

        protected virtual S GetDocLineOfBO(int docEntry, int lineNum, bool updateLock)
        {
            var detailResult = new CollectionWithDispose<S>();
            var where = SboCommands.GetWhereClauseGetDocLine(docEntry, lineNum, Connection.DbCultureInfo);
            TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log, Connection, typeof(S), where, null, updateLock, detailResult);

            if (detailResult.Count == 0)
                return null;
            else
                return detailResult[0];
        }

        protected virtual void BeforeSaveConsumeDocLineByDocLine<U>(S sourceLine, U consumerLine)
        {
        }

        /// <summary>
        /// Modify the lines of the document without saving it. Can not change line total.
        /// </summary>
        /// <param name="quantity">Quantity</param>
        /// <param name="quantityUom2">Measured quantity</param>
        /// <param name="line">Line to modify</param>
        public void ChangeQuantity(double quantity ,double? quantityUom2, TordeniaDocumentLine line)
        {
            // Positive when the quantity shrinks; for example quantity 10, open 4, new quantity 7
            // gives a change of 3 and open 1. Shrinking to 5 would leave open -1 and throws.
            double changeQuantity = line.Quantity - quantity;

            // The quantity is set before the open check, so when the check throws the line is left
            // holding the new quantity.
            line.Quantity = quantity;

            if (line.OpenQuantity - changeQuantity < 0)
                throw new FensanixException(FensanixErrors.OpenQuantityOnDocLineLowerThanZero(s_log, line.DocEntry, line.LineNum));

            line.OpenQuantity -= changeQuantity;

            if (quantityUom2.HasValue)
            {
                // A second-unit value is ignored for lines that have no second-unit quantity.
                if (line.QuantityUom2.HasValue)
                {
                    double changeQuantityUom2 = line.QuantityUom2.Value - quantityUom2.Value;

                    line.QuantityUom2 = quantityUom2;

                    // Assumes OpenQuantityUom2 has a value whenever QuantityUom2 does.
                    if (line.OpenQuantityUom2.Value - changeQuantityUom2 < 0)
                        throw new FensanixException(FensanixErrors.OpenQuantityUom2OnDocLineLowerThanZero(s_log, line.DocEntry, line.LineNum));

                    line.OpenQuantityUom2 -= changeQuantityUom2;
                }
            }
        }
        /// <summary>
        /// Modify the lines of the document without saving it. Can not change line total.
        /// </summary>
        /// <param name="quantity">Quantity</param>
        /// <param name="line">Line to modify</param>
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
            var notClosedDocuments = new List<T>();
            // Filters in the database on DocStatus; CloseAllDocuments checks the status again
            // before closing each one.
            string whereClause = SqlCommandHelper.EscapeColumnName("DocStatus") + " != " + SqlCommandHelper.FormatColumnValue((char)TordeniaDocumentStatus.Closed, Connection.DbCultureInfo);
            GetBOsByWhereClause(s_log, whereClause, null, 0, false, notClosedDocuments, true);

            return notClosedDocuments;
        }

        public virtual void CloseAllDocuments()
        {
            var notClosedDocuments = GetNonClosedDocuments();

            // Each document is closed in its own transaction scope, so an exception part way
            // leaves earlier documents closed unless a scope from the caller encloses the loop.
            foreach (var doc in notClosedDocuments)
            {
                if (doc.DocStatus != TordeniaDocumentStatus.Closed)
                {
                    CloseDocument(doc);
                }
            }
        }
    }
}
