using System.Windows.Forms;

namespace Fensanix.Sbo.Logex.Tools.GarviRa.UI.Controls
{
    /// <summary>
    /// Class for editable disabled button column.
    /// </summary>
    public class DataGridViewDisableButtonColumn : DataGridViewButtonColumn
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataGridViewDisableButtonColumn"/> class.
        /// </summary>
        public DataGridViewDisableButtonColumn()
        {
            // The grid clones every cell in this column from this template, so each new row gets a
            // DataGridViewDisableButtonCell.
            this.CellTemplate = new DataGridViewDisableButtonCell();
        }
    }
}
