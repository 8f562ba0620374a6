/*
 * Provides SBO data access for incoming payments, generic over the payment wrapper type T. New and
 * loaded payments come from an oIncomingPayments Payments COM object created through SboHelper and
 * wrapped by the subclass's ConvertSboObjectToBO. Add, update and delete act on the wrapper's
 * SboObject and need the connection to be inside a transaction. Add and update first compare the
 * wrapper's invoice and check lists with the COM line collections, which GetNewAddedInvoiceLine
 * and GetNewAddedCheckLine keep in step. Unexpected exceptions inside each operation's try block
 * are wrapped in FensanixException.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

using SAPbobsCOM;


using Fensanix.Foundation;
using Fensanix.Foundation.Diagnostics;

using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
    /// <summary>
    /// Subclasses fix T and supply the conversion from the COM Payments object to T; every read and
    /// write path is shared here.
    /// </summary>
    public abstract class SboIncomingPaymentProvider<T> : SboBOProviderBase<T>
        where T : SboIncomingPayment
    {
        #region STATIC MEMBERS

        /// <summary>
        /// Every log message and every FensanixErrors call in this class goes through this logger.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region CTOR

        protected SboIncomingPaymentProvider() { }

        #endregion

        #region PROTECTED METHODS

        /// <summary>
        /// GetNewBO passes isNewObject as true because the COM object it hands over has not been
        /// read from the database.
        /// </summary>
        protected abstract T ConvertSboObjectToBO(object obj, bool isNewObject);

        /// <summary>
        /// Gets new incoming payment bo from SBO.
        /// </summary>
        /// <returns></returns>
        public override T GetNewBO()
        {
            try
            {
                s_log.Debug("Getting new Incoming payment");
                // A fresh, empty Payments object is created on the current SBO connection; it is
                // handed to the BO and not released here.
                Payments item = SboHelper.GetSBOBusinessObject<Payments>(this.SboConnection, BoObjectTypes.oIncomingPayments);
                return this.ConvertSboObjectToBO(item, true);
            }
            catch (FensanixException)
            {
                // Errors already raised as FensanixException pass through unchanged, so the
                // generic handler below does not wrap them a second time.
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorGettingNewBO(s_log, typeof(T).ToString(), ex), ex);
            }
        }

        /// <summary>
        /// Gets a bo.
        /// </summary>
        /// <param name="key">Key - Docentry.</param>
        /// <returns></returns>
        public override T GetBO(string key)
        {
            s_log.DebugFormat("Getting document of type '{1}' with key '{0}'", key, typeof(T));
            // The key is parsed with the database culture outside any try block. A non-numeric or
            // out-of-range key therefore throws FormatException or OverflowException, not
            // FensanixException.
            return GetBO(Convert.ToInt32(key, this.Connection.DbCultureInfo));
        }

        /// <summary>
        /// Gets the incoming payment with the specified docentry.
        /// This method will release the Payment object if no payment is found.
        /// If a payment is found this method will return it.
        /// </summary>
        /// <param name="key">The doc entry.</param>
        /// <returns></returns>
        public T GetBO(int key)
        {
            s_log.DebugFormat("Getting incoming payment with key '{0}'", key);

            Payments incomingPayment = null;
            // Starts true so the COM object is released on every path that does not hand it to a
            // BO, including an exception thrown by GetByKey.
            bool releaseObject = true;

            try
            {
                // Retrieve all required information
                incomingPayment = SboHelper.GetSBOBusinessObject<Payments>(this.SboConnection, BoObjectTypes.oIncomingPayments);
                // GetByKey loads the payment into this object in place and returns false when no
                // payment has this DocEntry.
                if (incomingPayment.GetByKey(key))
                {
                    s_log.DebugFormat("Incoming payment found with key '{0}'", key);

                    // Ownership of the COM object passes to the returned BO, so the finally block
                    // must leave it alive.
                    releaseObject = false;
                    return this.ConvertSboObjectToBO(incomingPayment);
                }
                else
                {
                    s_log.InfoFormat("No incoming payment found with key '{0}'", key);
                    releaseObject = true;
                    // A missing payment yields null rather than an exception.
                    return null;
                }
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorGettingBO(s_log, typeof(T).ToString(), key.ToString(), ex), ex);
            }
            finally
            {
                // ReleaseComObject frees the COM wrapper at once instead of waiting for garbage
                // collection; for example GetBO(42) with no payment 42 releases the object here
                // and returns null.
                if (releaseObject && incomingPayment != null)
                {
                    Marshal.ReleaseComObject(incomingPayment);
                    incomingPayment = null;
                }
            }

        }

        /// <summary>
        /// Updates the specified incoming payment bo.
        /// </summary>
        /// <param name="bo">The incoming payment bo.</param>
        public override void UpdateBO(T bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
        {
            s_log.Debug("Updating incoming payment");
            Validate.IsNotNull(bo, "SboIncomingPayment");

            // The check sits outside the try block, so it fails before any SBO call is made.
            if (!this.Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            try
            {
                // Each wrapper line must match one COM line; a mismatch such as 3 invoice wrappers
                // against 2 COM lines stops the update before Update is called.
                if (bo.SboObject.Invoices.Count != bo.Invoices.Count)
                {
                    throw new FensanixException(FensanixErrors.PaymentInvoicesInternalDifferentExternal(s_log, bo.GetType().ToString(), bo.DocEntry, bo.Invoices.Count, bo.SboObject.Invoices.Count));
                }

                if (bo.SboObject.Checks.Count != bo.Checks.Count)
                {
                    throw new FensanixException(FensanixErrors.PaymentChecksInternalDifferentExternal(s_log, bo.GetType().ToString(), bo.DocEntry, bo.Checks.Count, bo.SboObject.Checks.Count));
                }

                if (s_log.IsDebugEnabled) { s_log.DebugFormat("Updating incoming payment with docentry '{0}'", bo.DocEntry); }

                // Update returns 0 on success; on any other value the last error code and
                // description are read from the Company right away, while they still describe this
                // call.
                if (bo.SboObject.Update() != 0)
                {
                    throw new FensanixException(FensanixErrors.SboErrorUpdatingBO(s_log, typeof(T).ToString(), bo.DocEntry.ToString(), SboConnection.Company.GetLastErrorCode(), SboConnection.Company.GetLastErrorDescription()));
                }
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorUpdatingBO(s_log, typeof(T).ToString(), bo.DocEntry.ToString(), ex), ex);
            }

        }

        /// <summary>
        /// Adds the specified new incoming payment bo.
        /// </summary>
        /// <param name="bo">The new incoming payment bo.</param>
        /// <returns></returns>
        public override string AddBO(T bo)
        {
            s_log.Debug("Adding incoming payment");
            Validate.IsNotNull(bo, "SboIncomingPayment");

            if (!this.Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            try
            {
                if (bo.SboObject.Invoices.Count != bo.Invoices.Count)
                {
                    throw new FensanixException(FensanixErrors.PaymentInvoicesInternalDifferentExternal(s_log, bo.GetType().ToString(), bo.DocEntry, bo.Invoices.Count, bo.SboObject.Invoices.Count));
                }

                // Differing check counts are accepted only when the COM object holds exactly one
                // check line and the wrapper holds none; 1 against 0 passes, while 2 against 1 or
                // 1 against 2 throws.
                if (bo.SboObject.Checks.Count != bo.Checks.Count)
                {
                    //temporary for checks, because of a SAP bug 
                    if (bo.SboObject.Checks.Count != 1 || bo.Checks.Count != 0)//fix the object(because of the bug it contains a blank line)
                    {
                        throw new FensanixException(FensanixErrors.PaymentChecksInternalDifferentExternal(s_log, bo.GetType().ToString(), bo.DocEntry, bo.Checks.Count, bo.SboObject.Checks.Count));
                    }
                }

                if (s_log.IsDebugEnabled) { s_log.DebugFormat("Adding incoming payment with cardCode '{0}'", bo.DocEntry); }

                // Add returns 0 on success; the new payment has no key yet, so errors identify it
                // as <new>.
                if (bo.SboObject.Add() != 0)
                {
                    throw new FensanixException(FensanixErrors.SboErrorAddingBO(s_log, typeof(T).ToString(), "<new>", SboConnection.Company.GetLastErrorCode(), SboConnection.Company.GetLastErrorDescription()));
                }

                // GetNewObjectKey returns the key of the object just added as a string;
                // GetBO(string) parses such a key back to the int DocEntry.
                return this.SboConnection.Company.GetNewObjectKey();
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorAddingBO(s_log, typeof(T).ToString(), "<new>", ex), ex);
            }
        }

        /// <summary>
        /// Deletes the specified BO.
        /// </summary>
        /// <param name="bo">The incoming payment to delete.</param>
        public override void DeleteBO(T bo)
        {
            s_log.Debug("Deleting incoming payment");
            Validate.IsNotNull(bo, "SboIncomingPayment");

            if (!this.Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            try
            {
                if (s_log.IsDebugEnabled) { s_log.DebugFormat("Deleting incoming payment with docentry '{0}'", bo.DocEntry); }

                // Remove acts on the payment already loaded in the wrapper; unlike add and update,
                // no line counts are compared first.
                if (bo.SboObject.Remove() != 0)
                {
                    throw new FensanixException(FensanixErrors.SboErrorDeletingBO(s_log, typeof(T).ToString(), bo.DocEntry.ToString(), SboConnection.Company.GetLastErrorCode(), SboConnection.Company.GetLastErrorDescription()));
                }
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorDeletingBO(s_log, typeof(T).ToString(), bo.DocEntry.ToString(), ex), ex);
            }

        }

        #endregion

        #region PUBLIC METHODS

        /// <summary>
        /// Gets the new added check line.
        /// </summary>
        /// <param name="doc">The doc.</param>
        /// <returns></returns>
        public virtual SboPaymentCheck GetNewAddedCheckLine(T doc)
        {
            SboPaymentCheck newLine = new SboPaymentCheck();
            // The first check line binds to the line the COM collection already holds, at its
            // current LineNum, instead of creating one; each later call adds a line through
            // CreateNewPaymentChecks. After two calls both sides hold two check lines.
            if (doc.Checks.Count == 0)
            {
                newLine.SetObjectAndLineNum(doc.SboObject.Checks, doc.SboObject.Checks.LineNum);
            }
            else
            {
                newLine.CreateNewPaymentChecks(doc.SboObject.Checks);
            }
            // Registering the wrapper keeps doc.Checks in step with SboObject.Checks, which AddBO
            // and UpdateBO compare.
            doc.Checks.Add(newLine);

            return newLine;
        }

        /// <summary>
        /// Gets the new added invoice line.
        /// </summary>
        /// <param name="doc">The doc.</param>
        /// <returns></returns>
        public virtual SboPaymentInvoice GetNewAddedInvoiceLine(T doc)
        {
            SboPaymentInvoice newLine = new SboPaymentInvoice();
            // Same first-line rule as checks: the first invoice wrapper reuses the COM
            // collection's current line, and later ones go through CreateNewPaymentInvoices.
            if (doc.Invoices.Count == 0)
            {
                newLine.SetObjectAndLineNum(doc.SboObject.Invoices, doc.SboObject.Invoices.LineNum);
            }
            else
            {
                newLine.CreateNewPaymentInvoices(doc.SboObject.Invoices);
            }
            doc.Invoices.Add(newLine);

            return newLine;
        }

        #endregion
    }
}
