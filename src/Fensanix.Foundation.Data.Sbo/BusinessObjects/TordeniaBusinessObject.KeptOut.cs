/*
 * Raises an object's version columns at most once per ambient System.Transactions transaction and
 * undoes the rise if that transaction aborts. IncrementVersionNr creates a TransactionalVersionNr
 * only when none is pending. Its constructor records each Version-function property's current
 * number, writes the number plus one, clears the cached VersionHashed and subscribes to
 * TransactionCompleted. When the transaction ends, a commit calls CommitNewValue on every property
 * value that is an IBusinessObjectProperty and an abort writes the recorded numbers back. Whatever
 * the outcome, the pending tracker is then cleared so the next transaction can raise the version
 * again. Example: Version 3 and two IncrementVersionNr calls in one scope give 4, and an abort
 * returns it to 3.
 */
using System;
using System.Reflection;
using System.Transactions;

using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    [Serializable]
    public class TordeniaBusinessObject : SboBusinessObject
    {
        #region private classes
        [Serializable]
        private class TransactionalVersionNr
        {
            private TordeniaBusinessObject m_bo;
            private BusinessObjectInfo m_boInfo;

            private BusinessObjectPropertyInfo[] m_versionProperties;
            private int[] m_versionNrs;

            public TransactionalVersionNr(TordeniaBusinessObject bo)
            {
                this.m_boInfo = BusinessObjectsInfo.Instance[bo.GetType()];

                var versionProperties = this.m_boInfo.GetFunctionProperties(TordeniaFieldFunctionType.Version);
                this.m_bo = bo;
                this.m_versionProperties = new BusinessObjectPropertyInfo[versionProperties.Count];
                this.m_versionNrs = new int[versionProperties.Count];

                for (int i = 0; i < versionProperties.Count; i++)
                {
                    var info = versionProperties[i];
                    // Convert.ToInt32 turns a null property value into 0, so the first rise on an
                    // unset version writes 1.
                    var version = Convert.ToInt32(info.PropertyInfo.GetValue(bo, null));
                    info.PropertyInfo.SetValue(bo, version + 1, null);
                    (bo as ITordeniaVersionedObject).VersionHashed = null;

                    this.m_versionProperties[i] = versionProperties[i];
                    this.m_versionNrs[i] = version;
                }

                // Transaction.Current must be non-null here, so IncrementVersionNr has to run
                // inside a TransactionScope or another ambient transaction. The subscription keeps
                // this tracker and its object reachable until the transaction completes.
                Transaction.Current.TransactionCompleted += new TransactionCompletedEventHandler(Current_TransactionCompleted);
            }

            public void Current_TransactionCompleted(object sender, TransactionEventArgs e)
            {
                if (e.Transaction.TransactionInformation.Status == TransactionStatus.Committed)
                {
                    foreach (var info in this.m_boInfo.Properties)
                    {
                        IBusinessObjectProperty property = info.PropertyInfo.GetValue(this.m_bo, null) as IBusinessObjectProperty;
                        if (property != null)
                        {
                            property.CommitNewValue();
                        }
                    }
                }
                else if (e.Transaction.TransactionInformation.Status == TransactionStatus.Aborted)
                {
                    //restore original values
                    for (int i = 0; i < this.m_versionProperties.Length; i++)
                    {
                        this.m_versionProperties[i].PropertyInfo.SetValue(this.m_bo, this.m_versionNrs[i], null);
                        (this.m_bo as ITordeniaVersionedObject).VersionHashed = null;
                    }
                }

                this.m_bo.m_transactionalVersionNr = null;
            }
        }
        #endregion

        private TransactionalVersionNr m_transactionalVersionNr;

        public void IncrementVersionNr()
        {
            if (m_transactionalVersionNr == null)
            {
                m_transactionalVersionNr = new TransactionalVersionNr(this);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (m_transactionalVersionNr != null)
            {
                m_transactionalVersionNr = null;
            }

            base.Dispose(disposing);
        }
    }
}
