using System;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using System.Globalization;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
    /// <summary>
    /// Base SBO generic data provider for managing Users. Contains CRUD operations only.
    /// </summary>
    public abstract class SboUserProvider<T> : SboBOProviderBase<T> where T : SboUser
    {
        #region Logging
        /// <summary>
        /// A reference to the class logger.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the User provider.
        /// </summary>
        protected SboUserProvider() : base() { }
        #endregion

        #region Inherited
        /// <summary>
        /// Returns new User business object.
        /// </summary>
        /// <returns>New User object</returns>
        public override T GetNewBO()
        {
                        
            try
            {
                s_log.Debug("Getting new User");
                // The COM object is handed to ConvertSboObjectToBO and is not released here, so
                // the returned business object keeps it alive for later Update, Add or Remove
                // calls.
                SAPbobsCOM.IUsers sbosboObject = SboHelper.GetSBOBusinessObject<SAPbobsCOM.IUsers>(SboConnection, SAPbobsCOM.BoObjectTypes.oUsers);
                                
                // converting SBO object to BO object
                return ConvertSboObjectToBO(sbosboObject);
            }
            catch (FensanixException) { throw; }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorGettingNewBO(s_log, typeof(T).ToString(), ex), ex);
            }
        }
        /// <summary>
        /// Retreives the User information BO.
        /// </summary>
        /// <param name="key">Key of the User</param>
        /// <returns>The User information BO</returns>
        public T GetBO(int key)
        {
            s_log.DebugFormat("Getting user with integer key '{0}'", key);
            SAPbobsCOM.IUsers sboObject = null;
            // Starts true so that any failure before a successful lookup releases the COM object
            // in the finally block.
            bool releaseSboObject = true;
            try
            {
                sboObject = SboHelper.GetSBOBusinessObject<SAPbobsCOM.IUsers>(SboConnection, SAPbobsCOM.BoObjectTypes.oUsers);
                
                if (sboObject.GetByKey(key))
                {
                    s_log.DebugFormat("User found with key '{0}'", key);
                    // Ownership of the COM object passes to the returned business object, so the
                    // finally block must not release it.
                    releaseSboObject = false;
                    return ConvertSboObjectToBO(sboObject);
                }
                else
                {
                    s_log.InfoFormat("No user found with key '{0}'", key);
                    releaseSboObject = true;
                    // A missing user yields null rather than an exception; callers must check for
                    // null.
                    return null;
                }
            }
            catch (FensanixException) { throw; }
            catch (Exception ex)
            {
                // FensanixExceptions from the conversion pass through unchanged; only unexpected
                // failures are wrapped with the key.
                throw new FensanixException(FensanixErrors.UnknownErrorGettingBO(s_log, typeof(T).ToString(), key.ToString(CultureInfo.InvariantCulture), ex), ex);
            }
            finally
            {
                // Releases the COM object only when it was not handed to a business object, so a
                // returned user keeps a live SBO object.
                if (releaseSboObject && sboObject != null)
                {
                    Marshal.ReleaseComObject(sboObject);
                    sboObject = null;
                }           
            }
        }
        /// <summary>
        /// Retreives the User information BO.
        /// </summary>
        /// <param name="key">Key of the User</param>
        /// <returns>The User information BO</returns>
        public override T GetBO(string key)
        {
            s_log.DebugFormat("Getting user with string key '{0}'", key);
            // Rejects null or empty before parsing, so Int32.Parse never sees a null.
            Validate.IsNotNullOrEmpty(key, "UserKey");

            int intKey;
            
            try
            {
                // Only FormatException is translated; an OverflowException for a value outside the
                // Int32 range is not caught here.
                intKey = Int32.Parse(key, CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                throw new FensanixException(FensanixErrors.KeyMustBeTypeInteger(s_log, typeof(T).ToString(), key));
            }

            return GetBO(intKey);
        }

        /// <summary>
        /// Updates the User information in the database.
        /// </summary>
        /// <param name="bo">The User information to be updated in the database</param>
        public override void UpdateBO(T bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
        {
            s_log.Debug("Updating user");
            Validate.IsNotNull(bo, "SboUser");

            //Users data provider cannot work without a transaction. Transactions are controlled by upper
            //levels in the business logic. Every save operation on the User must be transactional.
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
                // The DI API reports failure through a non-zero return code rather than an
                // exception, so the code and description must be read from the company right away.
                if (bo.SboObject.Update() != 0)
                {
                    throw new FensanixException(
                         FensanixErrors.SboErrorUpdatingBO(s_log, typeof(T).ToString(), bo.InternalKey.ToString(CultureInfo.InvariantCulture), ((SAPbobsCOM.Company)SboConnection.Company).GetLastErrorCode(), ((SAPbobsCOM.Company)SboConnection.Company).GetLastErrorDescription()));
                }
            }
            catch (FensanixException) { throw; }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorUpdatingBO(s_log, typeof(T).ToString(), bo.InternalKey.ToString(CultureInfo.InvariantCulture), ex), ex);
            }
        }
        /// <summary>
        /// Adds new User information to the database.
        /// </summary>
        /// <param name="bo">User information to be added to the database</param>
        public override string AddBO(T bo)
        {
            s_log.Debug("Adding user");
            Validate.IsNotNull(bo, "SboUser");

            //Users data provider cannot work without a transaction. Transactions are controlled by upper
            //levels in the business logic. Every save operation on the Users must be transactional.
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

                if (bo.SboObject.Add() != 0)
                {
                    throw new FensanixException(
                         FensanixErrors.SboErrorAddingBO(s_log, typeof(T).ToString(), bo.InternalKey.ToString(CultureInfo.InvariantCulture), ((SAPbobsCOM.Company)SboConnection.Company).GetLastErrorCode(), ((SAPbobsCOM.Company)SboConnection.Company).GetLastErrorDescription()));
                }

                // Valid only right after a successful Add on the same company connection, since a
                // later call overwrites the new object key.
                return ((SAPbobsCOM.Company)SboConnection.Company).GetNewObjectKey();
            }
            catch (FensanixException) { throw; }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorAddingBO(s_log, typeof(T).ToString(), bo.InternalKey.ToString(CultureInfo.InvariantCulture), ex), ex);
            }
        }

        /// <summary>
        /// Deletes the User information from the database.
        /// </summary>
        /// <param name="bo">The User information to be deleted from the database</param>
        public override void DeleteBO(T bo)
        {
            s_log.Debug("Deleting user");
            Validate.IsNotNull(bo, "SboUser");

            //Users data provider cannot work without a transaction. Transactions are controlled by upper
            //levels in the business logic. Every save operation on the Users must be transactional.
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
                // Remove acts on the COM object held by the business object, so the user must have
                // been loaded through GetBO.
                if (bo.SboObject.Remove() != 0)
                {
                    throw new FensanixException(
                        FensanixErrors.SboErrorDeletingBO(s_log, typeof(T).ToString(), bo.InternalKey.ToString(CultureInfo.InvariantCulture), ((SAPbobsCOM.Company)SboConnection.Company).GetLastErrorCode(), ((SAPbobsCOM.Company)SboConnection.Company).GetLastErrorDescription()));
                }
            }
            catch (FensanixException) { throw; }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorDeletingBO(s_log, typeof(T).ToString(), bo.InternalKey.ToString(CultureInfo.InvariantCulture), ex), ex);
            }
        }
        #endregion

        #region Public
        /// <summary>
        /// Gets the User information from the SboConnection based on its code.
        /// </summary>
        /// <param name="userCode">Code of the User bo which will be retrieved from SboConnection</param>
        /// <returns>User information</returns>
        public T GetUserByCode(string userCode)
        {
            s_log.DebugFormat("Getting user with code '{0}'", userCode);

            // The code is handed to SboCommands to build the query text.
            string sql = SboCommands.GetQueryGetUserByCode(userCode);

            using (var result = SboRecordsetHelper.RunQuery(s_log, sql, Connection))
            {
                switch (result.RecordCount)
                {
                    case 0:
                        s_log.DebugFormat("No user found with user code '{0}'", userCode);
                        return null;

                    case 1:
                        s_log.DebugFormat("User found with user code '{0}'", userCode);
                        // Reloads through the DI API by internal key so the result carries a live
                        // SBO object that can be saved later.
                        return GetBO((int)result["INTERNAL_K"]);

                    default:
                        // More than one match is treated as an error, so the caller never gets an
                        // arbitrary choice among duplicate codes.
                        s_log.DebugFormat("'{0}' users found with code '{1}'", result.RecordCount, userCode);
                        throw new FensanixException(FensanixErrors.MoreThanOneBusinessObjectFound(s_log, typeof(T).ToString(), result.RecordCount));
                }
            }
        }
        #endregion
    }
}
