/*
 * Wraps the SAP Business One DI API query-category object so callers can create, read, add and
 * update query categories as typed business objects. Reads by key go through an IQueryCategories
 * COM object from SboHelper, which is released unless a record is found and returned. Writes call
 * Update or Add on the business object's SboObject and need an open transaction on Connection.
 * Deletion is refused outright. A lookup by name runs a SQL query through SboRecordsetHelper, then
 * loads the single matching category by its id through the integer GetBO.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

using Fensanix.Foundation;
using Fensanix.Foundation.Diagnostics;

using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
    /// <summary>
    /// User query category abstract provider driving the <see cref="SboUserQueryCategory"/> business object.
    /// </summary>
    public abstract class SboUserQueryCategoryProvider<T> : SboBOProviderBase<T> where T : SboUserQueryCategory
    {
        /// <summary>
        /// Static fields in a generic class exist once per closed type, so each T gets its own
        /// logger instance.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        protected SboUserQueryCategoryProvider() { }

        /// <inheritdoc />
        public override T GetNewBO()
        {
            try
            {
                //Get queries object
                s_log.Debug("Getting new user query categories");
                SAPbobsCOM.IQueryCategories sboUserQueries = SboHelper.GetSBOBusinessObject<SAPbobsCOM.IQueryCategories>(SboConnection, SAPbobsCOM.BoObjectTypes.oQueryCategories);
                // The COM object created here goes to ConvertSboObjectToBO and is not released by
                // this method.
                return ConvertSboObjectToBO(sboUserQueries);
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
        /// Same as <see cref="GetBO(string)"/> but with <see cref="int"/> argument.
        /// </summary>
        public T GetBO(int key)
        {
            s_log.DebugFormat("Getting category with integer key '{0}'", key);

            SAPbobsCOM.IQueryCategories sboObject = null;
            // True by default so any path other than a found record, including an exception, frees
            // the COM object in the finally block.
            bool releaseBOFromCache = true;
            try
            {
                // Create category object for specific key
                sboObject = SboHelper.GetSBOBusinessObject<SAPbobsCOM.IQueryCategories>(SboConnection, SAPbobsCOM.BoObjectTypes.oQueryCategories);

                // Get the record and return it
                if (sboObject.GetByKey(key))
                {
                    s_log.DebugFormat("Category found with key '{0}'", key);

                    // The returned category wraps this COM object, so it must not be released
                    // here.
                    releaseBOFromCache = false;

                    return ConvertSboObjectToBO(sboObject);
                }
                else
                {
                    s_log.InfoFormat("No category found with key '{0}'", key);

                    releaseBOFromCache = true;

                    // A missing category is a null result; callers must check before use.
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
                if (releaseBOFromCache && sboObject != null)
                {
                    // Releasing the wrapper frees the DI API object immediately rather than at
                    // garbage collection.
                    Marshal.ReleaseComObject(sboObject);
                    sboObject = null;
                }
            }
        }

        /// <summary>
        /// Get the category object by its key given as a string.
        /// </summary>
        public override T GetBO(string key)
        {
            s_log.DebugFormat("Getting category with string key '{0}'", key);

            // Empty or null names are rejected before int.Parse runs.
            Validate.IsNotNullOrEmpty(key, "CategoryKey");

            int internalKey;

            // Try to parse the key to int as needed by the help function
            try
            {
                // "8" parses to 8 and "x8" throws FormatException, which becomes
                // KeyMustBeTypeInteger. Out-of-range text throws OverflowException, which is not
                // caught here.
                internalKey = int.Parse(key, CultureInfo.InvariantCulture);
            }
            catch (FormatException) { throw new FensanixException(FensanixErrors.KeyMustBeTypeInteger(s_log, typeof(T).ToString(), key)); }

            return GetBO(internalKey);
        }

        /// <inheritdoc />
        public override void UpdateBO(T bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
        {
            s_log.Debug("Updating query category");

            Validate.IsNotNull(bo, "SboQueryCategory");

            // Outside the try, so a missing transaction fails before any DI API call and its error
            // is not rewrapped.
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

                // Update returns 0 on success. A non-zero value is reported with the company's
                // last error code and description.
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
            s_log.Debug("Adding category");

            Validate.IsNotNull(bo, "SboQueryCategory");

            // Adding is also limited to an open transaction on Connection.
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

                // Execute command
                if (bo.SboObject.Add() != 0)
                {
                    throw new FensanixException(
                        FensanixErrors.SboErrorAddingBO(s_log, typeof(T).ToString(),
                        bo.Code.ToString(CultureInfo.InvariantCulture),
                        SboConnection.Company.GetLastErrorCode(), SboConnection.Company.GetLastErrorDescription()));
                }
                // The new category's key is read from the company right after Add, so it is the
                // key just assigned, not bo.Code.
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

        /// <summary>
        /// User query categories can't be deleted!
        /// </summary>
        public override void DeleteBO(T bo)
        {
            // NotSupportedException is not a FensanixException, so callers that only catch domain
            // errors will not catch it.
            throw new NotSupportedException("User query categories can not be deleted");
        }

        /// <summary>
        /// Get the category object presented by name.
        /// </summary>
        public T GetUserQueryCategoryByName(string name)
        {
            s_log.DebugFormat("Getting category with name '{0}'", name);

            // The SQL text is built by SboCommands from the given name; its result must expose a
            // CategoryId column.
            string sqlQueryText = SboCommands.GetQueryGetUserQueryCategoryByName(name);

            // The using block disposes the recordset on every exit, including the GetBO call and
            // the throw below.
            using (ISboRecordset record = SboRecordsetHelper.RunQuery(s_log, sqlQueryText, Connection, null))
            {
                int recordCount = record.RecordCount;
                // The row count decides the result: 0 rows returns null, 1 row loads that
                // category, and 2 or more raises an error instead of picking one.
                switch (recordCount)
                {
                    case 0:
                        s_log.DebugFormat("No category found with name '{0}'", name);

                        return null;
                    case 1:
                        s_log.DebugFormat("Category found with name '{0}'", name);
                        // The query only supplies the id. The full category comes from a second
                        // lookup through GetBO(int), made while the recordset is still open, and
                        // that lookup can itself return null.
                        return GetBO((int)record["CategoryId"]);
                    default:
                        s_log.DebugFormat("'{0}' categories found with name '{1}'", recordCount, name);

                        // For example, three rows with the same name raise
                        // MoreThanOneBusinessObjectFound carrying the count 3.
                        throw new FensanixException(
                            FensanixErrors.MoreThanOneBusinessObjectFound(s_log, typeof(T).ToString(), recordCount));
                }
            }
        }
    }
}
