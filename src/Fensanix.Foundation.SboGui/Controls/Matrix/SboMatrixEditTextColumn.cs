using System;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Data;

namespace Fensanix.Foundation.SboGui.Controls.Matrix
{
    /// <summary>
    /// Defines experimental wrapper class for an SAP B1 matrix column that is
    /// type-specific. Use this type to get a column out of the SboMatrix class
    /// that is easier to handle and programm.
    /// </summary>
    [SboControl(SboControlType.EditText)]
    public class SboMatrixEditTextColumn : SboMatrixColumn
    {
        /// <summary>
        /// Creates a new instance of SboMatrixColumn.
        /// </summary>
        public SboMatrixEditTextColumn()
            : base()
        {
        }

        public override Type CellType
        {
            get { return typeof(SboMatrixEditTextCell); }
        }

        /// <summary>
        /// Holds the unique ID of the choose-from-list attached to this column.
        /// </summary>
        public string ChooseFromListUID
        {
            get
            {
                return InternalSboColumnObject.ChooseFromListUID;
            }

            set
            {
                InternalSboColumnObject.ChooseFromListUID = value;
            }
        }

        /// <summary>
        /// Holds the alias used when a value is taken from the choose-from-list.
        /// </summary>
        public string ChooseFromListAlias
        {
            get
            {
                return InternalSboColumnObject.ChooseFromListAlias;
            }

            set
            {
                InternalSboColumnObject.ChooseFromListAlias = value;
            }
        }

        /// <summary>
        /// Gets the SBO object of the specific cell
        /// </summary>
        /// <param name="rowIndex">index of the row</param>
        public SboMatrixEditTextCell GetCell(int rowIndex)
        {
            // Returns null when SBO gives no cell; otherwise every call returns a new wrapper.
            SAPbouiCOM.Cell cell = this.GetInternalSboCellObject(rowIndex);
            if (cell != null)
            {
                return new SboMatrixEditTextCell() { InternalSboCellObject = cell };
            }
            return null;
        }
    }
}
