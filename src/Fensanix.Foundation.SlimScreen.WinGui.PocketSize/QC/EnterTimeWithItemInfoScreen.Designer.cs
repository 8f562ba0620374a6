namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.QC {
    partial class EnterTimeWithItemInfoScreen {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblInformation = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_timeProvider = new Fensanix.Foundation.SlimScreen.WinGui.PocketSize.TimeProvider();
            this.m_tlp = new System.Windows.Forms.TableLayoutPanel();
            this.m_itemInfoVisualizer = new Fensanix.Foundation.SlimScreen.WinGui.PocketSize.QC.ItemInfoVisualizer();
            this.m_tlp.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_timeProvider
            // 
            this.m_timeProvider.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_timeProvider.Location = new System.Drawing.Point(0, 35);
            this.m_timeProvider.Name = "m_timeProvider";
            this.m_timeProvider.Size = new System.Drawing.Size(240, 88);
            this.m_timeProvider.TabIndex = 31;
            this.m_timeProvider.Time = System.TimeSpan.Parse("00:00:00");
            // 
            // m_lblInformation
            // 
            this.m_lblInformation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_lblInformation.LocalizationKey = null;
            this.m_lblInformation.Location = new System.Drawing.Point(0, 0);
            this.m_lblInformation.Name = "m_lblInformation";
            this.m_lblInformation.Size = new System.Drawing.Size(240, 107);
            this.m_lblInformation.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Default;
            this.m_lblInformation.TabIndex = 30;
            this.m_lblInformation.Text = "Information Comes Here";
            this.m_lblInformation.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblInformation.UseMnemonic = false;
            // 
            // m_itemInfoVisualizer
            // 
            this.m_itemInfoVisualizer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_itemInfoVisualizer.BackColor = System.Drawing.Color.Silver;
            this.m_itemInfoVisualizer.Location = new System.Drawing.Point(0, 72);
            this.m_itemInfoVisualizer.Name = "m_itemInfoVisualizer";
            this.m_itemInfoVisualizer.Size = new System.Drawing.Size(240, 85);
            this.m_itemInfoVisualizer.TabIndex = 27;
            // 
            // m_tlp
            // 
            this.m_tlp.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tlp.ColumnCount = 1;
            this.m_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlp.Controls.Add(this.m_lblInformation, 0, 0);
            this.m_tlp.Controls.Add(this.m_itemInfoVisualizer, 0, 1);
            this.m_tlp.Location = new System.Drawing.Point(0, 123);
            this.m_tlp.Name = "m_tlp";
            this.m_tlp.RowCount = 2;
            this.m_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.m_tlp.Size = new System.Drawing.Size(240, 160);
            this.m_tlp.TabIndex = 32;
            // 
            // EnterTimeWithItemInfoScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_tlp);
            this.Controls.Add(this.m_timeProvider);
            this.Name = "EnterTimeWithItemInfoScreen";
            this.Controls.SetChildIndex(this.m_timeProvider, 0);
            this.Controls.SetChildIndex(this.m_tlp, 0);
            this.m_tlp.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblInformation;
        private TimeProvider m_timeProvider;
        private ItemInfoVisualizer m_itemInfoVisualizer;
        private System.Windows.Forms.TableLayoutPanel m_tlp;
    }
}
