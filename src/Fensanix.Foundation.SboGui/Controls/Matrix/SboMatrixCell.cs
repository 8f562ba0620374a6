using System;
using SAPbouiCOM;

namespace Fensanix.Foundation.SboGui.Controls.Matrix
{
    /// <summary>
    /// Base for typed cell wrappers. The Cell is set by SboMatrix.GetCell and stays null until
    /// then.
    /// </summary>
    public abstract class SboMatrixCell
    {
        /// <summary>
        /// Gets the <see cref="Cell"/> wrapped by the current instance.
        /// </summary>
        [CLSCompliant(false)]
        public Cell InternalSboCellObject
        {
            get { return m_cell; }
            protected internal set { m_cell = value; }
        }

        private Cell m_cell;

        protected SboMatrixCell()
        {
        }
    }
}
