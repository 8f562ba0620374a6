/*
 * Wraps a DI API recordset behind ISboRecordset, passing field access and cursor moves straight to
 * the wrapped IRecordset. GetTypedValue reads a field through the indexers, converts it with
 * SboRecordsetHelper, and logs and rethrows if that fails. The recordset comes from the
 * constructor or from InternalObject. With the parameterless constructor, members that read it
 * throw until InternalObject is set. RedoOriginalQuery runs OriginalQuery again on the same
 * recordset, and Dispose releases the COM object.
 */
using System;
using System.Reflection;
using SAPbobsCOM;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    /// <summary>
    /// Recordset over a DI API recordset; it owns the DI API object and releases it when disposed.
    /// </summary>
    public class SboRecordset : ISboRecordset, IDisposable
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private IRecordset m_recordset;
        private string m_originalQuery;

        public SboRecordset()
        {
        }

        public SboRecordset(IRecordset recordset)
        {
            m_recordset = recordset;
        }

        /// <summary>
        /// The fields of the current row of the DI API recordset.
        /// </summary>
        [CLSCompliant(false)]
        public Fields Fields
        {
            get { return m_recordset.Fields; }
        }

        public T GetTypedValue<T>(string fieldName)
        {
            try
            {
                return SboRecordsetHelper.ConvertValueToTypedValue<T>(this[fieldName]);
            }
            catch (Exception err)
            {
                // The raw value is read again only to put it in the log message; throw; then
                // passes the same exception on with its original stack trace.
                s_log.Error(String.Format("Error on converting field '{0}' with value '{1}' to type {2}", fieldName, this[fieldName], typeof(T)), err);
                throw;
            }
        }

        public T GetTypedValue<T>(int index)
        {
            try
            {
                return SboRecordsetHelper.ConvertValueToTypedValue<T>(this[index]);
            }
            catch (Exception err)
            {
                s_log.Error(String.Format("Error on converting field with index '{0}' with value '{1}' to type {2}", index, this[index], typeof(T)), err);
                throw;
            }
        }

        public object this[string fieldName]
        {
            // Fields always belongs to the current row, so the same name gives a different value
            // after each Move call.
            get { return m_recordset.Fields.Item(fieldName).Value; }
            set { m_recordset.Fields.Item(fieldName).Value = value; }
        }

        public object this[int index]
        {
            // The index is the zero-based position of the field, from 0 to FieldCount - 1, in the
            // order GetFieldName reports.
            get { return m_recordset.Fields.Item(index).Value; }
        }

        public int RecordCount
        {
            get { return m_recordset.RecordCount; }
        }

        public bool BoF
        {
            get { return m_recordset.BoF; }
        }

        public bool EoF
        {
            get { return m_recordset.EoF; }
        }

        public void MoveFirst()
        {
            m_recordset.MoveFirst();
        }

        public void MoveLast()
        {
            m_recordset.MoveLast();
        }

        public void MoveNext()
        {
            m_recordset.MoveNext();
        }

        public void MovePrevious()
        {
            m_recordset.MovePrevious();
        }

        public int FieldCount
        {
            get { return m_recordset.Fields.Count; }
        }

        public string GetFieldName(int index)
        {
            return m_recordset.Fields.Item(index).Name;
        }

        /// <summary>
        /// The DI API recordset; only a DI API recordset can be set.
        /// </summary>
        public object InternalObject
        {
            get { return m_recordset; }
            // The cast throws InvalidCastException for any object that is not a DI API recordset.
            set { m_recordset = (IRecordset)value; }
        }

        public string OriginalQuery
        {
            get { return m_originalQuery; }
            set { m_originalQuery = value; }
        }

        /// <summary>
        /// Runs the original query again on the DI API recordset.
        /// </summary>
        public void RedoOriginalQuery()
        {
            // The result replaces the rows of the wrapped recordset, so any cursor position from
            // before is lost.
            m_recordset.DoQuery(m_originalQuery);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The COM object is released only when disposing is true. Nulling the field makes a
            // second Dispose do nothing.
            if (disposing && m_recordset != null)
            {
                Marshal.ReleaseComObject(m_recordset);
                m_recordset = null;
            }
        }
    }
}
