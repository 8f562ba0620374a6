/*
 * Exposes a matrix cell's Specific object as a LinkedButton, cast again on each access rather than
 * cached.
 */
using System;
using SAPbouiCOM;

namespace Fensanix.Foundation.SboGui.Controls.Matrix
{
    public class SboMatrixLinkedButtonCell : SboMatrixCell
    {
        [CLSCompliant(false)]
        public LinkedButton InternalSboLinkedButtonObject 
        {
            get
            {
                return (LinkedButton)this.InternalSboCellObject.Specific;
            }
        }
    }
}
