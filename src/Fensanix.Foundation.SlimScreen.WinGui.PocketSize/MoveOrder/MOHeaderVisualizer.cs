/*
 * Shows one move order header as a grid row: the due date, the document entry, the source and
 * destination warehouse names, and the remarks. Each property setter stores its value and writes
 * it straight into its label. Setting either warehouse name also re-checks whether the transfer
 * picture is shown. The labels exist only after Init has run InitializeComponent, so a setter
 * called before that dereferences a null label.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties;
using Fensanix.Foundation.WinGui.PocketSize;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.MoveOrder
{
	public class MOHeaderVisualizer : VisualizerBase
	{
		private string m_remarks;
		private string m_sourceWarehouseName;
		private string m_destinationWarehouseName;
		private DateTime m_dueDate;
		private int m_docEntry;

		[ControlCustomization("lblRemarks", false)]
		private TransparentStyledLabel m_lblRemarks;
		private Fensanix.Foundation.WinGui.PocketSize.PictureBox m_pbArrow;
		[ControlCustomization("lblSourceWhs", false)]
		private TransparentStyledLabel m_lblSourceWhs;
		[ControlCustomization("lblDocEntry", false)]
		private TransparentStyledLabel m_lblDocEntry;
		[ControlCustomization("lblDestinationWhs", false)]
		private TransparentStyledLabel m_lblDestinationWhs;
		[ControlCustomization("lblDueDate", false)]
		private TransparentStyledLabel m_lblDueDate;
		private Fensanix.Foundation.WinGui.PocketSize.PictureBox m_pbWarehouseTransfer;
		private IContainer components = null;

		public MOHeaderVisualizer()
		{
		}

		/// <summary>
		/// Builds the child controls here rather than in the constructor, which is empty.
		/// </summary>
		protected override void Init()
		{
			InitializeComponent();
		}

		public string Remarks
		{
			get { return m_remarks; }
			set
			{
				m_remarks = value;
				m_lblRemarks.Text = m_remarks;
			}
		}

		public int DocEntry
		{
			get { return m_docEntry; }
			set
			{
				m_docEntry = value;
				m_lblDocEntry.Text = m_docEntry.ToString();
			}
		}

		public string SourceWarehouseName
		{
			get { return m_sourceWarehouseName; }
			set
			{
				m_sourceWarehouseName = value;
				m_lblSourceWhs.Text = m_sourceWarehouseName;
				VisualizePicture();
			}
		}

		public string DestinationWarehouseName
		{
			get { return m_destinationWarehouseName; }
			set
			{
				m_destinationWarehouseName = value;
				m_lblDestinationWhs.Text = m_destinationWarehouseName;
				VisualizePicture();
			}
		}

		public DateTime DueDate
		{
			get { return m_dueDate; }
			set
			{
				m_dueDate = value;
				// In a custom format string the '/' is the current culture's date separator, so
				// the shown text is not always slash-separated.
				m_lblDueDate.Text = value.ToString("dd/MM/yy");
			}
		}

		/// <summary>
		/// String != compares by ordinal value, so names that differ only in case count as
		/// different and show the picture. Two null names count as equal and hide it. For example,
		/// source "A01" with destination "A02" shows the picture, and "A01" with "A01" hides it.
		/// </summary>
		private void VisualizePicture()
		{
			m_pbWarehouseTransfer.Visible =
				m_sourceWarehouseName != m_destinationWarehouseName
				;
		}

		protected override void LoadLabelText()
		{
		}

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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_lblRemarks = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
			this.m_lblSourceWhs = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
			this.m_lblDocEntry = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
			this.m_pbArrow = new Fensanix.Foundation.WinGui.PocketSize.PictureBox();
			this.m_lblDestinationWhs = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
			this.m_lblDueDate = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
			this.m_pbWarehouseTransfer = new Fensanix.Foundation.WinGui.PocketSize.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.m_pbArrow)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pbWarehouseTransfer)).BeginInit();
			this.SuspendLayout();
			// 
			// m_lblRemarks
			// 
			this.m_lblRemarks.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_lblRemarks.LocalizationKey = null;
			this.m_lblRemarks.Location = new System.Drawing.Point(0, 42);
			this.m_lblRemarks.Name = "m_lblRemarks";
			this.m_lblRemarks.Size = new System.Drawing.Size(150, 32);
			this.m_lblRemarks.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Small;
			this.m_lblRemarks.TabIndex = 0;
			this.m_lblRemarks.Text = "Remarks Remarks Remarks Remarks Remarks Remarks Remarks Remarks ";
			this.m_lblRemarks.UseMnemonic = false;
			// 
			// m_lblSourceWhs
			// 
			this.m_lblSourceWhs.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_lblSourceWhs.LocalizationKey = null;
			this.m_lblSourceWhs.Location = new System.Drawing.Point(0, 13);
			this.m_lblSourceWhs.Name = "m_lblSourceWhs";
			this.m_lblSourceWhs.Size = new System.Drawing.Size(117, 18);
			this.m_lblSourceWhs.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Bold;
			this.m_lblSourceWhs.TabIndex = 15;
			this.m_lblSourceWhs.Text = "A01B01";
			this.m_lblSourceWhs.UseMnemonic = false;
			// 
			// m_lblDocEntry
			// 
			this.m_lblDocEntry.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_lblDocEntry.LocalizationKey = null;
			this.m_lblDocEntry.Location = new System.Drawing.Point(65, 0);
			this.m_lblDocEntry.Name = "m_lblDocEntry";
			this.m_lblDocEntry.Size = new System.Drawing.Size(76, 18);
			this.m_lblDocEntry.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Small;
			this.m_lblDocEntry.TabIndex = 15;
			this.m_lblDocEntry.Text = "123456789";
			this.m_lblDocEntry.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.m_lblDocEntry.UseMnemonic = false;
			// 
			// m_pbArrow
			// 
			this.m_pbArrow.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.m_pbArrow.Image = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.FromToArrow;
			this.m_pbArrow.InitialImage = null;
			this.m_pbArrow.LocalizationKey = null;
			this.m_pbArrow.Location = new System.Drawing.Point(3, 28);
			this.m_pbArrow.Name = "m_pbArrow";
			this.m_pbArrow.Size = new System.Drawing.Size(21, 18);
			this.m_pbArrow.TabIndex = 14;
			this.m_pbArrow.TabStop = false;
			//
			// m_lblDestinationWhs
			// 
			this.m_lblDestinationWhs.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_lblDestinationWhs.LocalizationKey = null;
			this.m_lblDestinationWhs.Location = new System.Drawing.Point(21, 26);
			this.m_lblDestinationWhs.Name = "m_lblDestinationWhs";
			this.m_lblDestinationWhs.Size = new System.Drawing.Size(129, 18);
			this.m_lblDestinationWhs.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Bold;
			this.m_lblDestinationWhs.TabIndex = 16;
			this.m_lblDestinationWhs.Text = "A01B01";
			this.m_lblDestinationWhs.UseMnemonic = false;
			// 
			// m_lblDueDate
			// 
			this.m_lblDueDate.LocalizationKey = null;
			this.m_lblDueDate.Location = new System.Drawing.Point(0, 0);
			this.m_lblDueDate.Name = "m_lblDueDate";
			this.m_lblDueDate.Size = new System.Drawing.Size(87, 18);
			this.m_lblDueDate.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Header;
			this.m_lblDueDate.TabIndex = 17;
			this.m_lblDueDate.Text = "21/12/11";
			this.m_lblDueDate.UseMnemonic = false;
			// 
			// m_pbWarehouseTransfer
			// 
			this.m_pbWarehouseTransfer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_pbWarehouseTransfer.Image = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.factory24x24;
			this.m_pbWarehouseTransfer.InitialImage = null;
			this.m_pbWarehouseTransfer.LocalizationKey = null;
			this.m_pbWarehouseTransfer.Location = new System.Drawing.Point(125, 12);
			this.m_pbWarehouseTransfer.Name = "m_pbWarehouseTransfer";
			this.m_pbWarehouseTransfer.Size = new System.Drawing.Size(20, 20);
			this.m_pbWarehouseTransfer.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.m_pbWarehouseTransfer.TabIndex = 18;
			this.m_pbWarehouseTransfer.TabStop = false;
			// 
			// MOHeaderVisualizer
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.m_lblDueDate);
			this.Controls.Add(this.m_lblDestinationWhs);
			this.Controls.Add(this.m_lblSourceWhs);
			this.Controls.Add(this.m_lblRemarks);
			this.Controls.Add(this.m_lblDocEntry);
			this.Controls.Add(this.m_pbArrow);
			this.Controls.Add(this.m_pbWarehouseTransfer);
			this.Name = "MOHeaderVisualizer";
			this.Size = new System.Drawing.Size(150, 74);
			((System.ComponentModel.ISupportInitialize)(this.m_pbArrow)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pbWarehouseTransfer)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
