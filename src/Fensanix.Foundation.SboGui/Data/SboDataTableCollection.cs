/*
 * Gives a form's native data tables a collection interface that hands out SboDataTable wrappers.
 * The native collection is read from the parent form on every access rather than cached. Get and
 * Add(string) each return a new wrapper already linked to its native table, while
 * Add(SboDataTable) links an existing wrapper to a newly created native table.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Fensanix.Foundation.SboGui.Data
{
   public class SboDataTableCollection : ICollection<SboDataTable>
   {
      private SboForm m_parent = null;
      public SboForm Parent
      {
         get { return m_parent; }
      }

      [CLSCompliant(false)]
      protected internal SAPbouiCOM.DataTables InternalSboDataTableCollectionObject
      {
         get { return m_parent.InternalSboFormObject.DataSources.DataTables; }
      }

      public SboDataTableCollection(SboForm parent)
      {
         m_parent = parent;
      }

      /// <summary>
      /// Returns a fresh wrapper on each call, so bindings set on one wrapper are not seen through
      /// another wrapper of the same table.
      /// </summary>
      public SboDataTable Get(string uniqueID)
      {
         return
            new SboDataTable(Parent)
            {
               InternalSboDataTableObject = Parent.InternalSboFormObject.DataSources.DataTables.Item(uniqueID)
            };
      }

      public SboDataTable Add(string uniqueID)
      {
         return
            new SboDataTable(Parent)
            {
               InternalSboDataTableObject = Parent.InternalSboFormObject.DataSources.DataTables.Add(uniqueID)
            };
      }

      public void Add(SboDataTable item)
      {
         // item.UniqueID is read from the wrapper's native table, so this overload needs a wrapper
         // that is already linked to one.
         SAPbouiCOM.DataTable internalSboTableObject = Parent.InternalSboFormObject.DataSources.DataTables.Add(item.UniqueID);
         item.InternalSboDataTableObject = internalSboTableObject;
      }

      public void Clear()
      {
         throw new Exception("The method or operation is not implemented.");
      }

      public bool Contains(SboDataTable item)
      {
         return InternalSboDataTableCollectionObject.Item(item.UniqueID) != null;
      }

      public void CopyTo(SboDataTable[] array, int arrayIndex)
      {
         throw new Exception("The method or operation is not implemented.");
      }

      public int Count
      {
         get { return InternalSboDataTableCollectionObject.Count; }
      }

      public bool IsReadOnly
      {
         get { return false; }
      }

      public bool Remove(SboDataTable item)
      {
         throw new Exception("The method or operation is not implemented.");
      }

      public IEnumerator<SboDataTable> GetEnumerator()
      {
         throw new Exception("The method or operation is not implemented.");
      }

      IEnumerator IEnumerable.GetEnumerator()
      {
         throw new Exception("The method or operation is not implemented.");
      }
   }
}
