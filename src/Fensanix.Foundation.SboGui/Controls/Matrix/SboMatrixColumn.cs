using System;
using Fensanix.Foundation.SboGui.Utilities;
using Fensanix.Foundation.SboGui.Data;

namespace Fensanix.Foundation.SboGui.Controls.Matrix
{
    /// <summary>
    /// Defines an abstract foundation class for SBO matrix columns. Inherited classes must implement all
    /// abstract members defined by this class.
    /// </summary>
    public abstract class SboMatrixColumn
    {
        /// <summary>
        /// Cached on first read of InternalSboCellsObject and never cleared, so assigning a
        /// different InternalSboColumnObject afterwards leaves the cells of the earlier column in
        /// use.
        /// </summary>
        private SAPbouiCOM.Cells m_cells;

        /// <summary>
        /// The SBO cell type that defines the type of cell in the current column.
        /// 
        /// Examples: if the type of this column is SboComboBoxColumn, this
        /// type should return SboComboBoxCell.
        /// </summary>
        public abstract Type CellType
        {
            get;
        }

        /// <summary>
        /// Creates a new SboMatrixColumn
        /// </summary>
        public SboMatrixColumn()
            : base()
        {
        }

        /// <summary>
        /// Gets or sets the internal SAP B1 column object.
        /// </summary>
        [CLSCompliant(false)]
        public SAPbouiCOM.Column InternalSboColumnObject
        {
            // Every member that wraps the SBO column reads this object, so it must be assigned
            // before any of them is used; the column collection assigns it when it adds or looks
            // up a column.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the caption of this column.
        /// </summary>
        public string Title
        {
            get
            {
                // The caption lives on the column's title object rather than on the column itself.
                return this.InternalSboColumnObject.TitleObject.Caption;
            }
            set
            {
                this.InternalSboColumnObject.TitleObject.Caption = value;
            }
        }

        /// <summary>
        /// Gets or sets the width of this column in pixels.
        /// </summary>
        public int Width
        {
            get
            {
                return InternalSboColumnObject.Width;
            }
            set
            {
                InternalSboColumnObject.Width = value;
            }
        }

        /// <summary>
        /// Gets or sets whether this column is editable or not.
        /// </summary>
        public bool Editable
        {
            get
            {
                return InternalSboColumnObject.Editable;
            }
            set
            {
                InternalSboColumnObject.Editable = value;
            }
        }

        /// <summary>
        /// Gets or sets whether this column is visible or not.
        /// </summary>
        public bool Visible
        {
            get
            {
                return InternalSboColumnObject.Visible;
            }

            set
            {
                InternalSboColumnObject.Visible = value;
            }
        }

        /// <summary>
        /// Gets or sets an indication of whether the entries in this column
        /// are right-justified or not.
        /// </summary>
        public bool RightJustified
        {
            get
            {
                return InternalSboColumnObject.RightJustified;
            }
            set
            {
                InternalSboColumnObject.RightJustified = value;
            }
        }

        /// <summary>
        /// Gets the unique ID of this column.
        /// </summary>
        public string UniqueID
        {
            get
            {
                return InternalSboColumnObject.UniqueID;
            }
        }

        /// <summary>
        /// Gets the name of the data table to which this column is bound; this must be a system
        /// table, or a user data source ("@TABLENAME"). 
        /// 
        /// Wraps SAPbouiCOM.Column.DataBind.TableName.
        /// </summary>
        public string GetDataBindTableName()
        {
            return InternalSboColumnObject.DataBind.TableName;
        }

        /// <summary>
        /// Gets the alias of the column in the database table to which this column is bound;
        /// this must be a column in the actual table, or if bound to a user data source,
        /// it's the user data source property alias.
        /// 
        /// Wraps SAPbouiCOM.Column.DataBind.Alias
        /// </summary>
        public string GetDataBindColumnName()
        {
            return InternalSboColumnObject.DataBind.Alias;
        }

        /// <summary>
        /// Reads DataBind.Alias, the same value that GetDataBindColumnName returns.
        /// </summary>
        public string GetDataBindUserDataSource()
        {
            return InternalSboColumnObject.DataBind.Alias;
        }

        /// <summary>
        /// Binds to the data table identified by the column's parent UniqueID and the column's own
        /// UniqueID, so both must already exist on the form.
        /// </summary>
        public void BindDataTable(SboDataTableColumn dataTableColumn)
        {
            InternalSboColumnObject.DataBind.Bind(dataTableColumn.Parent.UniqueID, dataTableColumn.UniqueID);
        }

        /// <summary>
        /// Takes the data table and column IDs directly, for callers that have no
        /// SboDataTableColumn wrapper.
        /// </summary>
        public void BindDataTable(string dataTableUid, string columnUid)
        {
            InternalSboColumnObject.DataBind.Bind(dataTableUid, columnUid);
        }

        /// <summary>
        /// Passes true to SetBound, so calling this always binds the column to the given table and
        /// alias.
        /// </summary>
        public void BindSource(string tableName, string columnName)
        {
            InternalSboColumnObject.DataBind.SetBound(true, tableName, columnName);
        }

        public void UnBind()
        {
            InternalSboColumnObject.DataBind.UnBind();
        }

        /// <summary>
        /// Gets the internal SAP B1 cells object.
        /// </summary>
        [CLSCompliant(false)]
        public SAPbouiCOM.Cells InternalSboCellsObject
        {
            get
            {
                // The first read fetches and stores the cells object, and later reads reuse it
                // without going back to the column.
                return m_cells ?? (m_cells = this.InternalSboColumnObject.Cells);
            }
        }

        [CLSCompliant(false)]
        public SAPbouiCOM.Cell GetInternalSboCellObject(int index)
        {
            // Row indexes are passed straight to the SBO cells object, which decides which values
            // are valid.
            return this.InternalSboCellsObject.Item(index);
        }
        /// <summary>
        /// Gets or sets an indication of whether the entires of this column
        /// will be sorted automatically or if it's disabled (meaning that entires will
        /// be sorted externally).
        /// </summary>
        public bool Sortable
        {
            get
            {
                // Sorting is set on the column's title object, just like the caption.
                return this.InternalSboColumnObject.TitleObject.Sortable;
            }
            set
            {
                this.InternalSboColumnObject.TitleObject.Sortable = value;
            }
        }
    }
}
