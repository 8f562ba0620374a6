using System;
using System.Linq;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    [Serializable]
    public abstract class SboBusinessObject : IDisposable
    {
        private SboBusinessObject m_selfCloneForDBUpdate;
        public SboBusinessObject SelfCloneForDBUpdate
        {
            get { return m_selfCloneForDBUpdate; }
            set { m_selfCloneForDBUpdate = value; }
        }


        public void CopySboBusinesObjectFields(SboBusinessObject src)
        {
            // Copies only the clone reference, so both objects then share one clone; src must not
            // be null.
            this.SelfCloneForDBUpdate = src.SelfCloneForDBUpdate;
        }

        /// <summary>
        /// Implements the IDisposable interface object deletion
        /// </summary>
        public void Dispose()
        {
            // Call the extensible Dispose - use true if the Resources are to be released
            // The basic implementation does not need access to the Resources
            Dispose(true);

            // Prevent the GC Finalizer from being called on the object
            GC.SuppressFinalize(this);

        }

        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Runs Dispose(false), so overrides must not touch other managed objects when disposing is
        /// false.
        /// </summary>
        ~SboBusinessObject()
        {
            Dispose(false);
        }
    }
}
