using System;
using System.Collections.Generic;
using System.Linq;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Utilities;
using Fensanix.Foundation.Collections;

namespace Fensanix.Foundation.SboGui.Controls.Matrix
{
    /// <summary>
    /// Defines a collection of matrix columns. Automatically handles the creation of a new matrix
    /// column objects and does intelligent reuse of existing instances (regarding instances
    /// created by this class).
    /// </summary>
    public class SboMatrixColumnCollection : ICollection<SboMatrixColumn>
    {
        private SboMatrix m_parent;
        /// <summary>
        /// Caches the wrapper for each unique ID so that lookups by ID return the same instance
        /// each time.
        /// </summary>
        private TordeniaDictionary<string, SboMatrixColumn> m_columns;
        /// <summary>
        /// Fetched from the parent matrix on first use and kept afterwards.
        /// </summary>
        private SAPbouiCOM.Columns m_internalSboColumnsObject;
        
        /// <summary>
        /// Gets the parent SboMatrix
        /// </summary>
        public SboMatrix Parent
        {
            get
            {
                return m_parent;
            }
        }

        [CLSCompliant(false)]
        protected internal SAPbouiCOM.Columns InternalSboColumnsObject
        {
            get
            {
                if (m_internalSboColumnsObject == null)
                {
                    m_internalSboColumnsObject = m_parent.InternalSboMatrixObject.Columns;
                }

                return m_internalSboColumnsObject;
            }
        }

        /// <summary>
        /// Creates a new SboMatrixColumnCollection with the given parent
        /// </summary>
        /// <param name="parent">parent matrix</param>
        public SboMatrixColumnCollection(SboMatrix parent)
        {
            m_parent = parent;
            m_columns = new TordeniaDictionary<string, SboMatrixColumn>();
        }

        /// <summary>
        /// Adds the given column to the matrix, provided its type has the control type attribute set.
        /// </summary>
        /// <param name="item">column to be added</param>
        public void Add(SboMatrixColumn item)
        {
            // Columns whose type has no control type attribute are skipped without an error and
            // never reach the matrix.
            if (SboAttributeHelper.GetControlType(item).HasValue)
            {
                SboControlType type = SboAttributeHelper.GetControlType(item).Value;
                // The SBO column is created under the item's UniqueID; UniqueID reads
                // InternalSboColumnObject, so the item must already carry a column object at this
                // point.
                item.InternalSboColumnObject = InternalSboColumnsObject.Add(item.UniqueID, (SAPbouiCOM.BoFormItemTypes)type);
                // Adding an ID that is already cached goes to TordeniaDictionary.Add, so whatever
                // that does with a duplicate key happens here.
                m_columns.Add(item.UniqueID, item);
            }
        }

        public void Clear()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool Contains(SboMatrixColumn item)
        {
            // Looks the column up in the SBO matrix by UniqueID rather than in the local cache.
            return InternalSboColumnsObject.Item(item.UniqueID) != null;
        }

        public void CopyTo(SboMatrixColumn[] array, int arrayIndex)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Gets the number of matrix columns inside this collection.
        /// </summary>
        public int Count
        {
            get
            {
                // Counts the columns in the SBO matrix, which includes columns never wrapped
                // through this collection.
                return this.InternalSboColumnsObject.Count;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        public bool Remove(SboMatrixColumn item)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public IEnumerator<SboMatrixColumn> GetEnumerator()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Adds a new column with the given unique ID to the matrix.
        /// The column type is derived from the type parameter instance.
        /// </summary>
        /// <param name="uniqueID">unique ID of the column to be added</param>
        public T Add<T>(string uniqueID) where T : SboMatrixColumn, new()
        {
            // Returns default(T), which is null, when T has no control type attribute, and then no
            // column is created.
            if (SboAttributeHelper.GetControlType(typeof(T)).HasValue)
            {
                SboControlType type = SboAttributeHelper.GetControlType(typeof(T)).Value;
                T column = new T();
                column.InternalSboColumnObject = InternalSboColumnsObject.Add(uniqueID, (SAPbouiCOM.BoFormItemTypes)type);

                // The created column is cached so that a later lookup by this ID returns the same
                // instance.
                m_columns.Add(uniqueID, column);

                return column;
            }
            else
            {
                return default(T);
            }
        }

        /// <summary>
        /// Gets a column by its unique ID from the parent form. If no item
        /// is found, null is returned.
        /// </summary>
        /// <param name="uniqueID">unique ID of the column to be returned</param>
        public SboMatrixColumn this[string uniqueID]
        {
            get
            {
                SboMatrixColumn column = null;

                // A cached wrapper is returned whatever type it was created with.
                if (m_columns.ContainsKey(uniqueID))
                {
                    column = m_columns[uniqueID];
                }
                else
                {
                    // An uncached column is wrapped according to its SBO control type and cached
                    // through Get.
                    SboControlType type = (SboControlType)this.InternalSboColumnsObject.Item(uniqueID).Type;

                    switch (type)
                    {
                        case SboControlType.EditText:
                            {
                                column = this.Get<SboMatrixEditTextColumn>(uniqueID);
                                break;
                            }

                        case SboControlType.ComboBox:
                            {
                                column = this.Get<SboMatrixComboBoxColumn>(uniqueID);
                                break;
                            }
                        case SboControlType.LinkedButton:
                            {
                                column = this.Get<SboMatrixLinkedButtonColumn>(uniqueID);
                                break;
                            }
                        case SboControlType.CheckBox:
                            {
                                column = this.Get<SboMatrixCheckBoxColumn>(uniqueID);
                                break;
                            }

                        // Any control type other than the four handled here gives null.
                        default:
                            {
                                break;
                            }
                    }
                }

                return column;
            }
        }

        /// <summary>
        /// Gets a column by its index from the parent form. If no item
        /// is found, null is returned.
        /// </summary>
        /// <param name="index">index of the column to be returned</param>
        public SboMatrixColumn this[int index]
        {
            get
            {
                SboMatrixColumn column = null;

                // Index lookups bypass the ID cache, so each call returns a new wrapper.
                SboControlType type = (SboControlType)this.InternalSboColumnsObject.Item(index).Type;

                switch (type)
                {
                    case SboControlType.EditText:
                        {
                            column = this.Get<SboMatrixEditTextColumn>(index);
                            break;
                        }
                    case SboControlType.ComboBox:
                        {
                            column = this.Get<SboMatrixComboBoxColumn>(index);
                            break;
                        }
                    case SboControlType.LinkedButton:
                        {
                            column = this.Get<SboMatrixLinkedButtonColumn>(index);
                            break;
                        }
                    case SboControlType.CheckBox:
                        {
                            column = this.Get<SboMatrixCheckBoxColumn>(index);
                            break;
                        }

                    default:
                        {
                            break;
                        }
                }

                return column;
            }
        }

        /// <summary>
        /// Gets or creates a matrix column instance 
        /// </summary>
        /// <param name="uniqueID">unique ID of the column</param>
        public T Get<T>(string uniqueID) where T : SboMatrixColumn, new()
        {
            T column;
            column = null;

            if (m_columns.ContainsKey(uniqueID))
            {
                // The cast throws when the cached wrapper was created as a different column type
                // than T.
                column = (T)m_columns[uniqueID];
            }
            else
            {
                //Check if the Type has the ControlType attribute set and create a uniqueID with it
                if (SboAttributeHelper.GetControlType(typeof(T)).HasValue)
                {
                    //Don't need the value right now. But we want to be sure that the ControlType 
                    //attribute is set on the given type.
                    SboControlType type = SboAttributeHelper.GetControlType(typeof(T)).Value;
                    
                    //Create new Matrix column instance and set td SboColumn of it.
                    column = new T();
                    // Wraps a column that already exists in the matrix; nothing is added to it
                    // here.
                    column.InternalSboColumnObject = InternalSboColumnsObject.Item(uniqueID);

                    // Only IDs that pass the attribute check are cached.
                    m_columns.Add(uniqueID, column);
                }
            }

            return column;
        }

        /// <summary>
        /// Gets or creates a matrix column instance 
        /// </summary>
        /// <param name="index">index of the column</param>
        public T Get<T>(int index) where T : SboMatrixColumn, new()
        {
            T column;
            column = null;

            //Check if the Type has the ControlType attribute set and create a uniqueID with it
            if (SboAttributeHelper.GetControlType(typeof(T)).HasValue)
            {
                //Don't need the value right now. But we want to be sure that the ControlType 
                //attribute is set on the given type.
                SboControlType type = SboAttributeHelper.GetControlType(typeof(T)).Value;

                //Create new Matrix column instance and set the sboColumn of it.
                column = new T();
                // Not cached, so each call creates a new wrapper for the same column.
                column.InternalSboColumnObject = InternalSboColumnsObject.Item(index);
            }

            return column;
        }
    }
}
