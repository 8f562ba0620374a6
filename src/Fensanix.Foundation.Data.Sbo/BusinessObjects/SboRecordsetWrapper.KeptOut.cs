/*
 * Wraps another ISboRecordset and forwards navigation, field access, counts and InternalObject to
 * it, so callers can hold the wrapper in place of the underlying recordset. SourceRecordset must
 * be set before any forwarding member is used, since each one dereferences it directly.
 * OriginalQuery is stored on the wrapper alone.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    public class SboRecordsetWrapper : ISboRecordset
    {
        /// <summary>
        /// Owned by the wrapper: Dispose(true) disposes it and then clears the field, after which
        /// forwarding members find it null.
        /// </summary>
        protected ISboRecordset m_sourceRecordset;

        public ISboRecordset SourceRecordset
        {
            get { return m_sourceRecordset; }
            set { m_sourceRecordset = value; }
        }

        public T GetTypedValue<T>(string fieldName)
        {
            return m_sourceRecordset.GetTypedValue<T>(fieldName);
        }

        public T GetTypedValue<T>(int index)
        {
            return m_sourceRecordset.GetTypedValue<T>(index);
        }

        public object this[string fieldName]
        {
            get { return m_sourceRecordset[fieldName]; }
            set { m_sourceRecordset[fieldName] = value; }
        }

        public object this[int index]
        {
            get { return m_sourceRecordset[index]; }
        }

        public int RecordCount
        {
            get { return m_sourceRecordset.RecordCount; }
        }

        public bool BoF
        {
            get { return m_sourceRecordset.BoF; }
        }

        public bool EoF
        {
            get { return m_sourceRecordset.EoF; }
        }

        public void MoveFirst()
        {
            m_sourceRecordset.MoveFirst();
        }

        public void MoveLast()
        {
            m_sourceRecordset.MoveLast();
        }

        public void MoveNext()
        {
            m_sourceRecordset.MoveNext();
        }

        public void MovePrevious()
        {
            m_sourceRecordset.MovePrevious();
        }

        public int FieldCount
        {
            get { return m_sourceRecordset.FieldCount; }
        }

        public string GetFieldName(int index)
        {
             return m_sourceRecordset.GetFieldName(index);
        }

        public object InternalObject
        {
            get { return m_sourceRecordset.InternalObject; }
            set { m_sourceRecordset.InternalObject = value; }
        }

        /// <summary>
        /// Kept only on the wrapper; RedoOriginalQuery does not pass this value to the source,
        /// which works from its own state.
        /// </summary>
        private string m_originalQuery;

        public string OriginalQuery
        {
            get { return this.m_originalQuery; }
            set { this.m_originalQuery = value; }
        }

        public void RedoOriginalQuery()
        {
            this.m_sourceRecordset.RedoOriginalQuery();
        }

        public void Dispose()
        {
            Dispose(true);
            // Prevent the GC Finalizer from being called on the object
            System.GC.SuppressFinalize(this);
        }// Dispose(void)

        /// <summary>
        /// Only the explicit Dispose path releases the source; with false nothing is touched. The
        /// null check makes a second Dispose call do nothing after the first has cleared the field.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_sourceRecordset != null)
                {
                    m_sourceRecordset.Dispose();
                    m_sourceRecordset = null;
                }
            }
        }// Dispose(bool)

    }//public class SboRecordsetWrapper
}
