using System;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{

    /// <summary>
    /// Wraps an <see cref="ISboRecordset"/> and forwards all calls to it.
    /// </summary>
    public class SboRecordsetWrapper : ISboRecordset, IDisposable
    {
        /// <summary>
        /// We will route all calls to this object.
        /// </summary>
        protected ISboRecordset m_sourceRecordset;
        
        /// <summary>
        /// The original query.
        /// </summary>
        private string m_originalQuery;

        /// <summary>
        /// Gets and sets the source recordset.
        /// </summary>
        public ISboRecordset SourceRecordset
        {
            // Every member forwards to this recordset, so it must be set before any other call or
            // a NullReferenceException follows. Replacing it does not dispose the previous one.
            get { return m_sourceRecordset; }
            set { m_sourceRecordset = value; }
        }

        /// <summary>
        /// Standard constructor
        /// </summary>
        public SboRecordsetWrapper()
        {
        }
       

        #region ISboRecordset implementation

        /// <summary>
        /// Returns the specified value in the result set.
        /// </summary>
        /// <typeparam name="T">The type in which to cast the value.</typeparam>
        /// <param name="fieldName">The name of the result field.</param>
        /// <returns>The value of the result field.</returns>
        public T GetTypedValue<T>(string fieldName)
        {
            return m_sourceRecordset.GetTypedValue<T>(fieldName);
        }

        /// <summary>
        /// Returns the value of the 
        /// specified value in the result set.
        /// </summary>
        /// <typeparam name="T">The type in which to cast the value.</typeparam>
        /// <param name="index">The index of the result field.</param>
        /// <returns>The value of the result field.</returns>
        public T GetTypedValue<T>(int index)
        {
            return m_sourceRecordset.GetTypedValue<T>(index);
        }

        /// <summary>
        /// The setter writes through to the source recordset, whether or not that recordset
        /// supports changing values.
        /// </summary>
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

        /// <summary>
        /// Gives access to the underlying provider object; setting it changes the source recordset
        /// that this wrapper and any other holders share.
        /// </summary>
        public object InternalObject
        {
            get
            {
                return m_sourceRecordset.InternalObject;
            }
            set { m_sourceRecordset.InternalObject = value; }
        }
        
        /// <summary>
        /// The original query of this recordset.
        /// </summary>
        public string OriginalQuery 
        { 
            // Stored only on the wrapper. RedoOriginalQuery uses the source recordset's own query,
            // not this value.
            get
            {
                return m_originalQuery;
            }
            set
            {
                m_originalQuery = value;
            }
        }

        /// <summary>
        /// Redoes the (original) query for this recordset.
        /// </summary>
        public void RedoOriginalQuery()
        {
            m_sourceRecordset.RedoOriginalQuery();
        }


        #endregion

        #region IDispose implementation

        /// <summary>
        /// Disposes the wrapped recordset, so it must not be shared with anyone who still needs it.
        /// The class has no finalizer, so SuppressFinalize only follows the usual pattern.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Clears the reference after disposing, so a second call does nothing; any forwarded call
        /// after that fails on the null source.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (disposing && m_sourceRecordset != null)
            {
                m_sourceRecordset.Dispose();
                m_sourceRecordset = null;
            }
        }
        #endregion
    }

}
