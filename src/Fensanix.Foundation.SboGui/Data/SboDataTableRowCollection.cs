/*
 * Exposes the rows of an SboDataTable, sending additions, clearing, counting and removal to the
 * native row list. Rows are not stored: the indexer builds a new SboDataTableRow for any number,
 * and enumeration walks row numbers from 0 to the native count minus one.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Fensanix.Foundation.SboGui.Data
{
   public class SboDataTableRowCollection : ICollection<SboDataTableRow>
   {
      private SboDataTable m_parent;
      public SboDataTable Parent
      {
         get { return m_parent; }
      }

      public SboDataTableRowCollection(SboDataTable parent)
      {
         m_parent = parent;
      }

      [CLSCompliant(false)]
      protected internal SAPbouiCOM.DataRows InternalSboDataColumnsObject
      {
         get { return m_parent.InternalSboDataTableObject.Rows; }
      }

      public void Add()
      {
         m_parent.InternalSboDataTableObject.Rows.Add(1);
      }

      public void Add(int count)
      {
         // Appends count rows at the end of the native table.
         m_parent.InternalSboDataTableObject.Rows.Add(count);
      }

      public void Add(SboDataTableRow item)
      {
         throw new Exception("The method or operation is not implemented.");
      }

      public void Clear()
      {
         // LoadFromDataSource calls this before loading unless told to keep the existing rows.
         m_parent.InternalSboDataTableObject.Rows.Clear();
      }

      public bool Contains(SboDataTableRow item)
      {
         throw new Exception("The method or operation is not implemented.");
      }

      public void CopyTo(SboDataTableRow[] array, int arrayIndex)
      {
         throw new Exception("The method or operation is not implemented.");
      }

      public int Count
      {
         get { return m_parent.InternalSboDataTableObject.Rows.Count; }
      }

      public bool IsReadOnly
      {
         get { return false; }
      }

      public bool Remove(SboDataTableRow item)
      {
         // Any exception from the native removal is swallowed and reported as false.
         bool retVal = false;
         try
         {
            m_parent.InternalSboDataTableObject.Rows.Remove(item.RowNumber);
            retVal = true;
         }
         catch
         {
            retVal = false;
         }

         return retVal;
      }

      public IEnumerator<SboDataTableRow> GetEnumerator()
      {
         return new SboDataTableRowCollectionEnumerator(Parent.InternalSboDataTableObject, this);
      }

      IEnumerator IEnumerable.GetEnumerator()
      {
         return this.GetEnumerator();
      }

      /// <summary>
      /// No range check is made; an invalid number only surfaces when a cell is read or written.
      /// </summary>
      public SboDataTableRow this[int rowNumber]
      {
         get { return new SboDataTableRow(m_parent, rowNumber); }
      }
   }
}
