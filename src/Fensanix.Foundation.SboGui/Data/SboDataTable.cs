/*
 * Wraps a native form data table and fills it from an ADO.NET DataTable through column bindings.
 * Callers first create native columns, bind each one to a source column name, set DataSource, then
 * load: rows matching a filter expression and sort order are selected, appended to the native
 * table, and each bound cell is copied across, skipping DBNull and turning decimals into doubles.
 * Other members run SQL directly against the native table, forward cell reads and writes, and
 * rebuild rows as string data by parsing the table's XML. The column and row collections are
 * created once per wrapper and both reach the native table through it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SAPbouiCOM;
using System.Xml;
using System.Linq;
using System.Diagnostics;
using Fensanix.Foundation.Collections;

namespace Fensanix.Foundation.SboGui.Data
{
   public class SboDataTable
   {
      private static readonly Diagnostics.ILog s_log = Diagnostics.LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

      private SboForm m_parent = null;
      private SAPbouiCOM.DataTable m_sapDataTable = null;
      private System.Data.DataTable m_dataSource = null;
      private SboDataTableColumnCollection m_columns = null;
      private SboDataTableRowCollection m_rows = null;
      /// <summary>
      /// Maps a native column UID to a source column name; filled by BindColumn and read only while
      /// loading.
      /// </summary>
      private TordeniaDictionary<string, string> m_bindings;

      public string UniqueID
      {
         get { return m_sapDataTable.UniqueID; }
      }
      public SboForm Parent
      {
         get { return m_parent; }
      }
      public System.Data.DataTable DataSource
      {
         get { return m_dataSource; }
         set { m_dataSource = value; }
      }

      public SboDataTable(SboForm parent)
      {
         m_parent = parent;
         m_columns = new SboDataTableColumnCollection(this);
         m_rows = new SboDataTableRowCollection(this);
         m_bindings = new TordeniaDictionary<string, string>();
      }

      [CLSCompliant(false)]
      public SAPbouiCOM.DataTable InternalSboDataTableObject
      {
         get { return m_sapDataTable; }
         set { m_sapDataTable = value; }
      }

      public void Clear()
      {
         InternalSboDataTableObject.Clear();
      }

      /// <summary>
      /// Timing and the query text are logged only when debug logging is on, so the stopwatch is
      /// created only in that case.
      /// </summary>
      public void ExecuteQuery(string query)
      {
         Stopwatch watch = null;

         if (s_log.IsDebugEnabled)
         {
            s_log.Debug("ExecuteQuery() - " + query);

            watch = Stopwatch.StartNew();
         }

         InternalSboDataTableObject.ExecuteQuery(query);

         if (s_log.IsDebugEnabled)
         {
            watch.Stop();
            s_log.Debug(string.Format("ExecuteQuery() - Query Execution Time: {0} - {1}", watch.Elapsed, query));
         }
      }

      public void LoadFromDataSource(string expression = null, string sortOrder = null)
      {
         LoadFromDataSource(expression, sortOrder, false);
      }

      public void SetDataSourceAndLoad(System.Data.DataTable dataSource, string expression = null, string sortOrder = null)
      {
         SetDataSourceAndLoad(dataSource, expression, sortOrder, false);
      }

      public void SetDataSourceAndLoad(System.Data.DataTable dataSource, string expression, string sortOrder, bool dontClearDataBeforeLoad)
      {
         this.DataSource = dataSource;
         this.LoadFromDataSource(expression, sortOrder, dontClearDataBeforeLoad);
      }

      /// <summary>
      /// With dontClearDataBeforeLoad true, new rows go after the existing ones: 3 existing rows
      /// and 2 matching source rows give native rows 3 and 4. DataSource must be set before
      /// calling.
      /// </summary>
      public void LoadFromDataSource(string expression, string sortOrder, bool dontClearDataBeforeLoad)
      {
         if (!dontClearDataBeforeLoad)
         {
            this.Rows.Clear();
         }
         
         // A null expression and null sort order select every source row in its current order.
         DataRow[] foundRows = DataSource.Select(expression, sortOrder);

         int startRow = InternalSboDataTableObject.Rows.Count;
         // All matching rows are added up front, so they are created even when no binding applies
         // to them.
         InternalSboDataTableObject.Rows.Add(foundRows.Length);

         foreach (KeyValuePair<string, string> binding in m_bindings)
         {
            // A binding is used only if both its source column and its native column exist; other
            // bindings are skipped silently.
            if (DataSource.Columns.Contains(binding.Value) &&
                Columns.Contains(binding.Key))
            {
               for (int i = 0; i < foundRows.Length; i++)
               {
                  if (foundRows[i][binding.Value] != DBNull.Value)
                  {
                     string col = binding.Key;
                     object value = foundRows[i][binding.Value];
                     if (value is decimal)
                     {
                        value = Convert.ToDouble(value);
                     }

                     // Writes to the new row at offset i after the rows that existed before the load.
                     InternalSboDataTableObject.SetValue(col, startRow + i, value);
                  }
               }
            }
         }
      }

      public SboDataTableColumnCollection Columns
      {
         get { return m_columns; }
      }

      public SboDataTableRowCollection Rows
      {
         get { return m_rows; }
      }

      /// <summary>
      /// The native column must already exist, otherwise the call does nothing. Arguments are given
      /// as source then native but stored keyed by the native UID.
      /// </summary>
      public void BindColumn(string sourceColumnName, string dataColumnUid)
      {
         if (m_columns.Contains(dataColumnUid))
            m_bindings.Add(dataColumnUid, sourceColumnName);
      }

      public void SetValue(string columnUid, int rowNumber, object value)
      {
         InternalSboDataTableObject.SetValue(columnUid, rowNumber, value);
      }

      public void SetValue(int columnNumber, int rowNumber, object value)
      {
         InternalSboDataTableObject.SetValue(columnNumber, rowNumber, value);
      }

      public object GetValue(string columnUid, int rowNumber)
      {
         return InternalSboDataTableObject.GetValue(columnUid, rowNumber);
      }

      public object GetValue(int columnNumber, int rowNumber)
      {
         return InternalSboDataTableObject.GetValue(columnNumber, rowNumber);
      }

      /// <summary>
      /// Parses the GetAsXML output and returns the cells of the zero-based row as column UID to
      /// text, with keys compared without regard to case.
      /// </summary>
      public TordeniaSortedDictionary<string, string> GetRowValuesAsStrings(int rowIdx)
      {
         string serializeScript = this.m_sapDataTable.GetAsXML();

         XmlDocument doc = new XmlDocument();
         doc.LoadXml(serializeScript);
         XmlNodeList cells = doc.SelectNodes("DataTable/Rows/Row")[rowIdx].SelectNodes("Cell");

         TordeniaSortedDictionary<string, string> values = new TordeniaSortedDictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
         foreach (XmlNode cell in cells)
         {
            values.Add(cell.SelectSingleNode("ColumnUid").InnerText, cell.SelectSingleNode("Value").InnerText);
         }

         return values;
      }

      /// <summary>
      /// Builds an all-string DataTable: one column per native column UID, then one row per
      /// serialized row, filling each cell by its column UID from the XML value text.
      /// </summary>
      public System.Data.DataTable GetAsDotNetDataTableWithStrings()
      {
         System.Data.DataTable retDataTable = new System.Data.DataTable();

         // dxs_All is requested because both the column definitions and the rows are read from the
         // XML below.
         string serializeScript = this.m_sapDataTable.SerializeAsXML(BoDataTableXmlSelect.dxs_All);

         XmlDocument doc = new XmlDocument();
         doc.LoadXml(serializeScript);

         XmlNodeList columns = doc.SelectNodes("DataTable/Columns/Column");
         foreach (XmlNode column in columns)
         {
            retDataTable.Columns.Add(column.Attributes.GetNamedItem("Uid").Value);
         }
         XmlNodeList rows = doc.SelectNodes("DataTable/Rows/Row");
         foreach (XmlNode row in rows)
         {
            XmlNodeList cells = row.SelectNodes("Cells/Cell");
            DataRow dataRow = retDataTable.NewRow();
            foreach (XmlNode cell in cells)
            {
               dataRow[cell.SelectSingleNode("ColumnUid").InnerText] = cell.SelectSingleNode("Value").InnerText;
            }

            retDataTable.Rows.Add(dataRow);
         }
         return retDataTable;
      }
   }
}
