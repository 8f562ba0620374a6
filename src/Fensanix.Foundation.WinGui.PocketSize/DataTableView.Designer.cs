using Fensanix.Foundation.WinGui;
using System.Data;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Fensanix.Foundation.WinGui.PocketSize
{
	/// <summary>
	/// Summary description for DataTableView.
	/// </summary>
	public partial class DataTableView : UserControl
	{
		private DataTable m_dataTableToShow;
		private System.ComponentModel.IContainer components;
		private TableLayoutPanel m_tableLayoutPanel;
		
		public DataTable DataTableToShow
		{
			set
			{
				m_dataTableToShow = value;
				RefreshDataTableContent();
			}
		}

		public bool DataTableCanBeScrolled
		{
			get
			{
				return Height < m_tableLayoutPanel.Height;
			}
		}

		public int TableHeight
		{
			get
			{
				return m_tableLayoutPanel.Height;
			}
		}

		private void RefreshDataTableContent()
		{
			int rows = m_dataTableToShow.Rows.Count;
			int columns = m_dataTableToShow.Columns.Count;

			m_tableLayoutPanel.SuspendLayout();

			m_tableLayoutPanel.Controls.Clear();
			m_tableLayoutPanel.RowCount = rows;
			m_tableLayoutPanel.ColumnCount = columns;
			m_tableLayoutPanel.RowStyles.Clear();
			m_tableLayoutPanel.ColumnStyles.Clear();

			for (int index = 0; index < columns; index++) m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100 / columns));
			for (int index = 0; index < rows; index++) m_tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100 / rows));

			for (int rowIndex = 0; rowIndex < rows; rowIndex++)
			{
				object[] rowItems = m_dataTableToShow.Rows[rowIndex].ItemArray;

				for (int columnIndex = 0; columnIndex < columns; columnIndex++)
				{
					StyledLabel l = new StyledLabel();
					l.Text = Convert.ToString(rowItems[columnIndex]);
					l.AutoSize = true;
					if (columns == 1)
					{
						l.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
					}
					else if (columnIndex == 0)
					{
						l.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
						l.Style = LabelStyle.BoldText;
					}
					else if (columnIndex == columns - 1)
					{
						l.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
						if (columns == 2) l.Style = LabelStyle.LightText;
						else l.Style = LabelStyle.BoldText;
					}
					else
					{
						l.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
						l.Style = LabelStyle.BoldText;
					}


					m_tableLayoutPanel.Controls.Add(l, columnIndex, rowIndex);
				}
			}
			m_tableLayoutPanel.ResumeLayout();
			ResizeLabels();
		}

		public void ScrollTo(int left, int top)
		{
			m_tableLayoutPanel.Location = new Point(left, top);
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
			m_tableLayoutPanel = new TableLayoutPanel();
			SuspendLayout();
			// 
			// m_tableLayoutPanel
			// 
			m_tableLayoutPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_tableLayoutPanel.AutoSize = true;
			m_tableLayoutPanel.ColumnCount = 1;
			m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 15F));
			m_tableLayoutPanel.Location = new Point(0, 0);
			m_tableLayoutPanel.Margin = new Padding(0);
			m_tableLayoutPanel.Name = "m_tableLayoutPanel";
			m_tableLayoutPanel.RowCount = 1;
			m_tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
			m_tableLayoutPanel.Size = new Size(161, 26);
			m_tableLayoutPanel.TabIndex = 0;
			// 
			// DataTableView
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(m_tableLayoutPanel);
			Margin = new Padding(0);
			Name = "DataTableView";
			Size = new Size(161, 122);
			ClientSizeChanged += new EventHandler(DataTableView_ClientSizeChanged);
			ResumeLayout(false);
			PerformLayout();
		}

		#endregion
	}
}
