/*
 * Column type whose cells the non-generic GetCell wraps as SboMatrixCheckBoxCell through CellType.
 */
using Fensanix.Foundation.SboGui.Attributes;
using System;

namespace Fensanix.Foundation.SboGui.Controls.Matrix
{
    [SboControl(SboControlType.CheckBox)]
    public class SboMatrixCheckBoxColumn : SboMatrixColumn
    {
        public override Type CellType
        {
            get { return typeof(SboMatrixCheckBoxCell); }
        }
    }
}
