/*
 * Marks grid check box columns; it adds nothing to SboGridColumn.
 */
using Fensanix.Foundation.SboGui.Attributes;
using SAPbouiCOM;

namespace Fensanix.Foundation.SboGui.Controls.Grid
{
    public class SboGridCheckBoxColumn : SboGridColumn
    {
        public SboGridCheckBoxColumn()
        {
        }
    }
}
