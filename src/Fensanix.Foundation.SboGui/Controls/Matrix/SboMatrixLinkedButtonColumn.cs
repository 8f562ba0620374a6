/*
 * Wraps a linked-button matrix column; its SboControl attribute lets the column collection create
 * it in Add and Get. Its cells are edit-text cells. The linked business object is read and written
 * through the column's ExtendedObject, cached as a LinkedButton on first use.
 */
using System;
using Fensanix.Foundation.SboGui.Attributes;

namespace Fensanix.Foundation.SboGui.Controls.Matrix
{
    [SboControl(SboControlType.LinkedButton)]
    public class SboMatrixLinkedButtonColumn : SboMatrixColumn
    {
        private SAPbouiCOM.LinkedButton m_linkedButton;

        public override Type CellType
        {
            // Edit-text cell type, matching what GetCell returns.
            get { return typeof(SboMatrixEditTextCell); }
        }

        public SboBusinessObjectType LinkedBusinessObject
        {
            get
            {
                // Both directions are plain enum casts, so the numeric value passes through
                // unchanged, even one with no named member.
                return (SboBusinessObjectType)InternalLinkedButtonObject.LinkedObject;
            }

            set
            {
                InternalLinkedButtonObject.LinkedObject = (SAPbouiCOM.BoLinkedObject)value;
            }
        }

        private SAPbouiCOM.LinkedButton InternalLinkedButtonObject
        {
            get
            {
                if (m_linkedButton == null)
                {
                    // Cached on first read, so InternalSboColumnObject must already be set. If it
                    // is replaced later, this cache still points to the old column's button.
                    m_linkedButton = (SAPbouiCOM.LinkedButton)InternalSboColumnObject.ExtendedObject;
                }
                return m_linkedButton;
            }
        }

        /// <summary>
        /// Creates a new instance of SboMatrixLinkedButtonColumn.
        /// </summary>
        public SboMatrixLinkedButtonColumn()
            : base()
        {
        }

        /// <summary>
        /// Passes straight through to the column's choose-from-list settings with no local state.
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
            // The lookup goes through the base class's lazily cached Cells; a null cell gives null
            // rather than an empty wrapper.
            SAPbouiCOM.Cell cell = this.GetInternalSboCellObject(rowIndex);
            if (cell != null)
            {
                return new SboMatrixEditTextCell() { InternalSboCellObject = cell };
            }
            return null;
        }
    }
}
