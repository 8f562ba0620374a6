/*
 * Walks an SboDataTable's rows by number, starting before the first row and stopping at the native
 * row count, and yields a new row wrapper from the collection's indexer each time Current is read.
 */
using System;
using System.Collections.Generic;

namespace Fensanix.Foundation.SboGui.Data
{
   class SboDataTableRowCollectionEnumerator : IEnumerator<SboDataTableRow>
   {
      private int m_rowNumber;
      private SAPbouiCOM.DataTable m_dataTable;
      private SboDataTableRowCollection m_rowCollection;

      public SboDataTableRowCollectionEnumerator(SAPbouiCOM.DataTable dataTable, SboDataTableRowCollection rowCollection)
      {
         m_dataTable = dataTable;
         m_rowCollection = rowCollection;
         Reset();
      }

      #region IEnumerator<SboDataTableRow> Members

      public SboDataTableRow Current
      {
         get { return m_rowCollection[m_rowNumber]; }
      }

      #endregion

      #region IDisposable Members

      public void Dispose()
      {
      }

      #endregion

      #region IEnumerator Members

      object System.Collections.IEnumerator.Current
      {
         get { return this.Current; }
      }

      public bool MoveNext()
      {
         // The row count is read on every step, so rows added or removed during enumeration change
         // where it stops; with 0 rows the first MoveNext returns false.
         if (m_rowNumber < (m_dataTable.Rows.Count - 1))
         {
            m_rowNumber++;
            return true;
         }
         else
         {
            return false;
         }
      }

      public void Reset()
      {
         m_rowNumber = -1;
      }

      #endregion
   }
}
