using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Diagnostics.Contracts;

namespace Fensanix.Foundation.WinGui
{
	public class DataGridView : global::System.Windows.Forms.DataGridView
	{
		// memeber variables...
		private Color m_activeBackgroundColor;
		private Color m_activeAlternateBackgroundColor;

		// events...
		public event EventHandler<DataGridRowCommandEventArgs> RowCommandClicked;

		// constructors...
		public DataGridView()
		{
			// You can set styles in the constructor, but it is recommended that you set these styles in a static constructor for the class.
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			// A non-selectable control cannot take focus, so tapping the grid leaves focus on the
			// current field.
			SetStyle(ControlStyles.Selectable, false);

			m_activeBackgroundColor = Color.LightCoral;
			m_activeAlternateBackgroundColor = Color.Salmon;

			// These replace the named colors set just above, so only these values take effect.
			m_activeBackgroundColor = Color.FromArgb(245, 40, 40);
			m_activeAlternateBackgroundColor = Color.FromArgb(255, 70, 70);
		}

		// methods...
		protected override void OnCellMouseDown(DataGridViewCellMouseEventArgs e)
		{
			// Header cells report index -1 and are ignored.
			if (e.RowIndex > -1 && e.ColumnIndex > -1)
			{
				DataGridViewColumn column = Columns[e.ColumnIndex];
				// The column Tag decides the behavior. A DataGridRowCommand makes the cell a
				// command, and a bool true keeps the row's selection unchanged.
				DataGridRowCommand rowCommand = column.Tag as DataGridRowCommand;
				if (rowCommand != null)
				{
					OnRowCommandClicked(rowCommand, e.RowIndex);
				}
				else
				{
					DataGridViewCellEventArgs e2 = new DataGridViewCellEventArgs(e.ColumnIndex, e.RowIndex);

					// The base mouse-down handling is not invoked, so CellClick is raised here for
					// non-command columns.
					OnCellClick(e2);

					// Each tap flips the row's selection, so rows are selected and deselected
					// without modifier keys.
					if (column.Tag is bool == false || ! (bool)column.Tag)
					{
						// Toggle selection status
						DataGridViewRow row = Rows[e.RowIndex];
						row.Selected = !row.Selected;
					}
				}
			}
		}

		/// <summary>
		/// Empty override: the base key handling and the KeyDown event never run for this grid.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
		}

		[UIPermissionAttribute(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
		protected override bool ProcessDialogKey(Keys keyData)
		{
			System.Diagnostics.Debug.WriteLine("ProcessDialogKey");

			//
			// The lines of code below allow RETURN (Enter) key be handled by down stream controls instead of this data grid...
			//

			if (keyData == Keys.Return)
			{
				return false; // allow down stream controls to handle RETURN key... this is the desired behavior...
			}

			return base.ProcessDialogKey(keyData);
		}

		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
		protected override bool ProcessDataGridViewKey(KeyEventArgs e)
		{
			System.Diagnostics.Debug.WriteLine("ProcessDataGridViewKey");
			if (e.KeyCode == Keys.Return)
			{
				return false; // allow down stream controls to handle RETURN key... this is the desired behavior...
			}

			return base.ProcessDataGridViewKey(e);
		}


		void OnRowCommandClicked(DataGridRowCommand command, int rowIndex)
		{
			if (RowCommandClicked == null)
			{
				return;
			}

			DataGridRowCommandEventArgs e = new DataGridRowCommandEventArgs(command, rowIndex);
			RowCommandClicked(this, e);
		}


		// properties...
		public Color ActiveBackgroundColor
		{
			get { return m_activeBackgroundColor; }
			set { m_activeBackgroundColor = value; }
		}

		public Color ActiveAlternateBackgroundColor
		{
			get { return m_activeAlternateBackgroundColor; }
			set { m_activeAlternateBackgroundColor = value; }
		}
	}
}
