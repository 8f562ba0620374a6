namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.MoveOrder
{
	partial class IdentifySSCCScreen
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_dgMO = new Fensanix.Foundation.WinGui.PocketSize.DataGrid();
			this.SuspendLayout();
			// 
			// m_dgMO
			// 
			this.m_dgMO.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_dgMO.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
			this.m_dgMO.ColumnHeadersHeight = 23;
			this.m_dgMO.ColumnHeadersVisible = false;
			this.m_dgMO.DataSource = null;
			this.m_dgMO.Location = new System.Drawing.Point(0, 79);
			this.m_dgMO.MultiSelect = false;
			this.m_dgMO.Name = "m_dgMO";
			this.m_dgMO.RowHeight = 50;
			this.m_dgMO.Size = new System.Drawing.Size(240, 204);
			this.m_dgMO.TabIndex = 26;
			this.m_dgMO.TabStop = false;
			this.m_dgMO.Enter += new System.EventHandler(this.m_dgMO_Enter);
			this.m_dgMO.Click += new System.EventHandler(this.m_dgMO_Click);
			// 
			// IdentifySSCCScreen
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.m_dgMO);
			this.Name = "IdentifySSCCScreen";
			this.Controls.SetChildIndex(this.m_txtBarCode, 0);
			this.Controls.SetChildIndex(this.m_dgMO, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private Fensanix.Foundation.WinGui.PocketSize.DataGrid m_dgMO;
	}
}
