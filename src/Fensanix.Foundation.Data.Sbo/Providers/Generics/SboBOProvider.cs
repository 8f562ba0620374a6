using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
    /// <summary>
    /// Typed base for providers of one business object type; the non-generic "Base" members forward
    /// to the typed abstract members so callers can work through ISboBOProvider without knowing T.
    /// </summary>
    public abstract class SboBOProvider<T> : SboProvider, ISboBOProvider where T : SboBusinessObject
    {
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        protected SboBOProvider() { }

        protected SboBOProvider(TordeniaDbConnection conn) : base(conn) { }

        #region Business object methods

        /// <summary>
        /// Gets a new business object.
        /// </summary>
        /// <returns>New business object.</returns>
        public abstract T GetNewBO();

        /// <summary>
        /// Gets existing business object.
        /// </summary>
        /// <param name="key">Object key.</param>
        /// <returns>Existing business object.</returns>
        public abstract T GetBO(string key);

        /// <summary>
        /// Checks the existence of a business object by key.
        /// </summary>
        /// <param name="key">Object key.</param>
        /// <returns>True if the business object exists.</returns>
        public abstract bool DoesBOExists(string key);

        /// <summary>
        /// Updates a business object.
        /// </summary>
        /// <param name="bo">Business object.</param>
        /// <param name="onlyUpdateHeader">Specify if we want to only update header or we want to update also the lines.</param>
        /// <param name="baseDocumentIsClosing">Specify if the base SBO document is closed or not.</param>
        public abstract void UpdateBO(T bo, bool onlyUpdateHeader, bool baseDocumentIsClosing);

        /// <summary>
        /// Updates a business object, header and lines; passes false for both flags.
        /// </summary>
        /// <param name="bo">Business object.</param>
        public void UpdateBO(T bo)
        {
            this.UpdateBO(bo, false, false);
        }

        /// <summary>
        /// Adds a business object.
        /// </summary>
        /// <param name="bo">Business object.</param>
        /// <returns>Newly added object key.</returns>
        public abstract string AddBO(T bo);
        
        /// <summary>
        /// Deletes a business object.
        /// </summary>
        /// <param name="bo">Business object.</param>
        public abstract void DeleteBO(T bo);

        /// <summary>
        /// Converts an SBO object to a business object.
        /// </summary>
        /// <returns>Business object.</returns>
        protected abstract T ConvertSboObjectToBO(object obj);

        /// <summary>
        /// Gets a new base business object.
        /// </summary>
        /// <returns>New base business object.</returns>
        public SboBusinessObject GetNewBaseBO()
        {
            return GetNewBO();
        }

        /// <summary>
        /// Gets existing base business object.
        /// </summary>
        /// <param name="key">Object key.</param>
        /// <returns>Existing base business object.</returns>
        public SboBusinessObject GetBaseBO(string key)
        {
            return GetBO(key);
        }

        /// <summary>
        /// Updates a base business object.
        /// </summary>
        /// <param name="bo">Base business object.</param>
        /// <param name="onlyUpdateHeader">Specify if we want to only update header or we want to update also the lines.</param>
        /// <param name="baseDocumentIsClosing">Specify if the base SBO document is closed or not.</param>
        public void UpdateBaseBO(SboBusinessObject bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
        {
            // The "as" cast yields null when bo is not a T, so a wrong type reaches UpdateBO as
            // null rather than failing with an InvalidCastException here.
            UpdateBO(bo as T, onlyUpdateHeader, baseDocumentIsClosing);
        }

        /// <summary>
        /// Adds a base business object.
        /// </summary>
        /// <param name="bo">Base business object.</param>
        /// <returns>Newly added object key.</returns>
        public string AddBaseBO(SboBusinessObject bo)
        {
            // Same "as" cast: an object of another type arrives at AddBO as null.
            return AddBO(bo as T);
        }

        /// <summary>
        /// Deletes a base business object.
        /// </summary>
        /// <param name="bo">Base business object.</param>
        public void DeleteBaseBO(SboBusinessObject bo)
        {
            // Same "as" cast: an object of another type arrives at DeleteBO as null.
            DeleteBO(bo as T);
        }

        /// <summary>
        /// Checks if the BO is valid.
        /// </summary>
        /// <param name="bo">Business object.</param>
        /// <returns>The invalid number collection.</returns>
        public virtual Collection<FensanixError> IsBOValid(T bo)
        {
            Validate.IsNotNull(bo, "BusinessObject");

            Collection<FensanixError> errors = new Collection<FensanixError>();
            // Existing objects are checked with baseDocumentIsClosing set to false; overrides of
            // CheckBO add their errors to the collection passed in.
            CheckBO(errors, bo, false);

            return errors;
        }

        /// <summary>
        /// Checks if the BO is valid.
        /// </summary>
        /// <param name="bo">Business object.</param>
        /// <returns>The invalid number collection.</returns>
        public Collection<FensanixError> IsBaseBOValid(SboBusinessObject bo)
        {
            // A non-T argument becomes null and then fails the null check in IsBOValid.
            return IsBOValid(bo as T);
        }

        /// <summary>
        /// Checks if the new BO is valid.
        /// </summary>
        /// <param name="bo">Business object.</param>
        /// <returns>The invalid number collection.</returns>
        public virtual Collection<FensanixError> IsNewBOValid(T bo)
        {
            Validate.IsNotNull(bo, "BusinessObject");

            Collection<FensanixError> errors = new Collection<FensanixError>();
            // New objects run the same CheckBO as existing ones; checks that apply only to new
            // objects belong in overrides of this method.
            CheckBO(errors, bo, false);

            return errors;
        }

        /// <summary>
        /// Checks if the new BO is valid.
        /// </summary>
        /// <param name="document">Business object XML header.</param>
        /// <param name="documentLines">Business object XML lines.</param>
        /// <returns>The invalid number collection.</returns>
        public virtual Collection<FensanixError> IsNewBOValid(TordeniaBOMBODocumentRow document, List<TordeniaBOMBODocumentLinesRow> documentLines)
        {
            // Only the header is checked for null; documentLines may be null and is passed on
            // unchanged to CheckBO.
            Validate.IsNotNull(document, "BusinessObjectXml");

            Collection<FensanixError> errors = new Collection<FensanixError>();
            CheckBO(errors, document, documentLines, false);

            return errors;
        }

        /// <summary>
        /// Checks if the new BO is valid.
        /// </summary>
        /// <param name="document">Business object XML header.</param>
        /// <param name="documentLines">Business object XML lines.</param>
        /// <returns>The invalid number collection.</returns>
        public virtual Collection<FensanixError> IsNewBOValid(TordeniaStockTransferBOMBORow document, List<TordeniaStockTransferBOMBOLinesRow> documentLines)
        {
            // Only the header is checked for null; documentLines may be null and is passed on
            // unchanged to CheckBO.
            Validate.IsNotNull(document, "BusinessObjectXml");

            Collection<FensanixError> errors = new Collection<FensanixError>();
            CheckBO(errors, document, documentLines, false);

            return errors;
        }

        /// <summary>
        /// Checks if the new base BO is valid.
        /// </summary>
        /// <param name="bo">Base business object.</param>
        /// <returns>The invalid number collection.</returns>
        public Collection<FensanixError> IsNewBaseBOValid(SboBusinessObject bo)
        {
            return IsNewBOValid(bo as T);
        }

        /// <summary>
        /// Checks if the delete BO is valid.
        /// </summary>
        /// <param name="bo">Business object.</param>
        /// <returns>The invalid number collection.</returns>
        public virtual Collection<FensanixError> IsDeleteBOValid(T bo)
        {
            Validate.IsNotNull(bo, "BusinessObject");

            // By default any non-null object may be deleted; overrides add the delete rules.
            return new Collection<FensanixError>();
        }

        /// <summary>
        /// Checks if the delete base BO is valid.
        /// </summary>
        /// <param name="bo">Base business object.</param>
        /// <returns>The invalid number collection.</returns>
        public Collection<FensanixError> IsDeleteBaseBOValid(SboBusinessObject bo)
        {
            return IsDeleteBOValid(bo as T);
        }
        
        /// <summary>
        /// Hook for derived providers; the default adds no errors, so validation passes unless an
        /// override reports a problem.
        /// </summary>
        protected virtual void CheckBO(Collection<FensanixError> errors, T bo, bool baseDocumentIsClosing)
        {
        }

        protected virtual void CheckBO(Collection<FensanixError> errors, TordeniaBOMBODocumentRow document, List<TordeniaBOMBODocumentLinesRow> documentLines, bool baseDocumentIsClosing)
        {
        }

        protected virtual void CheckBO(Collection<FensanixError> errors, TordeniaStockTransferBOMBORow document, List<TordeniaStockTransferBOMBOLinesRow> documentLines, bool baseDocumentIsClosing)
        {
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Reads the first key straight from the database table mapped to T; updateLock is passed
        /// to the query builder so the caller can ask for the row to be locked inside a
        /// transaction.
        /// </summary>
        protected string GetFirstBOKey(bool updateLock)
        {
            string tableName;
            string primaryKeyColumnName;

            SboBusinessObjectHelper.GetPrimaryKeyTableAndColumnName(typeof(T), out tableName, out primaryKeyColumnName);
            string query = SboCommands.GetQueryGetFirstBO(tableName, primaryKeyColumnName, updateLock, Connection.DbTool);

            // Convert.ToString turns a null scalar into an empty string, not null, so for an empty
            // table callers receive "" here.
            return System.Convert.ToString(Connection.CreateCommand(query).ExecuteScalar());
        }

        /// <summary>
        /// Gets the first element.
        /// </summary>
        /// <returns>First business object from the object class.</returns>
        public virtual T GetFirstBO()
        {
            string key = GetFirstBOKey(false);
            // An empty table gives "" rather than null, so an empty key also yields null.
            return string.IsNullOrEmpty(key) ? null : GetBO(key);
        }

        /// <summary>
        /// Gets the last element.
        /// </summary>
        /// <returns>Last business object from the object class.</returns>
        public virtual T GetLastBO()
        {
            string tableName;
            string primaryKeyColumnName;

            SboBusinessObjectHelper.GetPrimaryKeyTableAndColumnName(typeof(T), out tableName, out primaryKeyColumnName);
            string query = SboCommands.GetQueryGetLastBO(tableName, primaryKeyColumnName);

            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
            {
                // An empty table or no matching row gives null instead of an exception.
                if (rs.RecordCount > 0)
                {
                    rs.MoveFirst();

                    // The query must return the key in a column named "BO"; all three browse
                    // methods read it by that name.
                    object boObj = rs["BO"];
                    return boObj == null ? null : GetBO(boObj.ToString());
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the previous element.
        /// </summary>
        /// <param name="key">Key of the business object that has the predecessor.</param>
        /// <returns>Previous business object from the object class.</returns>
        public virtual T GetPreviousBO(string key)
        {
            string tableName;
            string primaryKeyColumnName;

            SboBusinessObjectHelper.GetPrimaryKeyTableAndColumnName(typeof(T), out tableName, out primaryKeyColumnName);
            // The key is handed to the query builder as given; the previous record is decided by
            // the order on the primary key column.
            string query = SboCommands.GetQueryGetPreviousBO(tableName, primaryKeyColumnName, key);

            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
            {
                if (rs.RecordCount > 0)
                {
                    rs.MoveFirst();

                    object boObj = rs["BO"];
                    return boObj == null ? null : GetBO(boObj.ToString());
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the next element.
        /// </summary>
        /// <param name="key">Key of the business object that has the successor.</param>
        /// <returns>Next business object from the object class.</returns>
        public virtual T GetNextBO(string key)
        {
            string tableName;
            string primaryKeyColumnName;

            SboBusinessObjectHelper.GetPrimaryKeyTableAndColumnName(typeof(T), out tableName, out primaryKeyColumnName);
            // A null result means key is already the last record or no record follows it.
            string query = SboCommands.GetQueryGetNextBO(tableName, primaryKeyColumnName, key);

            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
            {
                if (rs.RecordCount > 0)
                {
                    rs.MoveFirst();

                    object boObj = rs["BO"];
                    return boObj == null ? null : GetBO(boObj.ToString());
                }

                return null;
            }
        }
        #endregion
    }
}
