/*
 * Presents one matrix cell as a combo box by casting the inherited cell object's Specific, reading
 * its selection and valid-value count, and selecting entries by value, description or index.
 * Nothing is cached, so every member goes back to the cell.
 */
using System;
using System.Linq;
using Fensanix.Foundation.SboGui.Controls.ComboBox;

namespace Fensanix.Foundation.SboGui.Controls.Matrix
{
    public class SboMatrixComboBoxCell : SboMatrixCell
    {
        [CLSCompliant(false)]
        public SAPbouiCOM.IComboBox InternalSboComboBoxObject
        {
            get
            {
                // The cast is redone on each access and fails if the cell is not a combo box.
                return (SAPbouiCOM.ComboBox)InternalSboCellObject.Specific;
            }
        }

        public SboComboBoxValidValue Selected
        {
            get
            {
                // With no selection this returns null instead of a wrapper around null.
                if (this.InternalSboComboBoxObject.Selected != null)
                {
                    return new SboComboBoxValidValue() { InternalSboValidValueObject = this.InternalSboComboBoxObject.Selected };
                }
                return null;
            }
        }

        public int ValidValuesCount
        {
            get
            {
                return this.InternalSboComboBoxObject.ValidValues.Count;
            }
        }

        public void SelectByValue(string value)
        {
            try
            {
                this.InternalSboComboBoxObject.Select(value, SAPbouiCOM.BoSearchKey.psk_ByValue);
            }
            catch
            {
                // A failed Select is rethrown only if the requested value is not already selected.
                // For example, if selecting "A" throws but Selected.Value is "A", the call returns
                // normally.
                SAPbouiCOM.ValidValue selected = this.InternalSboComboBoxObject.Selected;
                if (selected == null || selected.Value != value)
                {
                    throw;
                }
            }
        }

        public void SelectByDescription(string description)
        {
            this.InternalSboComboBoxObject.Select(description, SAPbouiCOM.BoSearchKey.psk_ByDescription);
        }

        public void SelectIndex(int index)
        {
            this.InternalSboComboBoxObject.Select(index, SAPbouiCOM.BoSearchKey.psk_Index);
        }
    }
}
