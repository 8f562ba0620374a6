/*
 * Manages records of a user table that has no registered object, reading and writing rows through
 * recordset helpers with Code as the key. A loaded record gets OldCode set equal to Code, and
 * validation compares the two to refuse a changed code on update. On add, validation checks that a
 * code is present and not yet in use. Add, update and delete each require an open connection
 * transaction, and add and update throw a FensanixException holding the collected validation
 * errors before touching the table.
 */
using System.Collections.ObjectModel;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
    public abstract class SboUserTableNoObjectProvider<T> : SboBOProviderBase<T> where T : SboUserTableNoObject, new()
    {
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        protected SboUserTableNoObjectProvider()
        {
        }

        public override T GetBO(string key)
        {
            s_log.DebugFormat("Getting BO of a user table no object with code '{0}'", key);

            // An empty key is rejected here, which is why IsNewBOValid tests for an empty code
            // before it calls GetBO.
            Validate.IsNotNullOrEmpty(key, "UserTableNoObjectCode");

            // The helper loads by example: a fresh T carrying only Code is passed in, and the
            // matching row, or null, comes back.
            T bo = new T();
            bo.Code = key;

            T result = TordeniaInternalBusinessObjectHelper.GetBOByKey<T>(s_log, this.Connection, bo);
            if (result != null)
            {
                // OldCode records the key as loaded, so IsBOValid can detect a later edit of Code.
                result.OldCode = result.Code;
            }
            return result;
        }

        public override T GetNewBO()
        {
            return new T();
        }

        public override void UpdateBO(T bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
        {
            s_log.Debug("Updating BO of a user table no object");
            Validate.IsNotNull(bo, "UserTableNoObject");

            if (!this.Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            // For a record loaded with code A1 whose Code was then set to A2, IsBOValid collects a
            // code-changed error and the update is refused before any write.
            Collection<FensanixError> errors = IsBOValid(bo);

            if (FensanixErrorHelper.HasErrors(errors))
            {
                throw new FensanixException(FensanixErrors.ErrorUpdatingBO(s_log, typeof(T).ToString(), bo.Code, errors));
            }

            if (s_log.IsDebugEnabled)
                s_log.DebugFormat("Updating user table no object data with code '{0}'", bo.Code);

            TordeniaInternalBusinessObjectHelper.UpdateBOUsingRecordset(s_log, bo, this.Connection);
        }

        public override void DeleteBO(T bo)
        {
            s_log.Debug("Deleting BO of a user table no object");
            Validate.IsNotNull(bo, "UserTableNoObject");

            if (!this.Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            if (s_log.IsDebugEnabled)
                s_log.DebugFormat("Deleting user table no object data with code '{0}'", bo.Code);

            TordeniaInternalBusinessObjectHelper.DeleteBOUsingRecordset(s_log, bo, this.Connection);
        }

        public override string AddBO(T bo)
        {
            s_log.Debug("Adding BO of a user table no object");
            Validate.IsNotNull(bo, "UserTableNoObject");

            if (!this.Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            // IsNewBOValid looks the code up with GetBO, so adding a code already in the table
            // fails here before the insert.
            Collection<FensanixError> errors = IsNewBOValid(bo);

            if (FensanixErrorHelper.HasErrors(errors))
            {
                throw new FensanixException(FensanixErrors.ErrorAddingBO(s_log, typeof(T).ToString(), bo.Code, errors));
            }

            if (s_log.IsDebugEnabled)
                s_log.DebugFormat("Adding user table no object data with code '{0}'", bo.Code);

            TordeniaInternalBusinessObjectHelper.InsertBOUsingRecordset(s_log, bo, this.Connection, false);
            // The key returned is the Code chosen by the caller; nothing is generated.
            return bo.Code;
        }

        public override Collection<FensanixError> IsBOValid(T bo)
        {
            Validate.IsNotNull(bo, "UserTableNoObject");

            Collection<FensanixError> errors = base.IsBOValid(bo);

            if (bo.Code != bo.OldCode)
            {
                errors.Add(FensanixErrors.CodeValueUserTableNoObjectChanged(s_log, typeof(T).ToString(), bo.OldCode, bo.Code));
            }

            return errors;
        }

        public override Collection<FensanixError> IsNewBOValid(T bo)
        {
            Validate.IsNotNull(bo, "UserTableNoObject");

            Collection<FensanixError> errors = base.IsNewBOValid(bo);

            if (string.IsNullOrEmpty(bo.Code))
            {
                errors.Add(FensanixErrors.CodeValueUserTableNoObjectIsEmpty(s_log, typeof(T).ToString()));
            }
            else
            {
                // The looked-up record serves only as a presence test, so it is disposed in the
                // finally block whether or not the error is added.
                T v = GetBO(bo.Code);
                try
                {
                    if (v != null)
                    {
                        errors.Add(FensanixErrors.CodeValueUserTableNoObjectAlreadyUsed(s_log, typeof(T).ToString(), bo.Code));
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

            // Besides whatever the base CheckBO reports, a null or empty Name adds an error.
            if (string.IsNullOrEmpty(bo.Name))
            {
                errors.Add(FensanixErrors.NameValueUserTableNoObjectIsEmpty(s_log, bo.GetType().ToString()));
            }
        }
    }
}
