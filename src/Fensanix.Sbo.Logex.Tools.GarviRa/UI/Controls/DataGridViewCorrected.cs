using System.Windows.Forms;

namespace Fensanix.Sbo.Logex.Tools.GarviRa.UI.Controls
{
    public partial class DataGridViewCorrected : DataGridView
    {
        public DataGridViewCorrected()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Processes a command key.
        /// </summary>
        /// <param name="msg">A <see cref="T:System.Windows.Forms.Message"/>, passed by reference, that represents the window message to process.</param>
        /// <param name="keyData">One of the <see cref="T:System.Windows.Forms.Keys"/> values that represents the key to process.</param>
        /// <returns>
        /// true if the character was processed by the control; otherwise, false.
        /// </returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape while a cell editor is open cancels the edit and restores the cell's value.
            // The key is then still passed to base processing rather than consumed here.
            if (this.EditingControl != null && keyData == Keys.Escape)
            {
                this.CancelEdit(); /* cancel the current edit op and ignore (escape) */
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
