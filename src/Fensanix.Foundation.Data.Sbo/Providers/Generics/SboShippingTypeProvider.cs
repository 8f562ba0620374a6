using SAPbobsCOM;
using System;
using System.Data.Common;
using System.Reflection;
using System.Runtime.InteropServices;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
    /// <summary>
    /// Abstract base provider class for shipping type business objects.
    /// </summary>
    public abstract class SboShippingTypeProvider<T> : SboBOProviderBase<T>
        where T : SboShippingType
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Initializes a new instance of the <see cref="SboShippingTypeProvider&lt;T&gt;" /> class.
        /// </summary>
        protected SboShippingTypeProvider()
        {
        }

        /// <summary>
        /// Returns new BO object.
        /// </summary>
        /// <returns>Empty business object.</returns>
        public override T GetNewBO()
        {
            try
            {
                s_log.Debug("Getting new shipping type");
                // The empty object is a live DI API COM object, and the returned BO keeps it for
                // later Add or Update calls.
                IShippingTypes sboObject = SboHelper.GetSBOBusinessObject<IShippingTypes>(SboConnection, BoObjectTypes.oShippingTypes);
                return ConvertSboObjectToBO(sboObject);
            }
            catch (FensanixException)
            {
                // Errors already wrapped pass through unchanged; anything else is wrapped once,
                // with the original as inner exception.
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorGettingNewBO(s_log, typeof(T).ToString(), ex), ex);
            }
        }

        /// <summary>
        /// Gets the BO object from SBO.
        /// </summary>
        /// <param name="key">The primary key (BO type specific)</param>
        /// <returns>Business object if found, null if not found.</returns>
        public override T GetBO(string key)
        {
            s_log.DebugFormat("Getting shipping type of type '{1}' with key '{0}'", key, typeof(T));
            // A key that is not an integer throws a FormatException here, before any DI API call.
            return GetBO(Convert.ToInt32(key, Connection.DbCultureInfo));
        }

        /// <summary>
        /// Commits the changes of the BO to SBO.
        /// </summary>
        /// <param name="bo">Business object.</param>
        /// <param name="onlyUpdateHeader">Determines whether line data should be updated as well.</param>
        /// <param name="baseDocumentIsClosing">Indicates whether the base document is setting to closed status.</param>
        public override void UpdateBO(T bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
        {
            s_log.Debug("Updating shipping type");
            Validate.IsNotNull(bo, "SboShippingType");

            // The caller has to open the transaction first; this method never opens one itself.
            if (!Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            try
            {
                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Updating shipping type with code '{0}'", bo.Code);
                }

                // The DI API reports failure through a nonzero return code rather than an
                // exception, so the last error code and text are read from the company at once.
                if (bo.SboObject.Update() != 0)
                {
                    throw new FensanixException(FensanixErrors.SboErrorUpdatingBO(s_log, typeof(T).ToString(), bo.Code.ToString(), SboConnection.Company.GetLastErrorCode(), SboConnection.Company.GetLastErrorDescription()));
                }
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorUpdatingBO(s_log, typeof(T).ToString(), bo.Code.ToString(), ex), ex);
            }
        }

        /// <summary>
        /// Adds an object into the database.
        /// </summary>
        /// <param name="bo">The BO.</param>
        /// <returns>Key of the added business object.</returns>
        public override string AddBO(T bo)
        {
            s_log.Debug("Adding shipping type");
            Validate.IsNotNull(bo, "SboShippingType");

            if (!Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            try
            {
                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Adding shipping type with code '{0}'", bo.Code);
                }

                if (bo.SboObject.Add() != 0)
                {
                    throw new FensanixException(FensanixErrors.SboErrorAddingBO(s_log, typeof(T).ToString(), bo.Code.ToString(), SboConnection.Company.GetLastErrorCode(), SboConnection.Company.GetLastErrorDescription()));
                }

                // returning string-based key
                return SboConnection.Company.GetNewObjectKey();

            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorAddingBO(s_log, typeof(T).ToString(), bo.Code.ToString(), ex), ex);
            }
        }

        /// <summary>
        /// Deletes the BO. (But it's not possible in SBO!)
        /// </summary>
        /// <param name="bo">The BO.</param>
        public override void DeleteBO(T bo)
        {
            // Shipping types are never deleted here; the call only logs and returns, without an
            // error.
            s_log.Debug("Deleting shipping type is not possible!");
        }

        /// <summary>
        /// Gets the BO object from SBO.
        /// </summary>
        /// <param name="key">The primary key (BO type specific)</param>
        /// <returns>Business object if found, null if not found.</returns>
        public T GetBO(int key)
        {
            s_log.DebugFormat("Getting shipping type with key '{0}'", key);

            IShippingTypes sboObject = null;
            // The COM object is released in finally unless the returned BO takes ownership of it.
            bool releaseSbo = true;
            try
            {
                sboObject = SboHelper.GetSBOBusinessObject<IShippingTypes>(this.SboConnection, BoObjectTypes.oShippingTypes);
                if (sboObject.GetByKey(key))
                {
                    s_log.DebugFormat("Shipping found with key '{0}'", key);

                    // On success the BO holds the COM object, so it must not be released here.
                    releaseSbo = false;

                    return ConvertSboObjectToBO(sboObject);
                }
                else
                {
                    s_log.InfoFormat("No shipping type found with key '{0}'", key);

                    releaseSbo = true;

                    // A missing record gives null, not an exception; the unused COM object is
                    // released in finally.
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
                if (releaseSbo && sboObject != null)
                {
                    Marshal.ReleaseComObject(sboObject);
                    sboObject = null;
                }
            }
        }

    }
}
