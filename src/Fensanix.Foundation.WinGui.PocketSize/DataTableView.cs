/*
 * Keeps the label grid matched to the control's width: each client-size change widens the panel
 * and resizes every label.
 */
using System.Windows.Forms;
using Fensanix.Foundation.WinGui;

namespace Fensanix.Foundation.WinGui.PocketSize
{
	public partial class DataTableView : UserControl
	{
		#region consturctor
		public DataTableView()
		{ 
			InitializeComponent(); 
		}
		#endregion


		private void DataTableView_ClientSizeChanged(object sender, System.EventArgs e)
		{
			m_tableLayoutPanel.Width = Width;
			ResizeLabels();
		}

		private void ResizeLabels()
		{
			foreach (Control l in m_tableLayoutPanel.Controls)
			{
				// Each label gets an equal share of the width, e.g. width 161 over 2 columns gives
				// 80; DataTableToShow must already be set.
				l.MaximumSize = new System.Drawing.Size(Width / m_dataTableToShow.Columns.Count, l.MaximumSize.Height);
				l.MinimumSize = new System.Drawing.Size(Width / m_dataTableToShow.Columns.Count, l.MaximumSize.Height);
			}
		}



	}
}
