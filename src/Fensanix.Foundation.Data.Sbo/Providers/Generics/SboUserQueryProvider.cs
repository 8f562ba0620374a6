/*
 * Wraps the SAPbobsCOM user-query object (IUserQueries) for business objects of type T. It hands
 * out blank objects, loads one by its integer key and category, finds one by name, and adds,
 * updates or removes one. Reads create a COM object through SboHelper and pass it to
 * ConvertSboObjectToBO. Writes act on the COM object the business object already carries in
 * SboObject, and need an open transaction on Connection. GetUserQueryByName and the string
 * overload of GetBO both end in GetBO(int, int), so every load goes through the same COM lookup.
 * Failures leave as FensanixException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using sboBusinessObjects = Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
    /// <typeparam name="T">Class which inherits from SboUserQuery.</typeparam>
    public abstract class SboUserQueryProvider<T> : SboBOProviderBase<T>
        where T : sboBusinessObjects.SboUserQuery
    {
        /// <summary>
        /// A static field of a generic class exists once per closed type, so each T gets its own
        /// logger.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        protected SboUserQueryProvider()
            : base()
        {
        }

        public override T GetNewBO()
        {
            try
            {
                s_log.Debug("Getting new user query");
                var sboUserQuery = SboHelper.GetSBOBusinessObject<SAPbobsCOM.IUserQueries>(base.SboConnection,
                    SAPbobsCOM.BoObjectTypes.oUserQueries);
                // The new COM object is handed over to the returned business object, so it is not
                // released here.
                return ConvertSboObjectToBO(sboUserQuery);
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorGettingNewBO(s_log,  typeof(T).ToString(), ex), ex);
            }
        }

        /// <summary>
        /// Loads a user query by its two-part key. It returns null when GetByKey finds nothing;
        /// otherwise it returns a T that keeps the live COM object.
        /// </summary>
        public T GetBO(int key, int category)
        {
            s_log.DebugFormat("Getting userQuery with integer key '{0}' and integer category '{1}'", key, category);

            SAPbobsCOM.IUserQueries sboUserQuery = null;
            // Starts true so the finally block releases the COM object on every path except a
            // successful find, including when GetByKey throws.
            bool releaseSboObject = true;
            try
            {
                sboUserQuery = SboHelper.GetSBOBusinessObject<SAPbobsCOM.IUserQueries>(base.SboConnection,
                    SAPbobsCOM.BoObjectTypes.oUserQueries);
                if (sboUserQuery.GetByKey(key, category)) // Get by key
                {
                    s_log.DebugFormat("User found with key '{0}' and category '{1}'", key, category);
                    // Ownership of the COM object moves to the returned business object, so the
                    // finally block must leave it alone.
                    releaseSboObject = false;
                    return ConvertSboObjectToBO(sboUserQuery);
                }
                else
                {
                    s_log.InfoFormat("No userQuery found with key '{0}' and category '{1}'", key, category);
                    releaseSboObject = true;
                    return null;
                }
            }
            catch (FensanixException)
            {
                // Errors already turned into FensanixException pass through unchanged instead of
                // being wrapped a second time as unknown errors.
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorGettingBO(s_log, typeof(T).ToString(), key.ToString(CultureInfo.InvariantCulture), ex), ex);
            }
            finally
            {
                // The null check covers a failure inside GetSBOBusinessObject, when no COM object
                // exists yet.
                if (releaseSboObject && sboUserQuery != null)
                {
                    Marshal.ReleaseComObject(sboUserQuery);
                    sboUserQuery = null;
                }
            }
        }

        /// <summary>
        /// A user query is looked up by key and category together, so the single-string form is
        /// refused. Callers use GetBO(string, string), GetBO(int, int) or GetUserQueryByName
        /// instead.
        /// </summary>
        public override T GetBO(string key)
        {
            throw new NotSupportedException("Get user query by name or by key and category.");
        }

        /// <param name="key">UserQueryKey</param>
        /// <param name="category">UserQueryCategory</param>
        public T GetBO(string key, string category)
        {
            // Converts both strings with the invariant culture and delegates to GetBO(int, int).
            // For example, "12" and "3" load key 12 in category 3. Only a FormatException is
            // turned into KeyMustBeTypeInteger. An out-of-range value such as "99999999999" makes
            // Int32.Parse raise OverflowException, which leaves as it is.
            s_log.DebugFormat("Getting user query with string key '{0}'", key);

            // Only key is checked for null or empty here; category goes straight to Int32.Parse.
            Validate.IsNotNullOrEmpty(key, "UserQueryKey");
            int internalKey;
            try
            {
                internalKey = Int32.Parse(key, CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                throw new FensanixException(FensanixErrors.KeyMustBeTypeInteger(s_log, typeof(T).ToString(), key));
            }

            int qCategory;
            try
            {
                qCategory = Int32.Parse(category, CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                throw new FensanixException(FensanixErrors.KeyMustBeTypeInteger(s_log, typeof(T).ToString(), category));
            }

            return GetBO(internalKey, qCategory);
        }

        /// <summary>
        /// Writes the changes already made on bo.SboObject back to the company database; the two
        /// flags are not read here.
        /// </summary>
        public override void UpdateBO(T bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
        {
            s_log.Debug("Updating user query");
            Validate.IsNotNull(bo, "SboUserQuery");

            // All three write methods throw TransactionMustBeStarted before touching the COM
            // object when Connection has no open transaction.
            if (!base.Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            try
            {
                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Updating user query with internalKey '{0}'", bo.InternalKey);
                }

                // The DI call returns 0 on success and any other value is treated as failure. The
                // company's last error code and description are read at once, so they describe
                // this call.
                if (bo.SboObject.Update() != 0)
                // If error, throw exception.
                {
                    throw new FensanixException(FensanixErrors.SboErrorUpdatingBO(s_log, typeof(T).ToString(),
                        bo.InternalKey.ToString(CultureInfo.InvariantCulture), base.SboConnection.Company.GetLastErrorCode(), base.SboConnection.Company.GetLastErrorDescription()));
                }
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorUpdatingBO(s_log, typeof(T).ToString(), bo.InternalKey.ToString(CultureInfo.InvariantCulture), ex), ex);
            }
        }

        /// <summary>
        /// Adds bo.SboObject as a new user query and returns the key the company assigns to it, as
        /// text.
        /// </summary>
        public override string AddBO(T bo)
        {
            s_log.Debug("Adding user query");
            Validate.IsNotNull(bo, "SboUserQuery");

            if (!base.Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            try
            {
                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Adding user query with internalKey '{0}'", bo.InternalKey);
                }

                if (bo.SboObject.Add() != 0)
                // If error, throw exception.
                {
                    throw new FensanixException(FensanixErrors.SboErrorAddingBO(s_log, typeof(T).ToString(),
                                bo.InternalKey.ToString(CultureInfo.InvariantCulture),
                                base.SboConnection.Company.GetLastErrorCode(),
                                base.SboConnection.Company.GetLastErrorDescription()));
                }

                // GetNewObjectKey reads the key of the object just added, so it must follow the
                // successful Add with no other add in between.
                return base.SboConnection.Company.GetNewObjectKey();
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorAddingBO(s_log, typeof(T).ToString(),
                    bo.InternalKey.ToString(CultureInfo.InvariantCulture), ex), ex);
            }
        }

        /// <summary>
        /// Removes the user query held by bo. The logging sits before the try block, so only the
        /// Remove call is covered by the error translation.
        /// </summary>
        public override void DeleteBO(T bo)
        {
            s_log.Debug("Deleting user query");
            Validate.IsNotNull(bo, "SboUserQuery");

            if (!base.Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            if (s_log.IsDebugEnabled)
            {
                s_log.DebugFormat("Deleting user query with internalKey '{0}'", bo.InternalKey);
            }

            try
            {
                if (bo.SboObject.Remove() != 0)
                // If error, throw exception.
                {
                    throw new FensanixException(FensanixErrors.SboErrorDeletingBO(s_log,  typeof(T).ToString(),
                        bo.InternalKey.ToString(CultureInfo.InvariantCulture), base.SboConnection.Company.GetLastErrorCode(), base.SboConnection.Company.GetLastErrorDescription()));
                }
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorDeletingBO(s_log,  typeof(T).ToString(),
                    bo.InternalKey.ToString(CultureInfo.InvariantCulture), ex), ex);
            }
        }

        /// <summary>
        /// Finds a user query by name through a SQL query built by SboCommands, then loads the full
        /// object by the key and category from the single matching row. No match returns null. Two
        /// or more matches throw MoreThanOneBusinessObjectFound with the count.
        /// </summary>
        public T GetUserQueryByName(string name)
        {

            s_log.DebugFormat("Getting user query with name '{0}'", name);

            var query = SboCommands.GetQueryGetUserQueryByName(name);

            int recordCount;
            T retVal;
            // The using block disposes the recordset once the switch is done; for one match, GetBO
            // runs while the recordset is still open.
            using (var records = SboRecordsetHelper.RunQuery(s_log, query, Connection, null))
            {
                recordCount = records.RecordCount;

                switch (recordCount)
                {
                    case 0:
                        {
                            s_log.DebugFormat("No user query found with name '{0}'", name);
                            retVal = null;
                            break;
                        }
                    case 1:
                        {
                            s_log.DebugFormat("User query found with name '{0}'", name);
                            // The two column values are cast to int and passed as key and
                            // category. A null from GetBO is returned as it is.
                            retVal = GetBO((int)records["IntrnalKey"], (int)records["QCategory"]);
                            break;
                        }
                    default:
                        {
                            s_log.DebugFormat("'{0}' user queries found with name '{1}'", recordCount, name);
                            throw new FensanixException(FensanixErrors.MoreThanOneBusinessObjectFound(s_log, typeof(T).ToString(), recordCount));
                        }
                }
            }

            return retVal;
        }
    } 
}
