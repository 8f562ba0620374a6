/*
 * Base provider that reads and writes incoming payments through the SAP Business One `Payments`
 * COM object. Both read paths create or load the COM object, then hand it to the subclass's
 * converter. Add, update and delete each need an open transaction on `Connection`. Add and update
 * first check that the wrapper's invoice and check lists match the COM collections in count, then
 * call the COM method; a non-zero result becomes a `FensanixException` carrying the company's last
 * error. The line helpers add a line to the wrapper list and to the COM collection together, which
 * keeps those counts equal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Fensanix.Foundation.Data.Common;
using Fensanix.Foundation.Data.Common.Definitions;
using Fensanix.Foundation.Data.Common.Providers;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
    /// <summary>
    /// Base provider for SBO incoming payment.
    /// </summary>
    /// <typeparam name="T">A type that is derived from <see cref="SboIncomingPayment"/>.</typeparam>
    public abstract class SboIncomingPaymentProvider<T> : SboBOProviderBase<T> where T : SboIncomingPayment
    {
        /// <summary>
        /// Static logger; because the class is generic, each closed provider type gets its own copy
        /// of this field.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        protected SboIncomingPaymentProvider()
        {
            
        }

        /// <summary>
        /// Creates an empty COM payment and converts it with the new-object flag set. Each method
        /// here rethrows a `FensanixException` unchanged, so only other exceptions are wrapped with
        /// the type name.
        /// </summary>
        public override T GetNewBO()
        {
            try
            {
                s_log.Debug("Getting new Incoming payment");

                var obj = SboHelper.GetSBOBusinessObject<SAPbobsCOM.Payments>(SboConnection, SAPbobsCOM.BoObjectTypes.oIncomingPayments);
                return ConvertSboObjectToBO(obj, true);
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
        /// Converts SBO Object to a Type that is derived from <see cref="SboIncomingPayment" />.
        /// </summary>
        /// <param name="obj">The SBO Object.</param>
        /// <param name="isNewObject">Flag if object is new.</param>
        /// <returns>
        /// T containing data from  SBOObject.
        /// </returns>
        protected abstract T ConvertSboObjectToBO(object obj, bool isNewObject);

        /// <summary>
        /// The key is parsed with the database culture. The parse runs outside the integer
        /// overload's try block, so a non-numeric key surfaces as the plain conversion exception. A
        /// null key converts to 0.
        /// </summary>
        public override T GetBO(string key)
        {
            s_log.DebugFormat("Getting document of type '{1}' with key '{0}'", key, typeof(T));
            return GetBO(Convert.ToInt32(key, Connection.DbCultureInfo));
        }

        /// <summary>
        /// Returns null when no payment has the key. The `releaseObject` flag decides whether the
        /// finally block frees the COM object.
        /// </summary>
        public T GetBO(int key)
        {
            s_log.DebugFormat("Getting incoming payment with key '{0}'", key);
            SAPbobsCOM.Payments obj = null;
            var releaseObject = true;
            try
            {
                obj = SboHelper.GetSBOBusinessObject<SAPbobsCOM.Payments>(SboConnection, SAPbobsCOM.BoObjectTypes.oIncomingPayments);
                if (obj.GetByKey(key))
                {
                    s_log.DebugFormat("Incoming payment found with key '{0}'", key);

                    // On success the COM object stays alive because the returned business object
                    // keeps using it, so the finally block must skip the release.
                    releaseObject = false;

                   return ConvertSboObjectToBO(obj);
                }

                s_log.InfoFormat("No incoming payment found with key '{0}'", key);
                releaseObject = true;
                return null;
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
                // Runs after either return statement and after exceptions, so the COM object is
                // freed on the not-found and failure paths.
                if (releaseObject && obj != null)
                {
                    Marshal.ReleaseComObject(obj);
                    obj = null;
                }
            }
        }

        /// <summary>
        /// Updates an already loaded payment inside the caller's transaction. The count checks
        /// below guard against wrapper lines that were never mirrored in the COM collections.
        /// </summary>
        public override void UpdateBO(T bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
        {
            s_log.Debug("Updating incoming payment");

            Validate.IsNotNull(bo, "SboIncomingPayment");

            if (!Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            try
            {
                // Example: a wrapper with 3 invoice lines over a COM collection of 2 throws, and
                // the error reports both counts.
                if (bo.SboObject.Invoices.Count != bo.Invoices.Count)
                {
                    throw new FensanixException(FensanixErrors.PaymentInvoicesInternalDifferentExternal(s_log, bo.GetType().ToString(), bo.DocEntry, bo.Invoices.Count, bo.SboObject.Invoices.Count));
                }

                if (bo.SboObject.Checks.Count != bo.Checks.Count)
                {
                    throw new FensanixException(FensanixErrors.PaymentChecksInternalDifferentExternal(s_log, bo.GetType().ToString(), bo.DocEntry, bo.Checks.Count, bo.SboObject.Checks.Count));
                }

                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Updating incoming payment with docentry '{0}'", bo.DocEntry);
                }

                // The COM call returns 0 on success; any other value is turned into an error using
                // the company's last error code and description.
                var SBOResult = bo.SboObject.Update();

                if (SBOResult != 0)
                {
                    throw new FensanixException(FensanixErrors.SboErrorUpdatingBO(s_log, typeof (T).ToString(), bo.DocEntry.ToString(), SboConnection.Company.GetLastErrorCode(), SboConnection.Company.GetLastErrorDescription()));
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
        /// Adds the payment and returns the new key string that the company object reports after a
        /// successful `Add`.
        /// </summary>
        public override string AddBO(T bo)
        {
            s_log.Debug("Adding incoming payment");
            Validate.IsNotNull(bo, "SboIncomingPayment");
            if (!Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            try
            {
                if (bo.SboObject.Invoices.Count != bo.Invoices.Count)
                {
                    throw new FensanixException(FensanixErrors.PaymentInvoicesInternalDifferentExternal(s_log, bo.GetType().ToString(), bo.DocEntry, bo.Invoices.Count, bo.SboObject.Invoices.Count));
                }

                // Unlike `UpdateBO`, a COM collection of exactly 1 check with no wrapper checks is
                // allowed. Example: COM 1 and wrapper 0 passes; COM 2 and wrapper 0, or COM 1 and
                // wrapper 2, throws.
                if (bo.SboObject.Checks.Count != bo.Checks.Count)
                {
                    //Exception for Credit card
                    if (bo.SboObject.Checks.Count != 1 || bo.Checks.Count != 0)
                    {
                        throw new FensanixException(FensanixErrors.PaymentChecksInternalDifferentExternal(s_log, bo.GetType().ToString(), bo.DocEntry, bo.Checks.Count, bo.SboObject.Checks.Count));
                    } 
                }

                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Adding incoming payment with cardCode '{0}'", bo.DocEntry);
                }
                var SBOResult = bo.SboObject.Add();
                if (SBOResult != 0)
                {
                    throw new FensanixException(FensanixErrors.SboErrorAddingBO(s_log, typeof (T).ToString(), "<new>", SboConnection.Company.GetLastErrorCode(), SboConnection.Company.GetLastErrorDescription()));
                }

                // Read straight after `Add`, so it gives the key of the payment just created.
                return SboConnection.Company.GetNewObjectKey();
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
        /// Removes the payment in the caller's transaction. No line-count checks are done here.
        /// </summary>
        public override void DeleteBO(T bo)
        {
            s_log.Debug("Deleting incoming payment");
            Validate.IsNotNull(bo, "SboIncomingPayment");

            if (!Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            try
            {
                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Deleting incoming payment with docentry '{0}'", bo.DocEntry);
                }

                var SBOResult = bo.SboObject.Remove();
                if (SBOResult != 0)
                {
                    throw new FensanixException(FensanixErrors.SboErrorDeletingBO(s_log, typeof (T).ToString(), bo.DocEntry.ToString(), SboConnection.Company.GetLastErrorCode(), SboConnection.Company.GetLastErrorDescription()));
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

        /// <summary>
        /// The first wrapper check binds to the line the COM collection already holds, at its
        /// current `LineNum`. Each later call creates a new COM line, so wrapper and COM counts
        /// stay equal for `AddBO` and `UpdateBO`.
        /// </summary>
        public virtual SboPaymentCheck GetNewAddedCheckLine(T doc)
        {
            SboPaymentCheck docLine = new SboPaymentCheck();

            // if this is the first added line (items are not loaded yet), set the initial lnum data
            if (doc.Checks.Count == 0)
            {
                docLine.SetObjectAndLineNum(doc.SboObject.Checks, doc.SboObject.Checks.LineNum);
            }
            else
            {
                //else add a new line                
                docLine.CreateNewPaymentChecks(doc.SboObject.Checks);
            }
            doc.Checks.Add(docLine);
            return docLine;  
        }

        /// <summary>
        /// Same pairing as for checks. The first invoice line reuses the COM collection's existing
        /// line, and later ones append a new COM line.
        /// </summary>
        public virtual SboPaymentInvoice GetNewAddedInvoiceLine(T doc)
        {
            SboPaymentInvoice docLine = new SboPaymentInvoice();

            // if this is the first added line (items are not loaded yet), set the initial lnum data
            if (doc.Invoices.Count == 0)
            {
                docLine.SetObjectAndLineNum(doc.SboObject.Invoices, doc.SboObject.Invoices.LineNum);
            }
            else
            {
                //else add a new line                
                docLine.CreateNewPaymentInvoices(doc.SboObject.Invoices);
            }
            doc.Invoices.Add(docLine);
            return docLine;
        }
    }
}
