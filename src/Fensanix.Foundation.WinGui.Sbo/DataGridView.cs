using System.ComponentModel;
using System.Windows.Forms;

using Fensanix.Foundation.Globalization;

namespace Fensanix.Foundation.WinGui.Sbo
{
    /// <summary>
    /// Grid in the ERP client's colours: grey headers, yellow selection, grey read-only cells.
    /// With UseBackColorOfColumn a cell takes the back colour its column's default style sets.
    /// </summary>
    public class DataGridView : System.Windows.Forms.DataGridView, ILocalizable
    {
        private string m_localizationKey;

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public DataGridView()
        {
            this.BackgroundColor = Definitions.GRID_DEFAULT_BACK_COLOR;
            this.GridColor = Definitions.GRID_BORDER_COLOR;
            this.EnableHeadersVisualStyles = false;
            this.ColumnHeadersDefaultCellStyle.BackColor = Definitions.GRID_HEADER_BACK_COLOR;
            this.ColumnHeadersDefaultCellStyle.SelectionBackColor = Definitions.GRID_HEADER_SELECTION_BACK_COLOR;
            this.DefaultCellStyle.SelectionBackColor = Definitions.GRID_SELECTION_COLOR;
            this.DefaultCellStyle.SelectionForeColor = Definitions.GRID_SELECTION_FORE_COLOR;
        }

        /// <summary>
        /// When set, a cell's back colour comes from its column's default cell style, if that sets
        /// one; read-only cells are grey otherwise.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(false)]
        public bool UseBackColorOfColumn { get; set; }

        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex >= 0 && e.RowIndex >= 0)
            {
                DataGridViewColumn column = this.Columns[e.ColumnIndex];
                if (this.UseBackColorOfColumn && column.HasDefaultCellStyle && !column.DefaultCellStyle.BackColor.IsEmpty)
                {
                    e.CellStyle.BackColor = column.DefaultCellStyle.BackColor;
                }
                else if (this.ReadOnly || column.ReadOnly)
                {
                    e.CellStyle.BackColor = Definitions.GRID_READONLY_BACK_COLOR;
                }
            }
            base.OnCellFormatting(e);
        }

        #region ILocalizable Members

        /// <summary>
        /// The key used for ILocalizable property.
        /// </summary>
        [Category("Globalization")]
        [Description("The key used for localizing component properties.")]
        public string LocalizationKey
        {
            get { return this.m_localizationKey; }
            set { this.m_localizationKey = value; }
        }

        #endregion
    }
}
