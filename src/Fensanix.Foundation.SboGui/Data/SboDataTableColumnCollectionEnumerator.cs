/*
 * Enumerates a data table's columns by walking the native column list and returning, for each
 * native column, the wrapper from the column collection's name indexer. Reading Current therefore
 * creates and caches a wrapper the first time a column is met.
 */
using System;
using System.Collections.Generic;
using SAPbouiCOM;

namespace Fensanix.Foundation.SboGui.Data
{
   class SboDataTableColumnCollectionEnumerator : IEnumerator<SboDataTableColumn>
   {
      DataTable m_dataTable;
      System.Collections.IEnumerator m_enumerator;
      SboDataTableColumnCollection m_columnColl;

      public SboDataTableColumnCollectionEnumerator(DataTable dataTable, SboDataTableColumnCollection columnCollection)
      {
         m_dataTable = dataTable;
         m_columnColl = columnCollection;
         m_enumerator = m_dataTable.Columns.GetEnumerator();
      }

      #region IEnumerator<SboDataTableColumn> Members

      public SboDataTableColumn Current
      {
         get
         {
            // Valid only after MoveNext has returned true.
            DataColumn current = (DataColumn)m_enumerator.Current;
            return m_columnColl[current.Name];
         }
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
         return m_enumerator.MoveNext();
      }

      public void Reset()
      {
         m_enumerator.Reset();
      }

      #endregion
   }
}
