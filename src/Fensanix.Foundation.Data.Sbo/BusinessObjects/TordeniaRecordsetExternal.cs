using System;
using Fensanix.Foundation.Diagnostics;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo.Utilities;
using System.Data;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
  /// <summary>
  /// Recordset over an in-memory DataTable, exposing the same cursor and field access as a DI API
  /// recordset.
  /// </summary>
  public class TordeniaRecordsetExternal : ISboRecordset, IDisposable
  {
    private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private DataTable m_dataTable;
    private int m_currentRowNumber;
    private bool m_bof;
    private bool m_eof;
    private string m_originalQuery;

    public TordeniaRecordsetExternal()
    {
      DataTable = null;
    }

    public TordeniaRecordsetExternal(DataTable dataTable)
    {
      DataTable = dataTable;
    }

    private void ResetCounters()
    {
      m_currentRowNumber = 0;
      // An empty or missing table starts at both BoF and EoF, so a loop on EoF runs zero times.
      m_bof = (RecordCount <= 0);
      m_eof = m_bof;
    }

    private DataRow CurrentRow
    {
      // Throws when the table is null or empty; check EoF before reading fields.
      get { return m_dataTable.Rows[m_currentRowNumber]; }
    }

    private object ConvertDBValue(object value)
    {
      // DBNull becomes null, and decimal and short are widened to double and int, matching the
      // value types of a DI API recordset.
      if (DBNull.Value.Equals(value)) return null;
      if (value is decimal) return Convert.ToDouble(value);
      if (value is short) return Convert.ToInt32(value);
      return value;
    }

    /// <summary>
    /// Gets the value from specified field converted to type specified in <paramref name="T">T</paramref>.
    /// </summary>
    /// <param name="fieldName">Field name to get value from.</param>
    public T GetTypedValue<T>(string fieldName)
    {
      try
      {
        return SboRecordsetHelper.ConvertValueToTypedValue<T>(this[fieldName]);
      }
      catch (Exception err)
      {
        // Reads the field again only to describe it in the log; the original exception is rethrown
        // unchanged.
        s_log.Error(String.Format("Error on converting field '{0}' with value '{1}' from type {2} to type {3}", fieldName, this[fieldName], (this[fieldName] != null ? this[fieldName].GetType().ToString() : "NO type (NULL)"), typeof(T)), err);
        throw;
      }
    }

    /// <summary>
    /// Gets the value from specified field converted to type specified in <paramref name="T">T</paramref>.
    /// </summary>
    /// <param name="index">Field index to get value from.</param>
    public T GetTypedValue<T>(int index)
    {
      try
      {
        return SboRecordsetHelper.ConvertValueToTypedValue<T>(this[index]);
      }
      catch (Exception err)
      {
        s_log.Error(String.Format("Error on converting field with index '{0}' with value '{1}' from type {2} to type {3}", index, this[index], (this[index] != null ? this[index].GetType().ToString() : "NO type (NULL)"), typeof(T)), err);
        throw;
      }
    }

    /// <summary>
    /// Gets the value of specified field.
    /// </summary>
    /// <param name="fieldName">Field name.</param>
    public object this[string fieldName]
    {
      get { return ConvertDBValue(CurrentRow[fieldName]); }
      set { CurrentRow[fieldName] = value; }
    }

    /// <summary>
    /// Gets the value of specified field.
    /// </summary>
    /// <param name="index">Field index.</param>
    public object this[int index]
    {
      get { return ConvertDBValue(CurrentRow[index]); }
    }

    /// <summary>
    /// Gets the total number of records returned by the query.
    /// </summary>
    public int RecordCount
    {
      get
      {
        // -1 signals that no table is set, as distinct from a table with zero rows.
        if (m_dataTable != null)
          return m_dataTable.Rows.Count;
        else
          return -1;
      }
    }

    /// <summary>
    /// Gets the value indicating whether or not the position is below the first column in result set, resulting from the last query.
    /// </summary>
    public bool BoF { get { return m_bof; } }

    /// <summary>
    /// Gets the value indicating whether or not the position is after the last column in result set, resulting from the last query.
    /// </summary>
    public bool EoF { get { return m_eof; } }

    public void MoveFirst()
    {
      m_currentRowNumber = 0;
      m_bof = (RecordCount <= 0);
      m_eof = m_bof;
    }
    public void MoveLast()
    {
      // On an empty table this sets the row to -1, but BoF and EoF are both true so no row should
      // be read.
      m_currentRowNumber = (RecordCount - 1);
      m_bof = (RecordCount <= 0);
      m_eof = m_bof;
    }
    public void MoveNext()
    {
      // Stepping past the last row clamps back to it and sets EoF, so CurrentRow stays valid; with
      // 3 rows, index 3 becomes 2.
      m_currentRowNumber++;
      if (m_currentRowNumber >= RecordCount)
      {
        m_currentRowNumber = (RecordCount - 1);
        m_eof = true;
      }
      m_bof = (RecordCount <= 0);
    }
    public void MovePrevious()
    {
      // Stepping before the first row clamps to 0 and sets BoF; EoF is only set here when the
      // table is empty.
      m_currentRowNumber--;
      if (m_currentRowNumber < 0)
      {
        m_currentRowNumber = 0;
        m_bof = true;
      }
      m_eof = (RecordCount <= 0);
    }

    /// <summary>
    /// Gets the record count (columns).
    /// </summary>
    public Int32 FieldCount
    {
      get { return m_dataTable.Columns.Count; }
    }

    /// <summary>
    /// Gets the name of the requested field specified by ordinal.
    /// </summary>
    /// <param name="index">The ordinal index.</param>
    /// <returns>The field name for requested object.</returns>
    public string GetFieldName(Int32 index)
    {
      return m_dataTable.Columns[index].ColumnName;
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
      if (disposing && m_dataTable != null)
      {
        // The recordset owns the table and disposes it, so a table passed in must not be used
        // after this recordset is disposed.
        m_dataTable.Dispose();
        m_dataTable = null;
      }
    }

    ~TordeniaRecordsetExternal()
    {
      Dispose(false);
    }

    /// <summary>
    /// Gets the data source of data table.
    /// </summary>
    public DataTable DataTable
    {
      get { return m_dataTable; }
      set
      {
        m_dataTable = value;
        // Assigning a table always rewinds the cursor to the first row.
        ResetCounters();
      }
    }

    /// <summary>
    /// Gets the raw recordset.
    /// </summary>
    public Object InternalObject
    {
      get { return m_dataTable; }
      // Throws InvalidCastException for anything that is not a DataTable.
      set { DataTable = (DataTable)value; }
    }

    /// <summary>
    /// Gets or sets the original query used for constructing this recordset.
    /// </summary>
    public String OriginalQuery
    {
      get { return m_originalQuery; }
      set { m_originalQuery = value; }
    }

    /// <summary>
    /// Executes the original SQL query to retrieve up-to-date data.
    /// </summary>
    public void RedoOriginalQuery()
    {
      // Always throws, because an in-memory table has no query to run again.
      throw new Exception("Can only redo query for DI API recordset.");
    }
  }
}
