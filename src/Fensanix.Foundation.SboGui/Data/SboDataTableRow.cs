/*
 * Represents one row of an SboDataTable by its zero-based number and forwards cell reads and
 * writes, by column position or UID, to the parent table.
 */
using System.Collections.Generic;

namespace Fensanix.Foundation.SboGui.Data
{
   public class SboDataTableRow
   {
      private int m_rowNumber;
      private SboDataTable m_parent;
      public int RowNumber
      {
         get { return m_rowNumber; }
      }
      public SboDataTable Parent
      {
         get { return m_parent; }
      }

      public SboDataTableRow(SboDataTable parent, int rowNumber)
      {
         m_parent = parent;
         m_rowNumber = rowNumber;
      }

      public void ClearData()
      {
         // Only this row's cells are emptied: the native Rows.Clear empties every row.
         for (int i = 0; i < m_parent.Columns.Count; i++)
            this[i] = "";
      }

      /// <summary>
      /// The index is a column position within the parent table, not a row number.
      /// </summary>
      public object this[int index]
      {
         get { return m_parent.GetValue(index, m_rowNumber); }
         set { m_parent.SetValue(index, m_rowNumber, value); }
      }

      public object this[string columnUID]
      {
         get { return m_parent.GetValue(columnUID, m_rowNumber); }
         set { m_parent.SetValue(columnUID, m_rowNumber, value); }
      }

      /// <summary>
      /// Moves the native row offset to this row before removing the row by the same number.
      /// </summary>
      public void Remove()
      {
         m_parent.InternalSboDataTableObject.Rows.Offset = m_rowNumber;
         m_parent.InternalSboDataTableObject.Rows.Remove(m_rowNumber);
      }
   }
}
