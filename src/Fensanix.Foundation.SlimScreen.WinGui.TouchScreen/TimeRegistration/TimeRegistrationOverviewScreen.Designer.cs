namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.TimeRegistration
{
    partial class TimeRegistrationOverviewScreen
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
            this.m_dgTimeRegistrationOverview = new Fensanix.Foundation.WinGui.TouchScreen.DataGrid();
            this.m_tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.m_btnAdjustHours = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            this.m_btnAdjustOperators = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            this.m_btnDeleteRegistration = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            this.m_lblTimeRegistrationHeader = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
            this.m_lblOperatorsHeader = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
            this.m_lblSpacer = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
            this.m_lblHoursHeader = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
            this.timeRegistrationOverviewHeaderStatusVisualizer1 = new Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.TimeRegistration.TimeRegistrationOverviewHeaderStatusVisualizer();
            this.m_lblHoursDownHeader = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
            this.m_tlpMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_dgTimeRegistrationOverview
            // 
            this.m_dgTimeRegistrationOverview.AllowNoSelection = true;
            this.m_dgTimeRegistrationOverview.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.m_dgTimeRegistrationOverview.ColumnHeadersHeight = 23;
            this.m_dgTimeRegistrationOverview.ColumnHeadersVisible = false;
            this.m_tlpMain.SetColumnSpan(this.m_dgTimeRegistrationOverview, 3);
            this.m_dgTimeRegistrationOverview.DataSource = null;
            this.m_dgTimeRegistrationOverview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_dgTimeRegistrationOverview.Location = new System.Drawing.Point(2, 2);
            this.m_dgTimeRegistrationOverview.Margin = new System.Windows.Forms.Padding(2);
            this.m_dgTimeRegistrationOverview.MultiSelect = false;
            this.m_dgTimeRegistrationOverview.Name = "m_dgTimeRegistrationOverview";
            this.m_dgTimeRegistrationOverview.RowHeight = 80;
            this.m_dgTimeRegistrationOverview.Size = new System.Drawing.Size(1024, 421);
            this.m_dgTimeRegistrationOverview.TabIndex = 26;
            // 
            // m_tlpMain
            // 
            this.m_tlpMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tlpMain.ColumnCount = 3;
            this.m_tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.m_tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.m_tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.m_tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.m_tlpMain.Controls.Add(this.m_btnAdjustHours, 0, 1);
            this.m_tlpMain.Controls.Add(this.m_dgTimeRegistrationOverview, 0, 0);
            this.m_tlpMain.Controls.Add(this.m_btnAdjustOperators, 1, 1);
            this.m_tlpMain.Controls.Add(this.m_btnDeleteRegistration, 2, 1);
            this.m_tlpMain.Location = new System.Drawing.Point(-2, 173);
            this.m_tlpMain.Margin = new System.Windows.Forms.Padding(0);
            this.m_tlpMain.Name = "m_tlpMain";
            this.m_tlpMain.RowCount = 2;
            this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 80F));
            this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.m_tlpMain.Size = new System.Drawing.Size(1028, 532);
            this.m_tlpMain.TabIndex = 28;
            // 
            // m_btnAdjustHours
            // 
            this.m_btnAdjustHours.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_btnAdjustHours.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btnAdjustHours.Font = new System.Drawing.Font("Verdana", 20.25F);
            this.m_btnAdjustHours.LocalizationKey = null;
            this.m_btnAdjustHours.Location = new System.Drawing.Point(44, 439);
            this.m_btnAdjustHours.Margin = new System.Windows.Forms.Padding(2);
            this.m_btnAdjustHours.Name = "m_btnAdjustHours";
            this.m_btnAdjustHours.Icon = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.stopwatch;
            this.m_btnAdjustHours.Size = new System.Drawing.Size(253, 79);
            this.m_btnAdjustHours.TabIndex = 27;
            this.m_btnAdjustHours.Text = "button1";
            this.m_btnAdjustHours.UseVisualStyleBackColor = false;
            this.m_btnAdjustHours.Click += new System.EventHandler(this.m_btnAdjustHours_Click);
            // 
            // m_btnAdjustOperators
            // 
            this.m_btnAdjustOperators.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_btnAdjustOperators.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btnAdjustOperators.Font = new System.Drawing.Font("Verdana", 20.25F);
            this.m_btnAdjustOperators.LocalizationKey = null;
            this.m_btnAdjustOperators.Location = new System.Drawing.Point(386, 439);
            this.m_btnAdjustOperators.Margin = new System.Windows.Forms.Padding(2);
            this.m_btnAdjustOperators.Name = "m_btnAdjustOperators";
            this.m_btnAdjustOperators.Icon = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.users1;
            this.m_btnAdjustOperators.Size = new System.Drawing.Size(253, 79);
            this.m_btnAdjustOperators.TabIndex = 27;
            this.m_btnAdjustOperators.Text = "button2";
            this.m_btnAdjustOperators.UseVisualStyleBackColor = false;
            this.m_btnAdjustOperators.Click += new System.EventHandler(this.m_btnAdjustOperators_Click);
            // 
            // m_btnDeleteRegistration
            // 
            this.m_btnDeleteRegistration.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_btnDeleteRegistration.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btnDeleteRegistration.Font = new System.Drawing.Font("Verdana", 20.25F);
            this.m_btnDeleteRegistration.LocalizationKey = null;
            this.m_btnDeleteRegistration.Location = new System.Drawing.Point(729, 439);
            this.m_btnDeleteRegistration.Margin = new System.Windows.Forms.Padding(2);
            this.m_btnDeleteRegistration.Name = "m_btnDeleteRegistration";
            this.m_btnDeleteRegistration.Icon = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.delete;
            this.m_btnDeleteRegistration.Size = new System.Drawing.Size(253, 79);
            this.m_btnDeleteRegistration.TabIndex = 27;
            this.m_btnDeleteRegistration.Text = "button3";
            this.m_btnDeleteRegistration.UseVisualStyleBackColor = false;
            this.m_btnDeleteRegistration.Click += new System.EventHandler(this.m_btnDelete_Click);
            // 
            // m_lblTimeRegistrationHeader
            // 
            this.m_lblTimeRegistrationHeader.LocalizationKey = null;
            this.m_lblTimeRegistrationHeader.Location = new System.Drawing.Point(0, 121);
            this.m_lblTimeRegistrationHeader.Name = "m_lblTimeRegistrationHeader";
            this.m_lblTimeRegistrationHeader.Size = new System.Drawing.Size(352, 54);
            this.m_lblTimeRegistrationHeader.Style = Fensanix.Foundation.WinGui.LabelStyle.WarehouseTitle;
            this.m_lblTimeRegistrationHeader.TabIndex = 31;
            this.m_lblTimeRegistrationHeader.Text = "Time registration type";
            this.m_lblTimeRegistrationHeader.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblTimeRegistrationHeader.UseMnemonic = false;
            // 
            // m_lblOperatorsHeader
            // 
            this.m_lblOperatorsHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblOperatorsHeader.LocalizationKey = null;
            this.m_lblOperatorsHeader.Location = new System.Drawing.Point(347, 121);
            this.m_lblOperatorsHeader.Name = "m_lblOperatorsHeader";
            this.m_lblOperatorsHeader.Size = new System.Drawing.Size(339, 54);
            this.m_lblOperatorsHeader.Style = Fensanix.Foundation.WinGui.LabelStyle.WarehouseTitle;
            this.m_lblOperatorsHeader.TabIndex = 31;
            this.m_lblOperatorsHeader.Text = "Operators";
            this.m_lblOperatorsHeader.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblOperatorsHeader.UseMnemonic = false;
            // 
            // m_lblSpacer
            // 
            this.m_lblSpacer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblSpacer.LocalizationKey = null;
            this.m_lblSpacer.Location = new System.Drawing.Point(684, 121);
            this.m_lblSpacer.Name = "m_lblSpacer";
            this.m_lblSpacer.Size = new System.Drawing.Size(340, 54);
            this.m_lblSpacer.Style = Fensanix.Foundation.WinGui.LabelStyle.WarehouseTitle;
            this.m_lblSpacer.TabIndex = 31;
            this.m_lblSpacer.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblSpacer.UseMnemonic = false;
            // 
            // m_lblHoursHeader
            // 
            this.m_lblHoursHeader.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblHoursHeader.LocalizationKey = null;
            this.m_lblHoursHeader.Location = new System.Drawing.Point(772, 121);
            this.m_lblHoursHeader.Name = "m_lblHoursHeader";
            this.m_lblHoursHeader.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.m_lblHoursHeader.Size = new System.Drawing.Size(169, 24);
            this.m_lblHoursHeader.Style = Fensanix.Foundation.WinGui.LabelStyle.WarehouseTitle;
            this.m_lblHoursHeader.TabIndex = 31;
            this.m_lblHoursHeader.Text = "Gewerkt";
            this.m_lblHoursHeader.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblHoursHeader.UseMnemonic = false;
            // 
            // timeRegistrationOverviewHeaderStatusVisualizer1
            // 
            this.timeRegistrationOverviewHeaderStatusVisualizer1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.timeRegistrationOverviewHeaderStatusVisualizer1.Location = new System.Drawing.Point(0, 80);
            this.timeRegistrationOverviewHeaderStatusVisualizer1.Name = "timeRegistrationOverviewHeaderStatusVisualizer1";
            this.timeRegistrationOverviewHeaderStatusVisualizer1.ObjectType = null;
            this.timeRegistrationOverviewHeaderStatusVisualizer1.Size = new System.Drawing.Size(1024, 41);
            this.timeRegistrationOverviewHeaderStatusVisualizer1.TabIndex = 32;
            // 
            // m_lblHoursDownHeader
            // 
            this.m_lblHoursDownHeader.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblHoursDownHeader.LocalizationKey = null;
            this.m_lblHoursDownHeader.Location = new System.Drawing.Point(772, 149);
            this.m_lblHoursDownHeader.Name = "m_lblHoursDownHeader";
            this.m_lblHoursDownHeader.Size = new System.Drawing.Size(169, 24);
            this.m_lblHoursDownHeader.Style = Fensanix.Foundation.WinGui.LabelStyle.WarehouseTitle;
            this.m_lblHoursDownHeader.TabIndex = 31;
            this.m_lblHoursDownHeader.Text = "Wachttijd";
            this.m_lblHoursDownHeader.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblHoursDownHeader.UseMnemonic = false;
            // 
            // TimeRegistrationOverviewScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.timeRegistrationOverviewHeaderStatusVisualizer1);
            this.Controls.Add(this.m_lblOperatorsHeader);
            this.Controls.Add(this.m_lblHoursDownHeader);
            this.Controls.Add(this.m_lblHoursHeader);
            this.Controls.Add(this.m_lblSpacer);
            this.Controls.Add(this.m_lblTimeRegistrationHeader);
            this.Controls.Add(this.m_tlpMain);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "TimeRegistrationOverviewScreen";
            this.Controls.SetChildIndex(this.m_keyboard, 0);
            this.Controls.SetChildIndex(this.m_tlpMain, 0);
            this.Controls.SetChildIndex(this.m_lblTimeRegistrationHeader, 0);
            this.Controls.SetChildIndex(this.m_lblSpacer, 0);
            this.Controls.SetChildIndex(this.m_lblHoursHeader, 0);
            this.Controls.SetChildIndex(this.m_lblHoursDownHeader, 0);
            this.Controls.SetChildIndex(this.m_lblOperatorsHeader, 0);
            this.Controls.SetChildIndex(this.timeRegistrationOverviewHeaderStatusVisualizer1, 0);
            this.m_tlpMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private global::Fensanix.Foundation.WinGui.TouchScreen.DataGrid m_dgTimeRegistrationOverview;
        private global::System.Windows.Forms.TableLayoutPanel m_tlpMain;
        [Customization.ControlCustomization("btnAdjustHours", false)]
        private global::Fensanix.Foundation.WinGui.TouchScreen.Button m_btnAdjustHours;
        [Customization.ControlCustomization("btnAdjustOperators", false)]
        private global::Fensanix.Foundation.WinGui.TouchScreen.Button m_btnAdjustOperators;
        [Customization.ControlCustomization("btnDeleteRegistration", false)]
        private global::Fensanix.Foundation.WinGui.TouchScreen.Button m_btnDeleteRegistration;
        [Customization.ControlCustomization("lblTimeRegistrationHeader", false)]
        private global::Fensanix.Foundation.WinGui.TouchScreen.StyledLabel m_lblTimeRegistrationHeader;
        [Customization.ControlCustomization("lblOperatorsHeader", false)]
        private global::Fensanix.Foundation.WinGui.TouchScreen.StyledLabel m_lblOperatorsHeader;
        [Customization.ControlCustomization("lblSpacer", false)]
        private global::Fensanix.Foundation.WinGui.TouchScreen.StyledLabel m_lblSpacer;
        [Customization.ControlCustomization("lblHoursHeader", false)]
        private global::Fensanix.Foundation.WinGui.TouchScreen.StyledLabel m_lblHoursHeader;
        private TimeRegistrationOverviewHeaderStatusVisualizer timeRegistrationOverviewHeaderStatusVisualizer1;
        [Customization.ControlCustomization("lblHoursDownHeader", false)]
        private global::Fensanix.Foundation.WinGui.TouchScreen.StyledLabel m_lblHoursDownHeader;

    }
}
