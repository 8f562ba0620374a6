using System;
using System.Drawing;
using System.Windows.Forms;
using Fensanix.Foundation.WinGui;
using Button = Fensanix.Foundation.WinGui.Button;
using DataGridView = Fensanix.Foundation.WinGui.DataGridView;

namespace Fensanix.Foundation.WinGui.PocketSize
{
	using Fensanix.Foundation.WinGui.PocketSize.Properties;

	/// <summary>
	/// Summary description for DataGrid.
	/// </summary>
	public partial class DataGrid
	{
		private DataGridView m_dataGridView;
		private TableLayoutPanel m_tableLayoutPanel;
		private Button m_btnUp;
		private Button m_btnDown;
		private DataGridViewImageColumn m_columnSelectedCheck;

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
			get { return Resources.nav_up; }
		}

		protected override Image NavUpDisabledImage
		{
			get { return Resources.nav_up_disabled; }
		}

		protected override Image NavDownImage
		{
			get { return Resources.nav_down; }
		}

		protected override Image NavDownDisabledImage
		{
			get { return Resources.nav_down_disabled; }
		}

		public int RowHeight
		{
			get
			{
				if (DataGridViewInternal != null)
				{
					return  DataGridViewInternal.RowTemplate.Height;
				}
				return -1;
			}
			set
			{
				if (DataGridViewInternal != null)
				{
					 DataGridViewInternal.RowTemplate.Height = value;
				}
			}
		}



		private void m_dataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			if (e.ColumnIndex == m_columnSelectedCheck.Index)
			{
				if (m_dataGridView.Rows[e.RowIndex].Selected)
				{
					e.Value =Resources.check2; 
				}
				else
				{
					e.Value = new Bitmap(1, 1);
				}
			}
		}

	
		#region Implement NavigationControls

	

		public int ViewWidth()
		{
			return m_tableLayoutPanel.Width - m_btnDown.Width;
		}

		private void m_btnUp_Click(object sender, EventArgs e)
		{
			HandleButtonUpClick();
		}

		private void m_btnDown_Click(object sender, EventArgs e)
		{
			HandleButtonDownClick();
		}

		public bool ProcessKey(Keys keyData)
		{
			Message dummy = new Message();
			return ProcessCmdKey(ref dummy, keyData);
		}
		#endregion

		private void m_dataGridView_SelectionChanged(object sender, System.EventArgs e)
		{
			OnSelectionChanged(sender, e);
		}

		private void m_dataGridView_DataBindingComplete(object sender, System.Windows.Forms.DataGridViewBindingCompleteEventArgs e)
		{
			EnableButtons();
		}

		private void m_dataGridView_CurrentCellChanged(object sender, System.EventArgs e)
		{
			EnableButtons();
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			DataGridViewCellStyle alternatingRowsCellStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle columnHeadersCellStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle defaultCellStyle = new DataGridViewCellStyle();
			m_tableLayoutPanel = new TableLayoutPanel();
			m_dataGridView = new DataGridView();
			m_columnSelectedCheck = new DataGridViewImageColumn();
			m_btnUp = new Button();
			m_btnDown = new Button();
			m_tableLayoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)m_dataGridView).BeginInit();
			SuspendLayout();
			// 
			// m_tableLayoutPanel
			// 
			m_tableLayoutPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			m_tableLayoutPanel.ColumnCount = 2;
			m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 45F));
			m_tableLayoutPanel.Controls.Add(m_dataGridView, 0, 0);
			m_tableLayoutPanel.Controls.Add(m_btnUp, 1, 0);
			m_tableLayoutPanel.Controls.Add(m_btnDown, 1, 1);
			m_tableLayoutPanel.Location = new Point(0, 0);
			m_tableLayoutPanel.Margin = new Padding(0);
			m_tableLayoutPanel.Name = "m_tableLayoutPanel";
			m_tableLayoutPanel.RowCount = 2;
			m_tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
			m_tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
			m_tableLayoutPanel.Size = new Size(240, 150);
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
			columnHeadersCellStyle.Font = new Font("Verdana", 11.25F);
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
			defaultCellStyle.Font = new Font("Verdana", 11.25F);
			defaultCellStyle.ForeColor = Color.Black;
			defaultCellStyle.SelectionBackColor = ColorTranslator.FromHtml("#D9EBF6");
			defaultCellStyle.SelectionForeColor = Color.Black;
			defaultCellStyle.WrapMode = DataGridViewTriState.False;
			m_dataGridView.DefaultCellStyle = defaultCellStyle;
			m_dataGridView.Dock = DockStyle.Fill;
			m_dataGridView.EnableHeadersVisualStyles = false;
			m_dataGridView.GridColor = Color.DarkBlue;
			m_dataGridView.Location = new Point(0, 0);
			m_dataGridView.Margin = new Padding(0);
			m_dataGridView.Name = "m_dataGridView";
			m_dataGridView.ReadOnly = true;
			m_dataGridView.RowHeadersVisible = false;
			m_tableLayoutPanel.SetRowSpan(m_dataGridView, 2);
			m_dataGridView.RowTemplate.Height = 50;
			m_dataGridView.ScrollBars = ScrollBars.None;
			m_dataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			m_dataGridView.Size = new Size(195, 150);
			m_dataGridView.TabIndex = 0;
			m_dataGridView.CellFormatting += new DataGridViewCellFormattingEventHandler(m_dataGridView_CellFormatting);
			m_dataGridView.CurrentCellChanged += new EventHandler(m_dataGridView_CurrentCellChanged);
			m_dataGridView.SelectionChanged += new EventHandler(m_dataGridView_SelectionChanged);
			m_dataGridView.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(m_dataGridView_DataBindingComplete);
			// 
			// m_columnSelectedCheck
			// 
			m_columnSelectedCheck.HeaderText = "";
			m_columnSelectedCheck.Image = Resources.check2;
			m_columnSelectedCheck.MinimumWidth = 20;
			m_columnSelectedCheck.Name = "m_columnSelectedCheck";
			m_columnSelectedCheck.ReadOnly = true;
			m_columnSelectedCheck.Resizable = DataGridViewTriState.False;
			m_columnSelectedCheck.Width = 20;
			// 
			// m_btnUp
			// 
			m_btnUp.BackgroundImageLayout = ImageLayout.None;
			m_btnUp.Dock = DockStyle.Fill;
			m_btnUp.FlatStyle = FlatStyle.Flat;
			m_btnUp.Font = new Font("Verdana", 11.25F);
			m_btnUp.ForeColor = Color.Black;
			m_btnUp.Image = Resources.nav_up;
			m_btnUp.RoundedCorners = RoundedCorners.TopLeft | RoundedCorners.TopRight;
			m_btnUp.LocalizationKey = null;
			m_btnUp.Location = new Point(195, 0);
			m_btnUp.Margin = new Padding(0);
			m_btnUp.Name = "m_btnUp";
			m_btnUp.Selectable = false;
			m_btnUp.Size = new Size(45, 75);
			m_btnUp.TabIndex = 1;
			m_btnUp.UseVisualStyleBackColor = false;
			m_btnUp.Click += new EventHandler(m_btnUp_Click);
			// 
			// m_btnDown
			// 
			m_btnDown.BackgroundImageLayout = ImageLayout.None;
			m_btnDown.Dock = DockStyle.Fill;
			m_btnDown.FlatStyle = FlatStyle.Flat;
			m_btnDown.Font = new Font("Verdana", 11.25F);
			m_btnDown.ForeColor = Color.Black;
			m_btnDown.Image = Resources.nav_down;
			m_btnDown.RoundedCorners = RoundedCorners.BottomLeft | RoundedCorners.BottomRight;
			m_btnDown.LocalizationKey = null;
			m_btnDown.Location = new Point(195, 75);
			m_btnDown.Margin = new Padding(0);
			m_btnDown.Name = "m_btnDown";
			m_btnDown.Selectable = false;
			m_btnDown.Size = new Size(45, 75);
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
			Size = new Size(240, 150);
			m_tableLayoutPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)m_dataGridView).EndInit();
			ResumeLayout(false);
		}

		#endregion
	}
}
