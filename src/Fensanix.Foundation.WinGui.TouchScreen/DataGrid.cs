/*
 * Wraps the shared grid with a single-column grid view and a pair of up and down buttons for touch
 * use. The base class reaches the inner view, the buttons and the four arrow images only through
 * the overridden properties. The grid's selection-changed, binding-complete and
 * current-cell-changed events are passed on to the base class, and button clicks go to its click
 * handlers. Cell formatting draws the check mark on selected rows only. The grid spans both rows
 * of the left column, and the two buttons are stacked in a 70-pixel right column.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Fensanix.Foundation.WinGui.TouchScreen
{
	/// <summary>
	/// Grid of the touch-screen platform: the shared grid with up and down buttons at its right
	/// edge and a check image on selected rows.
	/// </summary>
	public class DataGrid : Fensanix.Foundation.WinGui.DataGrid
	{
		private IContainer components;
		private WinGui.DataGridView m_dataGridView;
		private TableLayoutPanel m_tableLayoutPanel;
		private WinGui.Button m_btnUp;
		private WinGui.Button m_btnDown;
		private DataGridViewImageColumn m_columnSelectedCheck;

		public DataGrid()
		{
			InitializeComponent();

			// Makes the composite control itself able to take focus, not just its child controls.
			SetStyle(ControlStyles.Selectable, true);
			// Buttons only exist after InitializeComponent, so their starting enabled state has to
			// be set here.
			EnableButtons();
		}

		protected override WinGui.DataGridView DataGridViewInternal
		{
			get { return m_dataGridView; }
		}

		protected override WinGui.Button ButtonUp
		{
			get { return m_btnUp; }
		}

		protected override WinGui.Button ButtonDown
		{
			get { return m_btnDown; }
		}

		protected override Image NavUpImage
		{
			get { return Properties.Resources.nav_up; }
		}

		protected override Image NavUpDisabledImage
		{
			get { return Properties.Resources.nav_up_disabled; }
		}

		protected override Image NavDownImage
		{
			get { return Properties.Resources.nav_down; }
		}

		protected override Image NavDownDisabledImage
		{
			get { return Properties.Resources.nav_down_disabled; }
		}

		public int RowHeight
		{
			// Row height is read from and written to the row template, so it applies to rows
			// created afterwards. The starting height is 70.
			get { return m_dataGridView.RowTemplate.Height; }
			set { m_dataGridView.RowTemplate.Height = value; }
		}

		public bool ProcessKey(Keys keyData)
		{
			// Runs keyData through this control's ProcessCmdKey with an empty Message, so a key
			// can be handled without a real window message. The result is whether it was handled.
			Message dummy = new Message();
			return ProcessCmdKey(ref dummy, keyData);
		}

		/// <summary>
		/// Selects the row at rowIndex alone.
		/// </summary>
		public void SelectRow(int rowIndex)
		{
			// The selection is cleared first so that only this row stays selected. An index
			// outside the rows throws from the Rows indexer.
			m_dataGridView.ClearSelection();
			m_dataGridView.Rows[rowIndex].Selected = true;
		}

		private void m_dataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			if (e.ColumnIndex == m_columnSelectedCheck.Index)
			{
				// Unselected rows get a blank 1×1 bitmap, so the column's default check image does
				// not show in them. A new bitmap is made every time such a cell is formatted.
				e.Value = m_dataGridView.Rows[e.RowIndex].Selected ? Properties.Resources.check2 : new Bitmap(1, 1);
			}
		}

		private void m_btnUp_Click(object sender, EventArgs e)
		{
			HandleButtonUpClick();
		}

		private void m_btnDown_Click(object sender, EventArgs e)
		{
			HandleButtonDownClick();
		}

		private void m_dataGridView_SelectionChanged(object sender, EventArgs e)
		{
			OnSelectionChanged(sender, e);
		}

		private void m_dataGridView_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
		{
			// Button enabled states are refreshed after a rebind and whenever the current cell
			// moves.
			EnableButtons();
		}

		private void m_dataGridView_CurrentCellChanged(object sender, EventArgs e)
		{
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

		#region Component Designer generated code

		private void InitializeComponent()
		{
			DataGridViewCellStyle alternatingRowsCellStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle columnHeadersCellStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle defaultCellStyle = new DataGridViewCellStyle();
			m_tableLayoutPanel = new TableLayoutPanel();
			m_dataGridView = new WinGui.DataGridView();
			m_columnSelectedCheck = new DataGridViewImageColumn();
			m_btnUp = new WinGui.Button();
			m_btnDown = new WinGui.Button();
			m_tableLayoutPanel.SuspendLayout();
			((ISupportInitialize)m_dataGridView).BeginInit();
			SuspendLayout();
			// 
			// m_tableLayoutPanel
			// 
			m_tableLayoutPanel.Dock = DockStyle.Fill;
			m_tableLayoutPanel.ColumnCount = 2;
			m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 70F));
			m_tableLayoutPanel.Controls.Add(m_dataGridView, 0, 0);
			m_tableLayoutPanel.Controls.Add(m_btnUp, 1, 0);
			m_tableLayoutPanel.Controls.Add(m_btnDown, 1, 1);
			m_tableLayoutPanel.Margin = new Padding(0);
			m_tableLayoutPanel.Name = "m_tableLayoutPanel";
			m_tableLayoutPanel.RowCount = 2;
			m_tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
			m_tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
			m_tableLayoutPanel.TabIndex = 2;
			// 
			// m_dataGridView
			// 
			m_dataGridView.AllowUserToAddRows = false;
			m_dataGridView.AllowUserToDeleteRows = false;
			m_dataGridView.AllowUserToResizeColumns = false;
			m_dataGridView.AllowUserToResizeRows = false;
			alternatingRowsCellStyle.BackColor = ColorTranslator.FromHtml("#ECECEE");
			alternatingRowsCellStyle.SelectionBackColor = ColorTranslator.FromHtml("#D9EBF6");
			m_dataGridView.AlternatingRowsDefaultCellStyle = alternatingRowsCellStyle;
			m_dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
			m_dataGridView.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
			m_dataGridView.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
			columnHeadersCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
			columnHeadersCellStyle.BackColor = Color.DarkBlue;
			columnHeadersCellStyle.Font = Styles.Me.Label.Normal.Font;
			columnHeadersCellStyle.ForeColor = Color.White;
			columnHeadersCellStyle.SelectionBackColor = SystemColors.Highlight;
			columnHeadersCellStyle.SelectionForeColor = SystemColors.HighlightText;
			columnHeadersCellStyle.WrapMode = DataGridViewTriState.True;
			m_dataGridView.ColumnHeadersDefaultCellStyle = columnHeadersCellStyle;
			m_dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			m_dataGridView.ColumnHeadersVisible = false;
			m_dataGridView.Columns.AddRange(new DataGridViewColumn[] { m_columnSelectedCheck });
			defaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
			defaultCellStyle.BackColor = ColorTranslator.FromHtml("#FFFFFF");
			defaultCellStyle.Font = Styles.Me.Label.Normal.Font;
			defaultCellStyle.ForeColor = Color.Black;
			defaultCellStyle.SelectionBackColor = ColorTranslator.FromHtml("#D9EBF6");
			defaultCellStyle.SelectionForeColor = Color.Black;
			defaultCellStyle.WrapMode = DataGridViewTriState.False;
			m_dataGridView.DefaultCellStyle = defaultCellStyle;
			m_dataGridView.Dock = DockStyle.Fill;
			m_dataGridView.EnableHeadersVisualStyles = false;
			m_dataGridView.GridColor = Color.DarkBlue;
			m_dataGridView.Margin = new Padding(0);
			m_dataGridView.Name = "m_dataGridView";
			m_dataGridView.ReadOnly = true;
			m_dataGridView.RowHeadersVisible = false;
			m_tableLayoutPanel.SetRowSpan(m_dataGridView, 2);
			m_dataGridView.RowTemplate.Height = 70;
			m_dataGridView.ScrollBars = ScrollBars.None;
			m_dataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			m_dataGridView.TabIndex = 0;
			m_dataGridView.CellFormatting += new DataGridViewCellFormattingEventHandler(m_dataGridView_CellFormatting);
			m_dataGridView.CurrentCellChanged += new EventHandler(m_dataGridView_CurrentCellChanged);
			m_dataGridView.SelectionChanged += new EventHandler(m_dataGridView_SelectionChanged);
			m_dataGridView.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(m_dataGridView_DataBindingComplete);
			// 
			// m_columnSelectedCheck
			// 
			m_columnSelectedCheck.HeaderText = "";
			m_columnSelectedCheck.Image = Properties.Resources.check2;
			m_columnSelectedCheck.MinimumWidth = 30;
			m_columnSelectedCheck.Name = "m_columnSelectedCheck";
			m_columnSelectedCheck.ReadOnly = true;
			m_columnSelectedCheck.Resizable = DataGridViewTriState.False;
			m_columnSelectedCheck.Width = 30;
			// 
			// m_btnUp
			// 
			m_btnUp.Dock = DockStyle.Fill;
			m_btnUp.FlatStyle = FlatStyle.Flat;
			m_btnUp.Image = Properties.Resources.nav_up;
			m_btnUp.RoundedCorners = RoundedCorners.TopLeft | RoundedCorners.TopRight;
			m_btnUp.Margin = new Padding(0);
			m_btnUp.Name = "m_btnUp";
			m_btnUp.Selectable = false;
			m_btnUp.TabIndex = 1;
			m_btnUp.UseVisualStyleBackColor = false;
			m_btnUp.Click += new EventHandler(m_btnUp_Click);
			// 
			// m_btnDown
			// 
			m_btnDown.Dock = DockStyle.Fill;
			m_btnDown.FlatStyle = FlatStyle.Flat;
			m_btnDown.Image = Properties.Resources.nav_down;
			m_btnDown.RoundedCorners = RoundedCorners.BottomLeft | RoundedCorners.BottomRight;
			m_btnDown.Margin = new Padding(0);
			m_btnDown.Name = "m_btnDown";
			m_btnDown.Selectable = false;
			m_btnDown.TabIndex = 2;
			m_btnDown.UseVisualStyleBackColor = false;
			m_btnDown.Click += new EventHandler(m_btnDown_Click);
			// 
			// DataGrid
			// 
			AutoScaleMode = AutoScaleMode.None;
			Controls.Add(m_tableLayoutPanel);
			DoubleBuffered = true;
			Name = "DataGrid";
			Size = new Size(480, 350);
			m_tableLayoutPanel.ResumeLayout(false);
			((ISupportInitialize)m_dataGridView).EndInit();
			ResumeLayout(false);
		}

		#endregion
	}
}
