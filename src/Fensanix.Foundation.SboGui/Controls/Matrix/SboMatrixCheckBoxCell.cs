/*
 * Exposes a matrix cell as a check box. The cell's Specific object is cast to CheckBox on each
 * access, and Checked reads and writes through it.
 */
using System;
using SAPbouiCOM;

namespace Fensanix.Foundation.SboGui.Controls.Matrix
{
    public class SboMatrixCheckBoxCell : SboMatrixCell
    {
        [CLSCompliant(false)]
        public CheckBox InternalSboCheckBoxObject
        {
            get
            {
                return (CheckBox)this.InternalSboCellObject.Specific;
            }
        }

        public bool Checked
        {
            get { return InternalSboCheckBoxObject.Checked; }
            set { InternalSboCheckBoxObject.Checked = value; }
        }
    }
}
