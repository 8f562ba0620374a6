/*
 * Constructs the designer-built grid with its up and down buttons, then makes the control itself
 * able to take focus.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Fensanix.Foundation.WinGui;

namespace Fensanix.Foundation.WinGui.PocketSize
{
	public partial class DataGrid : Fensanix.Foundation.WinGui.DataGrid
	{
		private IContainer components;

		public DataGrid()
		{
			InitializeComponent();

			SetStyle(ControlStyles.Selectable, true);
			// Runs once here; after that, data binding and current-cell changes call it again.
			EnableButtons();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
