namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Picking
{
    partial class PickListVisualizer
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
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_lblPickListDescription = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblPickListNumber = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblShippingID = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblDestinationLocation = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.tableLayoutPanel1.Controls.Add(this.m_lblPickListDescription, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_lblPickListNumber, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_lblShippingID, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_lblDestinationLocation, 1, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(200, 64);
            this.tableLayoutPanel1.TabIndex = 5;
            // 
            // m_lblPickListDescription
            // 
            this.m_lblPickListDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.SetColumnSpan(this.m_lblPickListDescription, 2);
            this.m_lblPickListDescription.LocalizationKey = null;
            this.m_lblPickListDescription.Location = new System.Drawing.Point(3, 15);
            this.m_lblPickListDescription.Name = "m_lblPickListDescription";
            this.m_lblPickListDescription.Size = new System.Drawing.Size(194, 34);
            this.m_lblPickListDescription.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.NormalRight;
            this.m_lblPickListDescription.TabIndex = 1;
            this.m_lblPickListDescription.Text = "Customer name - Customer address address address address address address address" +
    "";
            this.m_lblPickListDescription.UseMnemonic = false;
            // 
            // m_lblPickListNumber
            // 
            this.m_lblPickListNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblPickListNumber.LocalizationKey = null;
            this.m_lblPickListNumber.Location = new System.Drawing.Point(83, 0);
            this.m_lblPickListNumber.Name = "m_lblPickListNumber";
            this.m_lblPickListNumber.Size = new System.Drawing.Size(114, 15);
            this.m_lblPickListNumber.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.BoldRight;
            this.m_lblPickListNumber.TabIndex = 1;
            this.m_lblPickListNumber.Text = "1234567";
            this.m_lblPickListNumber.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblPickListNumber.UseMnemonic = false;
            // 
            // m_lblShippingID
            // 
            this.m_lblShippingID.LocalizationKey = null;
            this.m_lblShippingID.Location = new System.Drawing.Point(3, 0);
            this.m_lblShippingID.Name = "m_lblShippingID";
            this.m_lblShippingID.Size = new System.Drawing.Size(74, 15);
            this.m_lblShippingID.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.BoldRight;
            this.m_lblShippingID.TabIndex = 4;
            this.m_lblShippingID.Text = "1234567";
            this.m_lblShippingID.UseMnemonic = false;
            // 
            // m_lblDestinationLocation
            // 
            this.m_lblDestinationLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblDestinationLocation.LocalizationKey = null;
            this.m_lblDestinationLocation.Location = new System.Drawing.Point(83, 49);
            this.m_lblDestinationLocation.Name = "m_lblDestinationLocation";
            this.m_lblDestinationLocation.Size = new System.Drawing.Size(114, 15);
            this.m_lblDestinationLocation.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.BoldRight;
            this.m_lblDestinationLocation.TabIndex = 5;
            this.m_lblDestinationLocation.Text = "1234567";
            this.m_lblDestinationLocation.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblDestinationLocation.UseMnemonic = false;
            // 
            // PickListVisualizer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "PickListVisualizer";
            this.Size = new System.Drawing.Size(200, 64);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        [Fensanix.Foundation.SlimScreen.Customization.ControlCustomization("lblPickListDescription", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblPickListDescription;
        [Fensanix.Foundation.SlimScreen.Customization.ControlCustomization("lblPickListNumber", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblPickListNumber;
        [Fensanix.Foundation.SlimScreen.Customization.ControlCustomization("lblShippingID", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblShippingID;
        [Fensanix.Foundation.SlimScreen.Customization.ControlCustomization("lblDestinationLocation", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblDestinationLocation;
    }
}
