/*
 * Wraps the SAP Business One DI API user-language object so callers can create, read, add, update
 * and remove user languages as typed business objects. Each read creates a fresh IUserLanguages
 * COM object through SboHelper and passes it to ConvertSboObjectToBO. The integer GetBO loads a
 * record by key and releases the COM object itself only when no record comes back. Writes call
 * Update, Add or Remove on the COM object the business object exposes as SboObject, and they run
 * only inside an open transaction on Connection. A DI API failure or any unexpected error reaches
 * the caller as a FensanixException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;

using Fensanix.Foundation;
using Fensanix.Foundation.Diagnostics;

using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
    /// <summary>
    /// UserLanguage abstract provider driving the <see cref="SboUserLanguage"/> business object.
    /// </summary>
    public abstract class SboUserLanguageProvider<T> : SboBOProviderBase<T> where T : SboUserLanguage
    {
        /// <summary>
        /// Static fields in a generic class exist once per closed type, so each T gets its own
        /// logger instance.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        protected SboUserLanguageProvider() { }

        /// <inheritdoc />
        public override T GetNewBO()
        {
            // Nothing in this method releases the new COM object; it is handed to
            // ConvertSboObjectToBO and lives on with the returned business object.
            try
            {
                s_log.Debug("Getting new User Language");
                SAPbobsCOM.IUserLanguages sboUserLanguage = SboHelper.GetSBOBusinessObject<SAPbobsCOM.IUserLanguages>(SboConnection, SAPbobsCOM.BoObjectTypes.oUserLanguages);
                return ConvertSboObjectToBO(sboUserLanguage);
            }
            catch (FensanixException)
            {
                // A FensanixException raised inside the try passes through unchanged, so the
                // general handler below does not wrap it a second time.
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure, such as a COM error from the DI API, becomes a
                // FensanixException that keeps the original as its inner exception.
                throw new FensanixException(FensanixErrors.UnknownErrorGettingNewBO(s_log, typeof(T).ToString(), ex), ex);
            }
        }

        public override T GetBO(string code)
        {
            s_log.DebugFormat("Getting user language with string code '{0}'", code);

            // Null or empty codes are rejected before parsing, so int.Parse only ever sees
            // non-empty text.
            Validate.IsNotNullOrEmpty(code, "UserLanguageCode");

            int key;
            try 
            { 
                // The invariant culture with the default integer style accepts surrounding spaces
                // and a sign, so " -7 " parses to -7. Only FormatException is translated below;
                // text beyond the int range, such as "3000000000", raises OverflowException, which
                // leaves this method as it is.
                key = int.Parse(code, CultureInfo.InvariantCulture); 
            }
            catch (FormatException) 
            { 
                throw new FensanixException(FensanixErrors.KeyMustBeTypeInteger(s_log, typeof(T).ToString(), code)); 
            }

            // Delegates to the integer overload, so an unknown code yields null rather than an
            // exception.
            return GetBO(key);
        }

        /// <summary>
        /// Same as <see cref="GetBO(string)"/> but accepts <see cref="int"/>.
        /// </summary>
        public T GetBO(int code)
        {
            s_log.DebugFormat("Getting user language with integer code '{0}'", code);

            SAPbobsCOM.IUserLanguages sboObject = null;
            // The flag starts true so the finally block releases the COM object on every path
            // except a successful lookup, including when the DI API throws.
            bool releaseBOFromCache = true;
            try
            {
                sboObject = SboHelper.GetSBOBusinessObject<SAPbobsCOM.IUserLanguages>(SboConnection, SAPbobsCOM.BoObjectTypes.oUserLanguages);
                // GetByKey fills the COM object with the stored record and returns false when no
                // record has that key.
                if (sboObject.GetByKey(code))
                {
                    s_log.DebugFormat("User language found with code '{0}'", code);

                    // Clearing the flag keeps the COM object alive, because the business object
                    // returned next is built on it.
                    releaseBOFromCache = false;

                    return ConvertSboObjectToBO(sboObject);
                }
                else
                {
                    s_log.InfoFormat("No user language found with code '{0}'", code);

                    releaseBOFromCache = true;

                    // A missing record is a null result, not an error; callers must check for
                    // null.
                    return null;
                }
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // The invariant culture keeps the key text in the error message the same on every
                // machine locale.
                throw new FensanixException(
                    FensanixErrors.UnknownErrorGettingBO(s_log, typeof(T).ToString(),
                    code.ToString(CultureInfo.InvariantCulture), ex), ex);
            }
            finally
            {
                if (releaseBOFromCache && sboObject != null)
                {
                    // Releasing the runtime-callable wrapper frees the DI API object now instead
                    // of waiting for garbage collection.
                    Marshal.ReleaseComObject(sboObject);
                    sboObject = null;
                }
            }
        }

        /// <inheritdoc />
        public override void UpdateBO(T bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
        {
            s_log.Debug("Updating user language");

            Validate.IsNotNull(bo, "SboUserLanguage");

            // This check sits outside the try, so without a transaction the call fails before
            // touching the DI API and its exception is never rewrapped.
            if (!Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            try
            {
                // The guard skips formatting the message when debug logging is off.
                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Updating user language with code '{0}'", bo.Code);
                }

                // Update returns 0 on success. Any other value means a DI API failure, and the
                // company's last error code and description are read straight away to describe it.
                if (bo.SboObject.Update() != 0)
                {
                    throw new FensanixException(
                        FensanixErrors.SboErrorUpdatingBO(s_log, typeof(T).ToString(),
                            bo.Code.ToString(CultureInfo.InvariantCulture),
                            SboConnection.Company.GetLastErrorCode(), SboConnection.Company.GetLastErrorDescription()));
                }
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(
                    FensanixErrors.UnknownErrorUpdatingBO(s_log, typeof(T).ToString(),
                        bo.Code.ToString(CultureInfo.InvariantCulture), ex), ex);
            }
        }

        /// <inheritdoc />
        public override string AddBO(T bo)
        {
            // Follows the same validate, transaction-check and rethrow pattern as UpdateBO.
            s_log.Debug("Adding user language");

            Validate.IsNotNull(bo, "SboUserLanguage");

            if (!Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            try
            {
                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Adding user with code '{0}'", bo.Code);
                }

                // Execute command
                if (bo.SboObject.Add() != 0)
                {
                    throw new FensanixException(
                        FensanixErrors.SboErrorAddingBO(s_log, typeof(T).ToString(),
                            bo.Code.ToString(CultureInfo.InvariantCulture),
                            SboConnection.Company.GetLastErrorCode(), SboConnection.Company.GetLastErrorDescription()));
                }

                // GetNewObjectKey returns the key the DI API assigned to the last added record. It
                // is read directly after a successful Add so it belongs to this record.
                return SboConnection.Company.GetNewObjectKey();
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(
                    FensanixErrors.UnknownErrorAddingBO(s_log, typeof(T).ToString(),
                        bo.Code.ToString(CultureInfo.InvariantCulture), ex), ex);
            }
        }

        public override void DeleteBO(T bo)
        {
            s_log.Debug("Deleting user language");

            Validate.IsNotNull(bo, "SboUserLanguage");

            if (!Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            // In this method the debug log runs before the try, so nothing it does is wrapped by
            // the handlers below.
            if (s_log.IsDebugEnabled)
            {
                s_log.DebugFormat("Deleting user language with code '{0}'", bo.Code);
            }

            try
            {
                // Remove deletes the record held in bo.SboObject. A non-zero result becomes a
                // FensanixException, which the first catch lets through unchanged.
                if (bo.SboObject.Remove() != 0)
                {
                    throw new FensanixException(
                        FensanixErrors.SboErrorDeletingBO(s_log, typeof(T).ToString(),
                            bo.Code.ToString(CultureInfo.InvariantCulture),
                            SboConnection.Company.GetLastErrorCode(), SboConnection.Company.GetLastErrorDescription()));
                }
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(
                    FensanixErrors.UnknownErrorDeletingBO(s_log, typeof(T).ToString(),
                        bo.Code.ToString(CultureInfo.InvariantCulture), ex), ex);
            }
        }
    }
}
