using System;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.Attributes;

namespace Fensanix.Foundation.SboGui.Controls.Matrix
{
    /// <summary>
    /// Represents a matrix column that has the look and feel of a standard
    /// SAP combo box.
    /// </summary>
    [SboControl(SboControlType.ComboBox)]
    public class SboMatrixComboBoxColumn : SboMatrixColumn
    {
        /// <summary>
        /// Created on first access and reused by every later call.
        /// </summary>
        private SboComboBoxValidValueCollection m_validValues;

        /// <summary>
        /// Creates a new SboMatrixComboBoxColumn
        /// </summary>
        public SboMatrixComboBoxColumn()
            : base()
        {
        }

        public override Type CellType
        {
            get { return typeof(SboMatrixComboBoxCell); }
        }

        /// <summary>
        /// Gets whether the items in this combobox are displayed using their
        /// value or using their description. 
        /// 
        /// Example: The combo box can display customer codes but if this property
        /// is set to true, it will display the company names. The user WON'T see customer
        /// codes but he/she will be able to select the row using the description.
        /// </summary>
        public bool DisplayValidValueDescription
        {
            get
            {
                return this.InternalSboColumnObject.DisplayDesc;
            }
            set
            {
                // With this set, the column shows descriptions instead of values.
                this.InternalSboColumnObject.DisplayDesc = value; ;
            }
        }

        public SboMatrixComboBoxCell GetCell(int rowIndex)
        {
            // Returns null when SBO gives no cell for the row; otherwise every call returns a new
            // cell wrapper.
            SAPbouiCOM.Cell cell = this.GetInternalSboCellObject(rowIndex);
            if (cell != null)
            {
                return new SboMatrixComboBoxCell() { InternalSboCellObject = cell };
            }
            return null;
        }

        public SboComboBoxValidValueCollection ValidValues
        {
            get
            {
                if (m_validValues == null)
                {
                    // The collection is given this column as its owner.
                    m_validValues = new SboComboBoxValidValueCollection(this);
                }

                return m_validValues;
            }
        }
    }
}
