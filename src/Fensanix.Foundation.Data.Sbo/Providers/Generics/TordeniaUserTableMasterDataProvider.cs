/*
 * Extends the internal database provider for user-table master data so that a record's code cannot
 * be changed once it has been loaded or added, and so that new records and lines start with
 * Canceled set to false. GetBO, AddBO and GetBOsByWhereClause each copy Code into OldCode for the
 * records they return or store. IsBOValid then flags any difference between the two, and
 * IsNewBOValid requires a non-empty code that is not already in use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
    public abstract class TordeniaUserTableMasterDataProvider<T> : TordeniaBOProviderInternalDb<T> where T : TordeniaUserTableMasterData, new()
    {
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        protected delegate void TordeniaUserTableMasterDataLinesHandler(T bo, IList masterDataLines);

        protected TordeniaUserTableMasterDataProvider()
        {
        }

        protected TordeniaUserTableMasterDataProvider(TordeniaDbConnection conn) : base(conn)
        {
        }

        public override T GetBO(string key, bool updateLock)
        {
            s_log.DebugFormat("Getting BO of a user table master data with key '{0}'", key);

            T bo = base.GetBO(key, updateLock);

            if (bo != null)
            {
                // Without this, IsBOValid would compare Code against an OldCode that was never set
                // and reject updating a loaded record.
                bo.OldCode = bo.Code;
            }

            return bo;
        }

        public override T GetNewBO()
        {
            T bo = base.GetNewBO();
            // New records start as not canceled; GetNewMasterDataLine gives new lines the same
            // default.
            bo.Canceled = false;
            return bo;
        }

        public override string AddBO(T bo)
        {
            string result = base.AddBO(bo);
            // Set only after the base add returns, so a failed add leaves OldCode unchanged, and a
            // record that was just added can be updated without tripping the code-change check.
            bo.OldCode = bo.Code;
            return result;
        }

        protected L GetNewMasterDataLine<L>(T bo) where L : TordeniaUserTableMasterDataLine, new()
        {
            L line = GetNewLineOfBO<L>(bo);
            line.Canceled = false;
            return line;
        }

        public override Collection<FensanixError> IsBOValid(T bo)
        {
            Validate.IsNotNull(bo, "UserTableMasterData");
            Collection<FensanixError> errors = base.IsBOValid(bo);

            if (bo.Code != bo.OldCode)
            {
                errors.Add(FensanixErrors.CodeValueUserTableMasterDataChanged(s_log, typeof(T).ToString(), bo.OldCode, bo.Code));
            }

            return errors;
        }

        public override Collection<FensanixError> IsNewBOValid(T bo)
        {
            Validate.IsNotNull(bo, "UserTableMasterData");
            Collection<FensanixError> errors = base.IsNewBOValid(bo);

            // An empty code is reported without a lookup.
            if (string.IsNullOrEmpty(bo.Code))
            {
                errors.Add(FensanixErrors.CodeValueUserTableMasterDataIsEmpty(s_log, typeof(T).ToString()));
            }
            else
            {
                // Presence test only: the record found is disposed right after the check.
                T v = GetBO(bo.Code);
                try
                {
                    if (v != null)
                    {
                        errors.Add(FensanixErrors.CodeValueUserTableMasterDataAlreadyUsed(s_log, typeof(T).ToString(), bo.Code));
                    }

                }
                finally
                {
                    if (v != null)
                    {
                        v.Dispose();
                    }
                }
            }

            return errors;
        }

        protected override void CheckBO(Collection<FensanixError> errors, T bo, bool baseDocumentIsClosing)
        {
            base.CheckBO(errors, bo, baseDocumentIsClosing);

            if (string.IsNullOrEmpty(bo.Name))
            {
                errors.Add(FensanixErrors.NameValueUserTableNoObjectIsEmpty(s_log, bo.GetType().ToString()));
            }
        }

        protected override T ConvertSboObjectToBO(object obj)
        {
            // This provider does not build records from SBO objects, so this conversion is not
            // offered.
            throw new NotSupportedException();
        }

        public List<T> GetBOsByWhereClause(ILog log, string whereClause, string orderByClause, bool updateLock)
        {
            List<T> res = new List<T>();
            GetBOsByWhereClause(log, whereClause, orderByClause, updateLock, res);
            return res;
        }

        public void GetBOsByWhereClause(ILog log, string whereClause, string orderByClause, bool updateLock, IList coll)
        {
            TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log, this.Connection, typeof(T), whereClause, orderByClause, updateLock, coll);

            // coll is enumerated as T, so it should hold only T items; each one gets OldCode set
            // so the loaded records pass the code check in IsBOValid.
            foreach (T bo in coll)
            {
                bo.OldCode = bo.Code;
            }
        }
    }
}
