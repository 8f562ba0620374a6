/*
 * Keeps a running locked quantity for each base document line, identified by object type, entry,
 * line number and an optional item transactional info key, so that quantities already claimed by
 * pick list lines or pick list proposal lines can be counted as taken. Locking looks up the
 * existing lock record inside a transaction scope, then either adds the line's quantity to it or
 * creates a new record, with a batch number when a transactional key is given. Unlocking subtracts
 * a quantity and deletes the record once it reaches zero or below. Both paths go through
 * GetDocumentLineLockByDocument, which expects at most one matching record and throws when there
 * are more. CheckBO adds a rule for locks on sales deliveries: the locked quantity is compared
 * with the open quantity of the invoice line.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Reflection;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;

using System.Transactions;
using Fensanix.Sbo.Logex.Data.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Data provider for TordeniaDocumentLineLock business objects; each record holds the quantity
    /// locked on one base document line, optionally tied to one batch.
    /// </summary>
    public class TordeniaDocumentLineLockProvider : TordeniaDataInternalKeyProvider<TordeniaDocumentLineLock>
    {
        public TordeniaDocumentLineLockProvider()
            : base()
        {
        }

        /// <summary>
        /// Sets the connection after base construction, so every query and BO write of this
        /// provider runs on the caller's connection.
        /// </summary>
        public TordeniaDocumentLineLockProvider(TordeniaDbConnection conn)
        {
            base.Connection = conn;
        }

        // this method should lock quantity been picked in pick list
        // for sales order line  to calculate accurate open quantity
        public void LockQuantitySalesOrderLineByPickListLine(TordeniaPickListLine pickListLine)
        {
            // The pick list line's own transactional info key narrows the lock to one inventory
            // item transaction and its batch.
            this.LockQuantitySalesOrderLineByDocLine(pickListLine, pickListLine.ItemTransactionalInfoKey);
        }

        public void LockQuantitySalesOrderLineByPickListProposalLine(TordeniaPickListProposalLine pickListProposalLine)
        {
            this.LockQuantitySalesOrderLineByDocLine(pickListProposalLine, pickListProposalLine.ItemTransactionalInfoKey);
        }

        /// <summary>
        /// Adds docLine.Quantity to the lock of the line that docLine is based on (BaseType,
        /// BaseEntry, BaseLine). BaseEntry and BaseLine must have values, because .Value throws
        /// InvalidOperationException otherwise. Example: an existing lock of 5 and a line of 3
        /// leave a lock of 8; with no lock yet, a new lock of 3 is created.
        /// </summary>
        protected void LockQuantitySalesOrderLineByDocLine(TordeniaDocumentLine docLine, int? itemTransactionalInfoKey)
        {
            // The lookup and the insert or update share one transaction scope, so the
            // read-modify-write of the locked quantity is committed or rolled back as one unit.
            using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Line of type '{0}' docEntry '{1}' and lineNum '{2}' is locking '{3}' items of document line of type '{4}' docEntry '{5}' and lineNum '{6}'.",
                        docLine.GetType(),
                        docLine.DocEntry,
                        docLine.LineNum,
                        docLine.Quantity,
                        docLine.BaseType,
                        docLine.BaseEntry,
                        docLine.BaseLine);
                }

                TordeniaDocumentLineLock documentLineLockSalesOrder = null;

                try
                {
                    // updateLock is true so the record is read for update; this overload passes
                    // onlyGetFirst false, so more than one matching lock throws instead of one
                    // being picked.
                    documentLineLockSalesOrder =
                        GetDocumentLineLockByDocument(
                        docLine.BaseType,
                        docLine.BaseEntry.Value,
                        docLine.BaseLine.Value,
                        itemTransactionalInfoKey,
                        true);

                    if (documentLineLockSalesOrder == null)
                    {
                        documentLineLockSalesOrder = this.GetNewBO();
                        documentLineLockSalesOrder.DocEntry = docLine.BaseEntry.Value;
                        documentLineLockSalesOrder.LineNum = docLine.BaseLine.Value;
                        documentLineLockSalesOrder.ObjType = docLine.BaseType;
                        documentLineLockSalesOrder.LockedQuantity = docLine.Quantity;

                        // The batch lookup only runs when a new lock is created; an existing lock
                        // keeps the batch number it was created with.
                        if (itemTransactionalInfoKey.HasValue)
                        {
                            // retrieve the batch number
                            // the itransactionalInfoKey is only filled for invntory item transaction and the link is only made for these items
                            // so there is no need to make complex checks
                            DbQueryBuilder batchQuery = SboCommands.GetQueryGetBatchLinkedToSalesDocument(
                                docLine.BaseEntry.Value,
                                docLine.BaseLine.Value,
                                docLine.BaseType,
                                itemTransactionalInfoKey.Value,
                                Connection.DbTool);
                            using (ISboRecordset r = SboRecordsetHelper.RunQuery(s_log, batchQuery, Connection))
                            {
                                // every link should have a batch attached...
                                if (!r.EoF)
                                {
                                    // If the query returns no row, BatchNum stays unset and the
                                    // lock is still added.
                                    documentLineLockSalesOrder.BatchNum = r.GetTypedValue<string>("DistNumber");
                                }
                            }
                        }
                        base.AddBO(documentLineLockSalesOrder);
                    }
                    else
                    {
                        // Both flags are false here: the whole object is updated, not only the
                        // header, and the base document is not treated as closing.
                        documentLineLockSalesOrder.LockedQuantity += docLine.Quantity;
                        base.UpdateBO(documentLineLockSalesOrder, false, false);
                    }
                }
                finally
                {
                    // The BO is disposed on every path, including when AddBO or UpdateBO throws;
                    // in that case ts.Complete is skipped and the scope rolls back.
                    if (documentLineLockSalesOrder != null)
                    {
                        documentLineLockSalesOrder.Dispose();
                    }
                }
                // Only reached without an exception; if Complete is not called, disposing the
                // scope rolls back the lock change.
                ts.Complete();
            }
        }

        public void UnlockQuantitySalesOrderLineByPickListLine(TordeniaPickListLine pickListLine)
        {
            // A null quantity makes the unlock subtract the full quantity of the pick list line.
            UnlockQuantitySalesOrderLineByDocLine(pickListLine, pickListLine.ItemTransactionalInfoKey, null);
        }

        public void UnlockQuantitySalesOrderLineByPickListProposalLine(TordeniaPickListProposalLine pickListProposalLine, double? quantity)
        {
            // Proposal lines may release a partial quantity, and they pass onlyGetFirst true so
            // the lookup query is built to return only the first match.
            UnlockQuantitySalesOrderLineByDocLine(pickListProposalLine, pickListProposalLine.ItemTransactionalInfoKey, quantity, true);
        }

        /// <summary>
        /// Default form used for pick list lines: onlyGetFirst is false, so duplicate locks throw.
        /// </summary>
        protected void UnlockQuantitySalesOrderLineByDocLine(TordeniaDocumentLine docLine, int? itemTransactionalInfoKey, double? quantity)
        {
            UnlockQuantitySalesOrderLineByDocLine(docLine, itemTransactionalInfoKey, quantity, false);
        }

        // unlocks the packed quantity on the pick list line onto the base document line. This is done when the
        // base document line is firmly/unwaivably linked to the pick list line.
        // itransactionalInfoKey is used to retrieve the batch from the book of materials
        // quantity can be null : for pick list lines
        // quantity can be different from null for pick list proposals
        //
        // onlyGetFirst is introduced to let this procedure only retrieve the first line found with the values supplied
        // to avoid system performance issues
        // the following obligation must be met :
        // there must be only one unique combination of  base document type  and document line (basedoctype + basedocentry + basedocline + TransactionInfoKeys)
        // otherwise the process might start exhibiting unwanted behaviour
        protected void UnlockQuantitySalesOrderLineByDocLine(
            TordeniaDocumentLine docLine,
            int? itemTransactionalInfoKey,
            double? quantity,
            bool onlyGetFirst)
        {
            // The lookup and the delete or update share one transaction scope; if the lookup
            // throws, nothing is changed and there is no BO to dispose.
            using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                s_log.DebugFormat("Line of type '{0}' docEntry '{1}' and lineNum '{2}' is unlocking '{3}' items of document line of type '{4}' docEntry '{5}' and lineNum '{6}'.",
                        docLine.GetType(),
                        docLine.DocEntry,
                        docLine.LineNum,
                        docLine.Quantity,
                        docLine.BaseType,
                        docLine.BaseEntry,
                        docLine.BaseLine);

                // Read with updateLock true; onlyGetFirst is passed on to the query builder.
                TordeniaDocumentLineLock documentLine = GetDocumentLineLockByDocument(
                    docLine.BaseType,
                    docLine.BaseEntry.Value,
                    docLine.BaseLine.Value,
                    itemTransactionalInfoKey,
                    true,
                    onlyGetFirst);

                try
                {
                    if (documentLine != null)
                    {
                        // quantity from pick list line is used
                        if (!quantity.HasValue)
                        {
                            quantity = docLine.Quantity;
                        }

                        // Example: a lock of 8 and a quantity of 3 leave 5, and the record is
                        // updated. A lock of 3 and a quantity of 5 give -2, which logs a warning
                        // and deletes the record, the same as reaching exactly 0.
                        documentLine.LockedQuantity -= quantity.Value;
                        if (documentLine.LockedQuantity <= 0)
                        {
                            if (documentLine.LockedQuantity < 0)
                            {
                                s_log.WarnFormat("The quantity of document lock line of type '{0}' with docEntry '{1}' and lineNum '{2}' will become " +
                                        "negative after unlocking by the document of type '{3}', docEntry '{4}', lineNum '{5}' and quantity '{6}'.",
                                        docLine.GetType().ToString(),
                                        docLine.DocEntry,
                                        docLine.LineNum,
                                        docLine.BaseType,
                                        docLine.BaseEntry,
                                        docLine.BaseLine,
                                        quantity.Value);
                            }
                            DeleteBO(documentLine);
                        }
                        else
                        {
                            // Here the third argument is true, which marks the base document as
                            // closing, unlike the false passed on the lock path.
                            base.UpdateBO(documentLine, false, true);
                        }
                    }
                    else
                    {
                        // A missing lock is only logged and the scope still completes, so
                        // unlocking a line that has no lock does not raise an error.
                        s_log.WarnFormat("The document lock line of type '{0}', docEntry '{1}' and lineNum '{2}' could not be found.",
                            docLine.BaseType,
                            docLine.BaseEntry,
                            docLine.BaseLine);
                    }
                }
                finally
                {
                    if (documentLine != null)
                    {
                        documentLine.Dispose();
                    }
                }
                ts.Complete();
            }
        }

        /// <summary>
        /// Five-argument form: onlyGetFirst is false, so any duplicate lock makes the call throw.
        /// </summary>
        protected internal TordeniaDocumentLineLock GetDocumentLineLockByDocument(string objType, int docEntry, int lineNum, int? itemTransactionalInfoKey, bool updateLock)
        {
            return GetDocumentLineLockByDocument(objType, docEntry, lineNum, itemTransactionalInfoKey, updateLock, false);
        }

        /// <summary>
        /// Runs a query for locks matching the base document line and the optional transactional
        /// key, then loads the single match by its InternalKey through GetBO with updateLock.
        /// Returns null when nothing matches.
        /// </summary>
        protected internal TordeniaDocumentLineLock GetDocumentLineLockByDocument(string objType, int docEntry, int lineNum, int? itemTransactionalInfoKey, bool updateLock, bool onlyGetFirst)
        {
            s_log.DebugFormat("Getting document line lock by document with objType '{0}', docEntry '{1}' and lineNum '{2}' and itri '{3}'",
                objType, docEntry, lineNum, itemTransactionalInfoKey);
            string query = SboCommands.GetQueryGetDocumentLineLockByDocument(objType, docEntry, lineNum, itemTransactionalInfoKey, onlyGetFirst, base.Connection.DbCultureInfo);
            using (ISboRecordset r = SboRecordsetHelper.RunQuery(s_log, query, base.Connection))
            {
                // RecordCount decides the result: 0 returns null, 1 loads the BO, and 2 or more
                // throw a FensanixException built from MoreThanOneBusinessObjectFound.
                int recordCount = r.RecordCount;
                switch (recordCount)
                {
                    case 0:
                        s_log.DebugFormat("No document line locks found for document with objType '{0}', docEntry '{1}' and lineNum '{2}'", objType, docEntry, lineNum);
                        // no lock found
                        return null;

                    case 1:
                        // InternalKey is converted to a string with the invariant culture, so the
                        // key text does not depend on the thread culture.
                        s_log.DebugFormat("Document line lock found for document with objType '{0}', docEntry '{1}' and lineNum '{2}'", objType, docEntry, lineNum);
                        // lock found
                        return GetBO(Convert.ToString(r["InternalKey"], CultureInfo.InvariantCulture), updateLock);

                    default:
                        s_log.DebugFormat("'{3}' document line locks found for document with objType '{0}', docEntry '{1}' and lineNum '{2}'",
                            objType, docEntry, lineNum, recordCount);
                        // multiple locks found -> error situation
                        throw new FensanixException(Fensanix.Foundation.Data.Sbo.FensanixErrors.MoreThanOneBusinessObjectFound(s_log, typeof(TordeniaDocumentLineLock).ToString(), recordCount));
                }
            }
        }


        /// <summary>
        /// Returns every matching lock, not at most one. GetBOsByWhereClause fills the collection
        /// and the caller is left to dispose it.
        /// </summary>
        protected internal CollectionWithDispose<TordeniaDocumentLineLock> GetDocumentLineLocksByDocument(string objType, int docEntry, int lineNum, int? itemTransactionalInfoKey, bool updateLock)
        {
            CollectionWithDispose<TordeniaDocumentLineLock> preAssignedRoutesOffice = new CollectionWithDispose<TordeniaDocumentLineLock>();
            TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log, base.Connection, typeof(TordeniaDocumentLineLock), SboCommands.GetWhereClauseGetDocumentLineLockByDocument(objType, docEntry, lineNum, itemTransactionalInfoKey, base.Connection.DbCultureInfo), null, updateLock, preAssignedRoutesOffice);
            return preAssignedRoutesOffice;
        }

        /// <summary>
        /// Extra validation for locks on sales deliveries: unless the base document is closing, the
        /// locked quantity may not exceed the open quantity on the related invoice line. Any error
        /// is appended to errors, and the base checks then run for every lock.
        /// </summary>
        protected override void CheckBO(Collection<FensanixError> errors, TordeniaDocumentLineLock bo, bool baseDocumentIsClosing)
        {
            if (!string.IsNullOrEmpty(bo.ObjType) && SboHelper.IsSameObjectType(SboObjectType.SalesDelivery, bo.ObjType))
            {
                // do not take into account the basedocstatus of the document
                // as the check is done after reconciliation in the document, the basedocstatus is out of date
                // because delivery is being closed however invoice not.

                if (!baseDocumentIsClosing)
                {
                    // This is different for invoices - quantity to ship on sa delivery, is calculated to invoice
                    string query = SboCommands.GetQuantityOnInvoiceLine(bo.DocEntry, bo.LineNum, base.Connection.DbCultureInfo);

                    using (ISboRecordset r2 = SboRecordsetHelper.RunQuery(s_log, query, base.Connection))
                    {
                        if (r2.RecordCount > 0)
                        {
                            // Example: OpenQty 4 with LockedQuantity 6 adds an error, while
                            // OpenQty 6 with LockedQuantity 6 passes. When the query returns no
                            // row, no check is made.
                            if (r2.GetTypedValue<double>(Columns.OpenQty) < bo.LockedQuantity)
                            {
                                errors.Add(FensanixErrors.QuantityOnProposalCannotExceedTheOpenQuantityOnInvoice(s_log, bo.LockedQuantity, r2.GetTypedValue<double>(Columns.OpenQty)));
                            }
                        }
                    }
                }
            }
            // Base checks run for every object type, after the delivery rule.
            base.CheckBO(errors, bo, baseDocumentIsClosing);
        }

        /// <summary>
        /// Shared by all instances; the logger is named after the declaring type.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Columns of the invoice line query.
        /// </summary>
        private static class Columns
        {
            public const string OpenQty = "OpenQty";
        }
    }
}
