using System;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
   /// <summary>
   /// business object used represent all objects that are passed between the data access layer and the upper layers
   /// this class ensures the correct disposing of all contained objects
   /// </summary>
   [Serializable]
   abstract public class SboBusinessObject : IDisposable
   {
      //this is used only in the SboTransaction when updating the object and its content, in some cases an self clone is needed to retrieve on the fly the differences between the lines in order to update them correctly
      private SboBusinessObject m_selfCloneForDBUpdate;

      /// <summary>
      /// Set only by the transaction code when it needs a copy of the object to work out which
      /// lines changed during an update.
      /// </summary>
      public SboBusinessObject SelfCloneForDBUpdate
      {
         get { return m_selfCloneForDBUpdate; }
         set { m_selfCloneForDBUpdate = value; }
      }

      public void CopySboBusinesObjectFields(SboBusinessObject src)
      {
         // Copies only the clone reference, so source and target share the same clone object.
         SelfCloneForDBUpdate = src.SelfCloneForDBUpdate;
      }

      #region IDisposable Members

      /// <summary>
      /// disposes the objects and their content
      /// </summary>
      public void Dispose()
      {
         Dispose(true);
         //remove the SboBusiessObject from finalization queue
         GC.SuppressFinalize(this);
      }

      #endregion

      /// <summary>
      /// the finalizer of the SboBusinessObject
      /// is here to free the unmanaged resources
      /// </summary>
      ~SboBusinessObject()
      {
         // release only sap objects
         Dispose(false);
      }

      /// <summary>
      /// The finalizer calls this with disposing false, so overrides should release COM objects but
      /// not touch other managed objects on that path.
      /// </summary>
      protected virtual void Dispose(bool disposing)
      {
      }
   }
}
