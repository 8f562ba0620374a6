/*
 * Wraps the SAP Business One DI API user object so callers can create, read, add, update and
 * remove users as typed business objects. Reads build an IUsers COM object through SboHelper. The
 * string overload of GetBO parses its key and defers to the integer overload, which loads the
 * record and hands it to ConvertSboObjectToBO. Writes act on the business object's SboObject and
 * report records by InternalKey. They require an open transaction on Connection, and every failure
 * reaches the caller as a FensanixException carrying the DI API's last error code and description
 * where one exists.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;

using Fensanix.Foundation;
using Fensanix.Foundation.Common.Sbo;
using Fensanix.Foundation.Diagnostics;

using Fensanix.Foundation.Data.Common;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
    /// <summary>
    /// User abstract provider driving the <see cref="SboUser"/> business object.
    /// </summary>
    public abstract class SboUserProvider<T> : SboBOProviderBase<T> where T : SboUser
    {
        /// <summary>
        /// Static fields in a generic class exist once per closed type, so each T gets its own
        /// logger instance.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        protected SboUserProvider() { }

        /// <inheritdoc />
        public override T GetNewBO()
        {
            try
            {
                //Get user object
                s_log.Debug("Getting new User");
                SAPbobsCOM.IUsers sboUser = SboHelper.GetSBOBusinessObject<SAPbobsCOM.IUsers>(SboConnection, SAPbobsCOM.BoObjectTypes.oUsers);
                // The COM object is not released here; the business object returned by
                // ConvertSboObjectToBO keeps using it.
                return ConvertSboObjectToBO(sboUser);
            }
            catch (FensanixException)
            {
                // Lets domain errors through as they are, so only foreign exceptions reach the
                // wrapping handler below.
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorGettingNewBO(s_log, typeof(T).ToString(), ex), ex);
            }
        }

        /// <summary>
        /// Same as <see cref="GetBO(string)"/> but with <see cref="int"/> argument.
        /// </summary>
        public T GetBO(int key)
        {
            s_log.DebugFormat("Getting user with integer key '{0}'", key);

            SAPbobsCOM.IUsers sboObject = null;
            // The flag stays true on every path except a found record, so the finally block frees
            // the COM object for misses and for exceptions.
            bool releaseBOFromCache = true;
            try
            {
                // Create user object for specific key
                sboObject = SboHelper.GetSBOBusinessObject<SAPbobsCOM.IUsers>(SboConnection, SAPbobsCOM.BoObjectTypes.oUsers);

                // Get the record and return it
                if (sboObject.GetByKey(key))
                {
                    s_log.DebugFormat("User found with key '{0}'", key);

                    // Ownership of the COM object passes to the returned business object, so the
                    // finally block must leave it alone.
                    releaseBOFromCache = false;

                    return ConvertSboObjectToBO(sboObject);
                }
                else
                {
                    s_log.InfoFormat("No user found with key '{0}'", key);

                    releaseBOFromCache = true;

                    // An unknown key, such as 0 when no user has it, yields null rather than an
                    // exception.
                    return null;
                }
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(
                    FensanixErrors.UnknownErrorGettingBO(s_log, typeof(T).ToString(),
                    key.ToString(CultureInfo.InvariantCulture), ex), ex);
            }
            finally
            {
                // The null test covers the case where SboHelper failed before any COM object
                // existed.
                if (releaseBOFromCache && sboObject != null)
                {
                    Marshal.ReleaseComObject(sboObject);
                    sboObject = null;
                }
            }
        }

        public override T GetBO(string key)
        {
            s_log.DebugFormat("Getting user with string key '{0}'", key);

            // Rejects null and empty text before parsing, so the parse step only sees real input.
            Validate.IsNotNullOrEmpty(key, "UserKey");

            int internalKey;

            // Try to parse the key to int as needed by the help function
            try
            {
                // The parse accepts "15" or " 15 " as 15, but "15a" throws FormatException,
                // translated below. Values outside the int range throw OverflowException, which is
                // not caught here.
                internalKey = int.Parse(key, CultureInfo.InvariantCulture);
            }
            catch (FormatException) { throw new FensanixException(FensanixErrors.KeyMustBeTypeInteger(s_log, typeof(T).ToString(), key)); }

            // The result is whatever the integer overload returns, including null for an unknown
            // key.
            return GetBO(internalKey);
        }

        /// <inheritdoc />
        public override void UpdateBO(T bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
        {
            s_log.Debug("Updating user");

            Validate.IsNotNull(bo, "SboUser");

            // The transaction check comes before the try, so its FensanixException reaches the
            // caller without rewrapping.
            if (!Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            try
            {
                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Updating user with internalKey '{0}'", bo.InternalKey);
                }

                // A non-zero return from Update is a DI API failure; the company's last error code
                // and description are read at once and attached to the exception.
                if (bo.SboObject.Update() != 0)
                {
                    throw new FensanixException(
                        FensanixErrors.SboErrorUpdatingBO(s_log, typeof(T).ToString(),
                            bo.InternalKey.ToString(CultureInfo.InvariantCulture),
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
                        bo.InternalKey.ToString(CultureInfo.InvariantCulture), ex), ex);
            }
        }

        /// <inheritdoc />
        public override string AddBO(T bo)
        {
            s_log.Debug("Adding user");

            Validate.IsNotNull(bo, "SboUser");

            // Adding also requires the caller to have started a transaction on Connection first.
            if (!Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            try
            {
                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Adding user with internalKey '{0}'", bo.InternalKey);
                }

                //Execute command
                if (bo.SboObject.Add() != 0)
                {
                    throw new FensanixException(
                        FensanixErrors.SboErrorAddingBO(s_log, typeof(T).ToString(),
                        bo.InternalKey.ToString(CultureInfo.InvariantCulture),
                        SboConnection.Company.GetLastErrorCode(), SboConnection.Company.GetLastErrorDescription()));
                }
                // The key of the new user comes from the company, not from bo, and is read right
                // after the successful Add so it refers to this record.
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
                        bo.InternalKey.ToString(CultureInfo.InvariantCulture), ex), ex);
            }
        }

        public override void DeleteBO(T bo)
        {
            s_log.Debug("Deleting user");

            // bo must be non-null; its SboObject is the COM object whose Remove call deletes the
            // user.
            Validate.IsNotNull(bo, "SboUser");

            if (!Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            if (s_log.IsDebugEnabled)
            {
                s_log.DebugFormat("Deleting user with internalKey '{0}'", bo.InternalKey);
            }

            try
            {
                //Execute command
                if (bo.SboObject.Remove() != 0)
                {
                    throw new FensanixException(
                        FensanixErrors.SboErrorDeletingBO(s_log, typeof(T).ToString(),
                        bo.InternalKey.ToString(CultureInfo.InvariantCulture),
                        SboConnection.Company.GetLastErrorCode(), SboConnection.Company.GetLastErrorDescription()));
                }
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // Any non-domain exception, for example a COM failure, is wrapped with the user's
                // InternalKey and kept as the inner exception.
                throw new FensanixException(
                    FensanixErrors.UnknownErrorDeletingBO(s_log, typeof(T).ToString(),
                        bo.InternalKey.ToString(CultureInfo.InvariantCulture), ex), ex);
            }
        }
    }
}
