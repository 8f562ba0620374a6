/*
 * Wraps one native data table column, keeping the column type set when it was looked up and
 * letting callers bind it to a source column by name.
 */
using System;
using SAPbouiCOM;

namespace Fensanix.Foundation.SboGui.Data
{
   public class SboDataTableColumn
   {
      private SAPbouiCOM.DataColumn m_column;
      private SboDataTableColumnType m_columnType;
      private SboDataTable m_parent;

      public SboDataTable Parent
      {
         get { return m_parent; }
      }

      public SboDataTableColumn(SboDataTable parent)
      {
         m_parent = parent;
      }

      [CLSCompliant(false)]
      protected internal DataColumn InternalSboDataColumnObject
      {
         get { return m_column; }
         set { m_column = value; }
      }

      public string UniqueID
      {
         get { return InternalSboDataColumnObject.Name; }
      }

      public SboDataTableColumnType Type
      {
         get { return m_columnType; }
         protected internal set { m_columnType = value; }
      }

      /// <summary>
      /// Registers the binding on the parent table under this column's native name, so the native
      /// column must be attached first.
      /// </summary>
      public void Bind(string columnName)
      {
         this.Parent.BindColumn(columnName, this.UniqueID);
      }
   }
}
