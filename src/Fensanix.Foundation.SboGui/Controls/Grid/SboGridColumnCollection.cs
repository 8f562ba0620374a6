/*
 * Exposes the columns of one SboGrid as typed wrappers. The SAP column list is fetched from the
 * parent grid on first use and then cached. Each indexer call reads the SAP column's type, creates
 * the matching SboGridColumn subclass and attaches the SAP column to it. The collection is
 * read-only: Add throws NotSupportedException and IsReadOnly is true.
 */
namespace Fensanix.Foundation.SboGui.Controls.Grid
{
    using System;
    using System.Collections.Generic;

    using global::SAPbouiCOM;

    public class SboGridColumnCollection : ICollection<SboGridColumn>
    {
        private SboGrid m_parent;
        /// <summary>
        /// Null until InternalSboGridColumnsObject first runs; after that, the same SAP object is
        /// reused.
        /// </summary>
        private GridColumns m_internalSboGridColumnsObject;

        /// <summary>
        /// Sbo Column collection owner
        /// </summary>
        public SboGrid Parent
        {
            get
            {
                return m_parent;
            }
        }

        [CLSCompliant(false)]
        protected internal GridColumns InternalSboGridColumnsObject
        {
            get
            {
                if (m_internalSboGridColumnsObject == null)
                {
                    m_internalSboGridColumnsObject = m_parent.InternalSboGridObject.Columns;
                }

                return m_internalSboGridColumnsObject;
            }
        }

        public SboGridColumnCollection(SboGrid parent)
        {
            m_parent = parent;
        }

        #region ICollection<SboGridColumn> Members

        /// <summary>
        /// Columns can only be added in design time.
        /// </summary>
        /// <param name="item">Column</param>
        /// <exception cref="System.NotSupportedException">The method or operation is not supported.</exception>
        public void Add(SboGridColumn item)
        {
            throw new NotSupportedException("The method or operation is not supported.");
        }

        public void Clear()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool Contains(SboGridColumn item)
        {
            // Looks the column up by UniqueID; a null item throws NullReferenceException before
            // SAP is asked.
            return InternalSboGridColumnsObject.Item(item.UniqueID) != null;
        }

        public void CopyTo(SboGridColumn[] array, int arrayIndex)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public int Count
        {
            get
            {
                // Read from SAP on each call, so it follows the grid's current columns.
                return InternalSboGridColumnsObject.Count;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return true;
            }
        }

        public bool Remove(SboGridColumn item)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public IEnumerator<SboGridColumn> GetEnumerator()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion

        /// <summary>
        /// Each access returns a new wrapper: GetGridColumn picks its class from the SAP column
        /// type, then the SAP column is looked up again and attached.
        /// </summary>
        public SboGridColumn this[string uniqueID]
        {
            get
            {
                SboGridColumn sboColumn = GetGridColumn(uniqueID);
                sboColumn.InternalSboColumnObject = this.InternalSboGridColumnsObject.Item(uniqueID);

                return sboColumn;
            }
        }

        public SboGridColumn this[int index]
        {
            get
            {
                SboGridColumn sboColumn = GetGridColumn(index);
                sboColumn.InternalSboColumnObject = this.InternalSboGridColumnsObject.Item(index);

                return sboColumn;
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException when T does not match the wrapper chosen from the
        /// SAP type, for example when SboGridEditTextColumn is requested for a combo box column.
        /// </summary>
        public T GetColumn<T>(string uniqueID) where T : SboGridColumn
        {
            return (T)this[uniqueID];
        }

        public T GetColumn<T>(int index) where T : SboGridColumn
        {
            return (T)this[index];
        }

        /// <summary>
        /// Takes object so that the same lookup serves both the string and int indexers. Edit text,
        /// combo box and check box columns get their own wrappers; any other type gets a plain
        /// SboGridColumn.
        /// </summary>
        private SboGridColumn GetGridColumn(object id)
        {
            SboGridColumn sboColumn;

            BoGridColumnType gridColumnType = ((GridColumn)this.InternalSboGridColumnsObject.Item(id)).Type;

            switch (gridColumnType)
            {
                case BoGridColumnType.gct_EditText:
                    sboColumn = new SboGridEditTextColumn();
                    break;
                case BoGridColumnType.gct_ComboBox:
                    sboColumn = new SboGridComboBoxColumn();
                    break;
                case BoGridColumnType.gct_CheckBox:
                    sboColumn = new SboGridCheckBoxColumn();
                    break;
                default:
                    sboColumn = new SboGridColumn();
                    break;
            }

            return sboColumn;
        }
    }
}
