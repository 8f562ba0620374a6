using System;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using System.Globalization;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
    /// <summary>
    /// Base SBO generic data provider for managing User Query Categories.
    /// </summary>
    public abstract class SboUserQueryCategoryProvider<T> : SboBOProviderBase<T> where T : SboUserQueryCategory
    {
        #region Logging
        /// <summary>
        /// A reference to the class logger.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the SboUserQueryCategory provider.
        /// </summary>
        protected SboUserQueryCategoryProvider() : base() { }
        #endregion

        #region Inherited
        /// <summary>
        /// Returns new SboUserQueryCategory business object.
        /// </summary>
        /// <returns>New new SboUserQueryCategory object</returns>
        public override T GetNewBO()
        {
            try
            {
                s_log.Debug("Getting new user query categories");
                // The COM object is handed to ConvertSboObjectToBO and is not released here, so
                // the returned business object keeps it alive for later Update or Add calls.
                SAPbobsCOM.IQueryCategories sbosboObject = SboHelper.GetSBOBusinessObject<SAPbobsCOM.IQueryCategories>(SboConnection, SAPbobsCOM.BoObjectTypes.oQueryCategories);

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
        /// Retreives the SboUserQueryCategory information BO.
        /// </summary>
        /// <param name="key">Key of the SboUserQueryCategory</param>
        /// <returns>The SboUserQueryCategory information BO</returns>
        public T GetBO(int key)
        {
            s_log.DebugFormat("Getting category with integer key '{0}'", key);
            SAPbobsCOM.IQueryCategories sboObject = null;
            // Starts true so that any failure before a successful lookup releases the COM object
            // in the finally block.
            bool releaseSboObject = true;
            try
            {
                sboObject = SboHelper.GetSBOBusinessObject<SAPbobsCOM.IQueryCategories>(SboConnection, SAPbobsCOM.BoObjectTypes.oQueryCategories);
                
                if (sboObject.GetByKey(key))
                {
                    s_log.DebugFormat("Category found with key '{0}'", key);
                    // Ownership of the COM object passes to the returned business object, so the
                    // finally block must not release it.
                    releaseSboObject = false;
                    return ConvertSboObjectToBO(sboObject);
                }
                else
                {
                    s_log.InfoFormat("No category found with key '{0}'", key);
                    releaseSboObject = true;
                    // A missing category yields null rather than an exception; callers must check
                    // for null.
                    return null;
                }
            }
            catch (FensanixException) { throw; }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorGettingBO(s_log, typeof(T).ToString(), key.ToString(CultureInfo.InvariantCulture), ex), ex);
            }
            finally
            {
                // Releases the COM object only when it was not handed to a business object.
                if (releaseSboObject && sboObject != null)
                {
                    Marshal.ReleaseComObject(sboObject);
                    sboObject = null;
                }           
            }
        }
        /// <summary>
        /// Retreives the SboUserQueryCategory information BO.
        /// </summary>
        /// <param name="key">Key of the SboUserQueryCategory</param>
        /// <returns>The SboUserQueryCategory information BO</returns>
        public override T GetBO(string key)
        {
            s_log.DebugFormat("Getting category with string key '{0}'", key);
            // Rejects null or empty before parsing, so Int32.Parse never sees a null.
            Validate.IsNotNullOrEmpty(key, "CategoryKey");

            int intKey;
            
            try
            {
                // Only FormatException is translated; a value outside the Int32 range raises
                // OverflowException uncaught here.
                intKey = Int32.Parse(key, CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                throw new FensanixException(FensanixErrors.KeyMustBeTypeInteger(s_log, typeof(T).ToString(), key));
            }

            return GetBO(intKey);
        }

        /// <summary>
        /// Updates the SboUserQueryCategory information in the database.
        /// </summary>
        /// <param name="bo">The SboUserQueryCategory information to be updated in the database</param>
        public override void UpdateBO(T bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
        {
            s_log.Debug("Updating query category");
            Validate.IsNotNull(bo, "SboQueryCategory");

            //User query categories data provider cannot work without a transaction. Transactions are controlled by upper
            //levels in the business logic. Every save operation on the user query categories must be transactional.
            if (!Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }


            try
            {
                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Updating category with code '{0}'", bo.Code);
                }
                // The DI API reports failure through a non-zero return code rather than an
                // exception, so the error must be read from the company right away.
                int retVal = bo.SboObject.Update();
                if (retVal != 0)
                {
                    throw new FensanixException(
                        FensanixErrors.SboErrorUpdatingBO(s_log, typeof(T).ToString(), bo.Code.ToString(CultureInfo.InvariantCulture), ((SAPbobsCOM.Company)SboConnection.Company).GetLastErrorCode(), ((SAPbobsCOM.Company)SboConnection.Company).GetLastErrorDescription()));
                }
            }
            catch (FensanixException) { throw; }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorUpdatingBO(s_log, typeof(T).ToString(), bo.Code.ToString(CultureInfo.InvariantCulture), ex), ex);
            }
        }
        /// <summary>
        /// Adds new SboUserQueryCategory information to the database.
        /// </summary>
        /// <param name="bo">SboUserQueryCategory information to be added to the database</param>
        public override string AddBO(T bo)
        {
            s_log.Debug("Adding category");
            Validate.IsNotNull(bo, "SboQueryCategory");

            //User query categories data provider cannot work without a transaction. Transactions are controlled by upper
            //levels in the business logic. Every save operation on the user query categories must be transactional.
            if (!Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            try
            {
                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Adding category with code '{0}'", bo.Code);
                }

                int retVal = bo.SboObject.Add();
                if (retVal != 0)
                {
                    throw new FensanixException(
                        FensanixErrors.SboErrorAddingBO(s_log, typeof(T).ToString(), bo.Code.ToString(CultureInfo.InvariantCulture), ((SAPbobsCOM.Company)SboConnection.Company).GetLastErrorCode(), ((SAPbobsCOM.Company)SboConnection.Company).GetLastErrorDescription()));
                }

                // Valid only right after a successful Add on the same company connection.
                return ((SAPbobsCOM.Company)SboConnection.Company).GetNewObjectKey();
            }
            catch (FensanixException) { throw; }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorAddingBO(s_log, typeof(T).ToString(), bo.Code.ToString(CultureInfo.InvariantCulture), ex), ex);
            }
        }

        /// <summary>
        /// Deletes the SboUserQueryCategory information from the database.
        /// </summary>
        /// <param name="bo">The SboUserQueryCategory information to be deleted from the database</param>
        public override void DeleteBO(T bo)
        {
            // Deleting categories is not supported, so callers must not rely on DeleteBO here.
            throw new NotSupportedException("User query categories can not be deleted");
        }
        #endregion

        #region Public
        /// <summary>
        /// Gets the SboUserQueryCategory information from the SboConnection based on its name.
        /// </summary>
        /// <param name="name">Name of the SboUserQueryCategory bo which will be retrieved from SboConnection</param>
        /// <returns>SboUserQueryCategory information</returns>
        public T GetUserQueryCategoryByName(string name)
        {
            s_log.DebugFormat("Getting category with name '{0}'", name);

            // The name is handed to SboCommands to build the query text.
            string sql = SboCommands.GetQueryGetUserQueryCategoryByName(name);

            using (var result = SboRecordsetHelper.RunQuery(s_log, sql, Connection))
            {
                switch (result.RecordCount)
                {
                    case 0:
                        s_log.DebugFormat("No category found with name '{0}'", name);
                        return null;

                    case 1:
                        s_log.DebugFormat("Category found with name '{0}'", name);
                        // Reloads through the DI API by CategoryId so the result carries a live
                        // SBO object that can be saved later.
                        return GetBO((int)result["CategoryId"]);

                    default:
                        // More than one match is treated as an error, so the caller never gets an
                        // arbitrary choice among duplicate names.
                        s_log.DebugFormat("'{0}' categories found with name '{1}'", result.RecordCount, name);
                        throw new FensanixException(FensanixErrors.MoreThanOneBusinessObjectFound(s_log, typeof(T).ToString(), result.RecordCount));
                }
            }
        }
        #endregion
    }
}
