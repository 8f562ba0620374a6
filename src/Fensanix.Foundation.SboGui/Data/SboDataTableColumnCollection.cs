/*
 * Manages the columns of one SboDataTable, creating native columns and caching one wrapper per
 * column UID. Columns added through this collection, or first reached through an indexer, are
 * stored in a local dictionary so later lookups return the same wrapper; Count, Contains and
 * enumeration go to the native column list instead. The integer indexer turns a position into a
 * name and reuses the name indexer, so both share the cache.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Fensanix.Foundation.Collections;

namespace Fensanix.Foundation.SboGui.Data
{
   public class SboDataTableColumnCollection : ICollection<SboDataTableColumn>
   {
      private SboDataTable m_parent = null;
      public SboDataTable Parent
      {
         get { return m_parent; }
      }

      TordeniaDictionary<string, SboDataTableColumn> m_columns;

      public SboDataTableColumnCollection(SboDataTable parent)
      {
         m_parent = parent;
         m_columns = new TordeniaDictionary<string, SboDataTableColumn>();
      }

      [CLSCompliant(false)]
      protected internal SAPbouiCOM.DataColumns InternalSboDataColumnsObject
      {
         get { return m_parent.InternalSboDataTableObject.Columns; }
      }

      /// <summary>
      /// Bypasses the cache and builds a new wrapper whose Type is left at its default.
      /// </summary>
      public SboDataTableColumn Get(string uniqueID)
      {
         return
            new SboDataTableColumn(Parent)
            {
               InternalSboDataColumnObject = Parent.InternalSboDataTableObject.Columns.Item(uniqueID)
            };
      }

      public void Add(SboDataTableColumn item)
      {
         // item.UniqueID is read from the wrapper's native column, so the item must already wrap
         // one before being added.
         SboDataTableColumnType type = item.Type;

         // New columns are created with size 254; the wrapper's type enum is cast directly to the
         // native field type, so their numeric values must line up.
         item.InternalSboDataColumnObject =
            Parent.InternalSboDataTableObject.Columns.Add(item.UniqueID, (SAPbouiCOM.BoFieldsType)type, 254);
         m_columns.Add(item.UniqueID, item);
      }

      public void Clear()
      {
         // Clears the whole parent native table.
         Parent.Clear();
      }

      public bool Contains(SboDataTableColumn item)
      {
         return InternalSboDataColumnsObject.Item(item.UniqueID) != null;
      }

      public bool Contains(string uniqueID)
      {
         return InternalSboDataColumnsObject.Item(uniqueID) != null;
      }

      public void CopyTo(SboDataTableColumn[] array, int arrayIndex)
      {
         throw new Exception("The method or operation is not implemented.");
      }

      public int Count
      {
         get { return InternalSboDataColumnsObject.Count; }
      }

      public bool IsReadOnly
      {
         get { throw new Exception("The method or operation is not implemented."); }
      }

      public bool Remove(SboDataTableColumn item)
      {
         throw new Exception("The method or operation is not implemented.");
      }

      public IEnumerator<SboDataTableColumn> GetEnumerator()
      {
         return new SboDataTableColumnCollectionEnumerator(this.Parent.InternalSboDataTableObject, this);
      }

      IEnumerator IEnumerable.GetEnumerator()
      {
         return this.GetEnumerator();
      }

      /// <summary>
      /// Creates the native column with size 254 and caches the wrapper under uniqueID, so the
      /// indexer returns this same instance afterwards.
      /// </summary>
      public SboDataTableColumn Add(string uniqueID, SboDataTableColumnType type)
      {
         SboDataTableColumn newColumn = new SboDataTableColumn(this.Parent);

         newColumn.InternalSboDataColumnObject =
            Parent.InternalSboDataTableObject.Columns.Add(uniqueID, (SAPbouiCOM.BoFieldsType)type, 254);

         m_columns.Add(uniqueID, newColumn);

         return newColumn;
      }

      public SboDataTableColumn this[string uniqueID]
      {
         get
         {
            SboDataTableColumn retFormObj;
            // On a cache miss the native column is looked up by UID, its native type is cast to
            // the wrapper enum, and the new wrapper is cached.
            if (!m_columns.TryGetValue(uniqueID, out retFormObj))
            {
               retFormObj = new SboDataTableColumn(this.Parent);

               retFormObj.InternalSboDataColumnObject =
                  InternalSboDataColumnsObject.Item(uniqueID);

               retFormObj.Type = (SboDataTableColumnType)retFormObj.InternalSboDataColumnObject.Type;

               m_columns.Add(uniqueID, retFormObj);
            }

            return retFormObj;
         }
      }
      public SboDataTableColumn this[int idx]
      {
         get
         {
            // Position becomes name, so index 0 gives the first native column's name, which then
            // goes through the name lookup and cache.
            string uniqueID = InternalSboDataColumnsObject.Item(idx).Name;

            return this[uniqueID];
         }
      }
   }
}
