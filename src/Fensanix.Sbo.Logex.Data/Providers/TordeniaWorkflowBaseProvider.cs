/*
 * Base for providers whose business object is paired with a workflow record under the same integer
 * key. Adding writes the workflow first and uses its returned code as the object's key. Loading
 * fetches the workflow by that key. Updating writes the workflow and then the object, and deleting
 * removes the object and then the workflow. Every write runs in a transaction scope and requires
 * Workflow to be set, and CheckBO reports a workflow name already used under another key.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using System;
using System.Collections.ObjectModel;
using Fensanix.Foundation.Data.Sbo;
using System.Transactions;
using System.Reflection;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public abstract class TordeniaWorkflowBaseProvider<T> : TordeniaDataInternalKeyProvider<T>
        where T : TordeniaWorkflowBase, new()
    {
        protected TordeniaWorkflowBaseProvider()
            : base()
        {
        }

        public override string AddBO(T bo)
        {
            string returnValue;
            using (TransactionScope trans = TordeniaDbConnection.GetNewTransactionScope())
            {
                if (bo.Workflow == null)
                    throw new FensanixException(FensanixErrors.WorkflowNotFoundWithCode(s_log, bo.InternalKey));

                Collection<FensanixError> errors = new Collection<FensanixError>();
                CheckBO(errors, bo, false);

                if (errors.Count > 0)
                    throw new FensanixException(FensanixErrors.TordeniaWorkflowAlreadyExists(s_log, bo.Name));

                var workflowProvider = new TordeniaWorkflowProvider(this.Connection);
                returnValue = workflowProvider.AddBO(bo.Workflow);
                // The workflow's returned code becomes the object's key so both records share it;
                // a non-numeric code makes Convert.ToInt32 throw, and the uncompleted scope rolls
                // back.
                bo.InternalKey = Convert.ToInt32(returnValue);
                base.AddBO(bo);
                trans.Complete();
            }

            return returnValue;
        }

        public override T GetNewBO()
        {
            T d = base.GetNewBO();

            var workflowProvider = new TordeniaWorkflowProvider(this.Connection);
            // Each new object comes with a new, unsaved workflow, so the write methods find
            // Workflow set.
            d.Workflow = workflowProvider.GetNewBO();
            return d;
        }

        public override T GetBO(int key, bool updateLock)
        {
            T d = base.GetBO(key, updateLock);
            // A missing object gives null, but an object whose workflow is missing throws.
            if (d == null)
                return null;

            var workflowProvider = new TordeniaWorkflowProvider(this.Connection);
            d.Workflow = workflowProvider.GetBO(key);
            if (d.Workflow == null)
                throw new FensanixException(FensanixErrors.WorkflowNotFoundWithCode(s_log, key));

            return d;
        }

        public override void UpdateBO(T bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
        {
            using (var trans = TordeniaDbConnection.GetNewTransactionScope())
            {
                if (bo.Workflow == null)
                    throw new FensanixException(FensanixErrors.WorkflowNotFoundWithCode(s_log, bo.InternalKey));

                var workflowProvider = new TordeniaWorkflowProvider(this.Connection);
                // Workflow first, then object; a failure in either leaves the scope uncompleted so
                // both roll back.
                workflowProvider.UpdateBO(bo.Workflow, onlyUpdateHeader, baseDocumentIsClosing);
                base.UpdateBO(bo, onlyUpdateHeader, baseDocumentIsClosing);
                trans.Complete();
            }
        }

        public override void DeleteBO(T bo)
        {
            using (TransactionScope trans = TordeniaDbConnection.GetNewTransactionScope())
            {
                if (bo.Workflow == null)
                    throw new FensanixException(FensanixErrors.WorkflowNotFoundWithCode(s_log, bo.InternalKey));

                // The object is removed before its workflow, the reverse of the add order.
                base.DeleteBO(bo);
                var workflowProvider = new TordeniaWorkflowProvider(this.Connection);
                workflowProvider.DeleteBO(bo.Workflow);
                trans.Complete();
            }
        }

        protected override void CheckBO(Collection<FensanixError> errors, T bo, bool baseDocumentIsClosing)
        {
            base.CheckBO(errors, bo, baseDocumentIsClosing);
            using (TransactionScope trans = TordeniaDbConnection.GetNewTransactionScope())
            {
                if (bo.Workflow == null)
                    throw new FensanixException(FensanixErrors.WorkflowNotFoundWithCode(s_log, bo.InternalKey));

                // Looks for a workflow with the same name under a different internal key, so
                // saving a workflow under its own current name does not count as a duplicate.
                var query = SboCommands.GetQueryGetWorkflowByNameWithAnotherInternalKey(bo.Workflow.Name,
                    this.Connection.DbCultureInfo, this.Connection.DbTool, bo.Workflow.InternalKey);
                using (var records = SboRecordsetHelper.RunQuery(s_log, query, this.Connection, null))
                {
                    if (records.EoF == false)
                        errors.Add(FensanixErrors.TordeniaWorkflowAlreadyExists(s_log, bo.Name));
                }
                trans.Complete();
            }
        }

        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
