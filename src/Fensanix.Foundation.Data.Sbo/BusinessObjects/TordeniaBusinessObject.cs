/*
 * Raises each Version-function property of the object by one, at most once per ambient
 * System.Transactions transaction, and settles the outcome when that transaction completes.
 * IncrementVersionNr creates the nested helper, which increments in its constructor and subscribes
 * to the transaction's completion. On commit the handler commits pending property values, and on
 * abort it restores the saved version numbers.
 */
using System;
using System.Collections.ObjectModel;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using System.Reflection;
using System.Transactions;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
  /// <summary>
  /// This class represents the Fensanix business object entity.
  /// </summary>
  [Serializable]
  public class TordeniaBusinessObject : SboBusinessObject
  {
    private TransactionalVersionNr m_transactionalVersionNr;

    public void IncrementVersionNr()
    {
      // Later calls before the transaction completes do nothing, so a version of 4 becomes 5, not
      // 6, however often this runs.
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

    /// <summary>
    /// Helper class for managing version number incrementation.
    /// </summary>
    /// <remarks>Version number increments, when a value is modified within a transaction, if a transaction is aborted (because of exception of 
    /// manyally aborting the transaction), the version number value is restored to its original value.
    /// This is implemented via Transaction management.</remarks>
    [Serializable]
    private class TransactionalVersionNr
    {
      private TordeniaBusinessObject m_bo;
      private BusinessObjectInfo m_boInfo;
      private BusinessObjectPropertyInfo[] m_versionProperties;
      private int[] m_versionNrs;

      public TransactionalVersionNr(TordeniaBusinessObject bo)
      {
        // Property metadata is looked up by the runtime type, so each subclass supplies its own
        // version properties.
        m_boInfo = BusinessObjectsInfo.Instance[bo.GetType()];
        Collection<BusinessObjectPropertyInfo> matchingItems = m_boInfo.GetFunctionProperties(TordeniaFieldFunctionType.Version);

        m_bo = bo;
        m_versionProperties = new BusinessObjectPropertyInfo[matchingItems.Count];
        m_versionNrs = new int[matchingItems.Count];

        for (int i = 0; i < matchingItems.Count; i++)
        {
          BusinessObjectPropertyInfo item = matchingItems[i];
          // The old value is saved at the same index for an abort to restore; for example 7 is
          // saved and 8 is written.
          int versionNr = Convert.ToInt32(item.PropertyInfo.GetValue(bo, null));
          item.PropertyInfo.SetValue(bo, versionNr + 1, null);
          (bo as ITordeniaVersionedObject).VersionHashed = null;
          m_versionProperties[i] = matchingItems[i];
          m_versionNrs[i] = versionNr;
        }

        // Transaction.Current must be non-null here, so IncrementVersionNr has to run inside an
        // ambient transaction.
        System.Transactions.Transaction.Current.TransactionCompleted += new System.Transactions.TransactionCompletedEventHandler(Current_TransactionCompleted);
      }

      public void Current_TransactionCompleted(object sender, System.Transactions.TransactionEventArgs e)
      {
        if (e.Transaction.TransactionInformation.Status == TransactionStatus.Committed)
        {
          foreach (var property in m_boInfo.Properties)
          {
            // On commit, every property whose value implements IBusinessObjectProperty commits its
            // new value; other properties are skipped.
            Foundation.Data.IBusinessObjectProperty businessObjectProperty = property.PropertyInfo.GetValue(m_bo, null) as Foundation.Data.IBusinessObjectProperty;
            if (businessObjectProperty != null)
            {
              businessObjectProperty.CommitNewValue();
            }
          }
        }
        else if (e.Transaction.TransactionInformation.Status == TransactionStatus.Aborted)
        {
          for (int i = 0; i < m_versionProperties.Length; i++)
          {
            m_versionProperties[i].PropertyInfo.SetValue(m_bo, m_versionNrs[i], null);
            (m_bo as ITordeniaVersionedObject).VersionHashed = null;
          }
        }
        // Runs for every final status, so the next IncrementVersionNr call creates a fresh helper.
        m_bo.m_transactionalVersionNr = null;
      }
    }
  }
}
