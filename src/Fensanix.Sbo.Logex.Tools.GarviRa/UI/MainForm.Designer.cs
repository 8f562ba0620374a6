namespace Fensanix.Sbo.Logex.Tools.GarviRa.UI
{
    partial class MainForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.txtSubTitle = new System.Windows.Forms.TextBox();
            this.lblHeaderTitle = new System.Windows.Forms.Label();
            this.pbxLogo = new System.Windows.Forms.PictureBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnAddTab = new System.Windows.Forms.Button();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.txtComputerName = new System.Windows.Forms.TextBox();
            this.lblSystemAssignment = new System.Windows.Forms.Label();
            this.txtSystemAssignment = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnEnvironmentProduction = new System.Windows.Forms.Button();
            this.btnEnvironmentTest = new System.Windows.Forms.Button();
            this.tcMain = new Fensanix.Sbo.Logex.Tools.GarviRa.UI.Controls.FensanixTabControl();
            this.fensanixTabPage20 = new Fensanix.Sbo.Logex.Tools.GarviRa.UI.Controls.FensanixTabPage();
            this.fensanixTabPage21 = new Fensanix.Sbo.Logex.Tools.GarviRa.UI.Controls.FensanixTabPage();
            this.fensanixTabPage19 = new Fensanix.Sbo.Logex.Tools.GarviRa.UI.Controls.FensanixTabPage();
            this.fensanixTabPage18 = new Fensanix.Sbo.Logex.Tools.GarviRa.UI.Controls.FensanixTabPage();
            this.fensanixTabPage2 = new Fensanix.Sbo.Logex.Tools.GarviRa.UI.Controls.FensanixTabPage();
            this.fensanixTabPage1 = new Fensanix.Sbo.Logex.Tools.GarviRa.UI.Controls.FensanixTabPage();
            this.fensanixTabPage17 = new Fensanix.Sbo.Logex.Tools.GarviRa.UI.Controls.FensanixTabPage();
            this.fensanixTabPage16 = new Fensanix.Sbo.Logex.Tools.GarviRa.UI.Controls.FensanixTabPage();
            this.fensanixTabPage15 = new Fensanix.Sbo.Logex.Tools.GarviRa.UI.Controls.FensanixTabPage();
            this.fensanixTabPage14 = new Fensanix.Sbo.Logex.Tools.GarviRa.UI.Controls.FensanixTabPage();
            this.fensanixTabPage13 = new Fensanix.Sbo.Logex.Tools.GarviRa.UI.Controls.FensanixTabPage();
            this.fensanixTabPage12 = new Fensanix.Sbo.Logex.Tools.GarviRa.UI.Controls.FensanixTabPage();
            this.fensanixTabPage11 = new Fensanix.Sbo.Logex.Tools.GarviRa.UI.Controls.FensanixTabPage();
            this.fensanixTabPage4 = new Fensanix.Sbo.Logex.Tools.GarviRa.UI.Controls.FensanixTabPage();
            this.fensanixTabPage3 = new Fensanix.Sbo.Logex.Tools.GarviRa.UI.Controls.FensanixTabPage();
            this.fensanixTabPage10 = new Fensanix.Sbo.Logex.Tools.GarviRa.UI.Controls.FensanixTabPage();
            this.fensanixTabPage9 = new Fensanix.Sbo.Logex.Tools.GarviRa.UI.Controls.FensanixTabPage();
            this.fensanixTabPage8 = new Fensanix.Sbo.Logex.Tools.GarviRa.UI.Controls.FensanixTabPage();
            this.fensanixTabPage7 = new Fensanix.Sbo.Logex.Tools.GarviRa.UI.Controls.FensanixTabPage();
            this.fensanixTabPage6 = new Fensanix.Sbo.Logex.Tools.GarviRa.UI.Controls.FensanixTabPage();
            this.fensanixTabPage5 = new Fensanix.Sbo.Logex.Tools.GarviRa.UI.Controls.FensanixTabPage();
            this.pnlHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxLogo)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tcMain)).BeginInit();
            this.tcMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = System.Drawing.Color.White;
            this.pnlHeader.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlHeader.Controls.Add(this.txtSubTitle);
            this.pnlHeader.Controls.Add(this.lblHeaderTitle);
            this.pnlHeader.Controls.Add(this.pbxLogo);
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeader.Location = new System.Drawing.Point(4, 24);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(1192, 80);
            this.pnlHeader.TabIndex = 0;
            // 
            // txtSubTitle
            // 
            this.txtSubTitle.BackColor = System.Drawing.Color.White;
            this.txtSubTitle.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtSubTitle.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.txtSubTitle.Location = new System.Drawing.Point(16, 37);
            this.txtSubTitle.Multiline = true;
            this.txtSubTitle.Name = "txtSubTitle";
            this.txtSubTitle.ReadOnly = true;
            this.txtSubTitle.Size = new System.Drawing.Size(358, 21);
            this.txtSubTitle.TabIndex = 1;
            this.txtSubTitle.Text = "Subtitle";
            // 
            // lblHeaderTitle
            // 
            this.lblHeaderTitle.AutoSize = true;
            this.lblHeaderTitle.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeaderTitle.Location = new System.Drawing.Point(12, 18);
            this.lblHeaderTitle.Name = "lblHeaderTitle";
            this.lblHeaderTitle.Size = new System.Drawing.Size(111, 19);
            this.lblHeaderTitle.TabIndex = 0;
            this.lblHeaderTitle.Text = "Header Title";
            this.lblHeaderTitle.UseMnemonic = false;
            // 
            // pbxLogo
            // 
            this.pbxLogo.Dock = System.Windows.Forms.DockStyle.Right;
            this.pbxLogo.Image = global::Fensanix.Sbo.Logex.Tools.GarviRa.Properties.Resources.banner_installer;
            this.pbxLogo.Location = new System.Drawing.Point(966, 0);
            this.pbxLogo.Name = "pbxLogo";
            this.pbxLogo.Size = new System.Drawing.Size(224, 78);
            this.pbxLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbxLogo.TabIndex = 0;
            this.pbxLogo.TabStop = false;
            // 
            // btnSave
            // 
            this.btnSave.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnSave.Location = new System.Drawing.Point(1097, 8);
            this.btnSave.Margin = new System.Windows.Forms.Padding(6);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(87, 24);
            this.btnSave.TabIndex = 0;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 99F));
            this.tableLayoutPanel1.Controls.Add(this.btnAddTab, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnSave, 2, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(4, 506);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(2);
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1192, 40);
            this.tableLayoutPanel1.TabIndex = 3;
            // 
            // btnAddTab
            // 
            this.btnAddTab.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnAddTab.Location = new System.Drawing.Point(995, 8);
            this.btnAddTab.Margin = new System.Windows.Forms.Padding(6);
            this.btnAddTab.Name = "btnAddTab";
            this.btnAddTab.Size = new System.Drawing.Size(90, 24);
            this.btnAddTab.TabIndex = 1;
            this.btnAddTab.Text = "Add tab";
            this.btnAddTab.UseVisualStyleBackColor = true;
            this.btnAddTab.Click += new System.EventHandler(this.btnAddTab_Click);
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.ColumnCount = 6;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.txtComputerName, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.lblSystemAssignment, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.txtSystemAssignment, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.label2, 3, 0);
            this.tableLayoutPanel2.Controls.Add(this.btnEnvironmentProduction, 3, 1);
            this.tableLayoutPanel2.Controls.Add(this.btnEnvironmentTest, 4, 1);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(4, 104);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.Padding = new System.Windows.Forms.Padding(3);
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.Size = new System.Drawing.Size(1192, 61);
            this.tableLayoutPanel2.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(84, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Computer name:";
            // 
            // txtComputerName
            // 
            this.txtComputerName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtComputerName.Location = new System.Drawing.Point(112, 6);
            this.txtComputerName.Name = "txtComputerName";
            this.txtComputerName.ReadOnly = true;
            this.txtComputerName.Size = new System.Drawing.Size(200, 20);
            this.txtComputerName.TabIndex = 0;
            // 
            // lblSystemAssignment
            // 
            this.lblSystemAssignment.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblSystemAssignment.AutoSize = true;
            this.lblSystemAssignment.Location = new System.Drawing.Point(6, 37);
            this.lblSystemAssignment.Name = "lblSystemAssignment";
            this.lblSystemAssignment.Size = new System.Drawing.Size(100, 13);
            this.lblSystemAssignment.TabIndex = 0;
            this.lblSystemAssignment.Text = "System assignment:";
            // 
            // txtSystemAssignment
            // 
            this.txtSystemAssignment.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtSystemAssignment.Location = new System.Drawing.Point(112, 33);
            this.txtSystemAssignment.Name = "txtSystemAssignment";
            this.txtSystemAssignment.ReadOnly = true;
            this.txtSystemAssignment.Size = new System.Drawing.Size(200, 20);
            this.txtSystemAssignment.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label2.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.label2, 2);
            this.label2.Location = new System.Drawing.Point(356, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(99, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Target environment";
            // 
            // btnEnvironmentProduction
            // 
            this.btnEnvironmentProduction.BackColor = System.Drawing.Color.LightGreen;
            this.btnEnvironmentProduction.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnEnvironmentProduction.Location = new System.Drawing.Point(328, 32);
            this.btnEnvironmentProduction.Name = "btnEnvironmentProduction";
            this.btnEnvironmentProduction.Size = new System.Drawing.Size(75, 23);
            this.btnEnvironmentProduction.TabIndex = 2;
            this.btnEnvironmentProduction.Text = "Production";
            this.btnEnvironmentProduction.UseVisualStyleBackColor = false;
            this.btnEnvironmentProduction.Click += new System.EventHandler(this.btnEnvironmentProduction_Click);
            // 
            // btnEnvironmentTest
            // 
            this.btnEnvironmentTest.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnEnvironmentTest.Location = new System.Drawing.Point(409, 32);
            this.btnEnvironmentTest.Name = "btnEnvironmentTest";
            this.btnEnvironmentTest.Size = new System.Drawing.Size(75, 23);
            this.btnEnvironmentTest.TabIndex = 2;
            this.btnEnvironmentTest.Text = "Test";
            this.btnEnvironmentTest.UseVisualStyleBackColor = true;
            this.btnEnvironmentTest.Click += new System.EventHandler(this.btnEnvironmentTest_Click);
            // 
            // tcMain
            // 
            this.tcMain.Controls.Add(this.fensanixTabPage21);
            this.tcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcMain.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tcMain.Location = new System.Drawing.Point(4, 165);
            this.tcMain.Name = "tcMain";
            this.tcMain.SelectedIndex = 0;
            this.tcMain.Size = new System.Drawing.Size(1192, 341);
            this.tcMain.TabIndex = 2;
            this.tcMain.OnTabClosing += new System.EventHandler<Fensanix.Sbo.Logex.Tools.GarviRa.UI.Controls.FensanixTabControl.TabCloseEventArgs>(this.tcMain_OnTabClosing);
            this.tcMain.Selected += new System.Windows.Forms.TabControlEventHandler(this.tcMain_Selected);
            // 
            // fensanixTabPage20
            // 
            this.fensanixTabPage20.HasCloseButton = false;
            this.fensanixTabPage20.Location = new System.Drawing.Point(4, 22);
            this.fensanixTabPage20.Name = "fensanixTabPage20";
            this.fensanixTabPage20.Size = new System.Drawing.Size(1184, 315);
            this.fensanixTabPage20.TabIndex = 0;
            this.fensanixTabPage20.Visible = false;
            // 
            // fensanixTabPage21
            // 
            this.fensanixTabPage21.HasCloseButton = false;
            this.fensanixTabPage21.Location = new System.Drawing.Point(4, 22);
            this.fensanixTabPage21.Name = "fensanixTabPage21";
            this.fensanixTabPage21.Size = new System.Drawing.Size(1184, 315);
            this.fensanixTabPage21.TabIndex = 0;
            this.fensanixTabPage21.Visible = false;
            // 
            // fensanixTabPage19
            // 
            this.fensanixTabPage19.HasCloseButton = false;
            this.fensanixTabPage19.Location = new System.Drawing.Point(4, 22);
            this.fensanixTabPage19.Name = "fensanixTabPage19";
            this.fensanixTabPage19.Size = new System.Drawing.Size(1184, 315);
            this.fensanixTabPage19.TabIndex = 0;
            this.fensanixTabPage19.Visible = false;
            // 
            // fensanixTabPage18
            // 
            this.fensanixTabPage18.HasCloseButton = false;
            this.fensanixTabPage18.Location = new System.Drawing.Point(4, 22);
            this.fensanixTabPage18.Name = "fensanixTabPage18";
            this.fensanixTabPage18.Size = new System.Drawing.Size(1184, 315);
            this.fensanixTabPage18.TabIndex = 0;
            this.fensanixTabPage18.Visible = false;
            // 
            // fensanixTabPage2
            // 
            this.fensanixTabPage2.HasCloseButton = false;
            this.fensanixTabPage2.Location = new System.Drawing.Point(4, 22);
            this.fensanixTabPage2.Name = "fensanixTabPage2";
            this.fensanixTabPage2.Size = new System.Drawing.Size(1184, 315);
            this.fensanixTabPage2.TabIndex = 0;
            this.fensanixTabPage2.Visible = false;
            // 
            // fensanixTabPage1
            // 
            this.fensanixTabPage1.HasCloseButton = false;
            this.fensanixTabPage1.Location = new System.Drawing.Point(4, 22);
            this.fensanixTabPage1.Name = "fensanixTabPage1";
            this.fensanixTabPage1.Size = new System.Drawing.Size(1184, 312);
            this.fensanixTabPage1.TabIndex = 0;
            this.fensanixTabPage1.Visible = false;
            // 
            // fensanixTabPage17
            // 
            this.fensanixTabPage17.HasCloseButton = false;
            this.fensanixTabPage17.Location = new System.Drawing.Point(4, 22);
            this.fensanixTabPage17.Name = "fensanixTabPage17";
            this.fensanixTabPage17.Size = new System.Drawing.Size(1184, 312);
            this.fensanixTabPage17.TabIndex = 0;
            this.fensanixTabPage17.Visible = false;
            // 
            // fensanixTabPage16
            // 
            this.fensanixTabPage16.HasCloseButton = false;
            this.fensanixTabPage16.Location = new System.Drawing.Point(4, 22);
            this.fensanixTabPage16.Name = "fensanixTabPage16";
            this.fensanixTabPage16.Size = new System.Drawing.Size(1184, 312);
            this.fensanixTabPage16.TabIndex = 0;
            this.fensanixTabPage16.Visible = false;
            // 
            // fensanixTabPage15
            // 
            this.fensanixTabPage15.HasCloseButton = false;
            this.fensanixTabPage15.Location = new System.Drawing.Point(4, 36);
            this.fensanixTabPage15.Name = "fensanixTabPage15";
            this.fensanixTabPage15.Size = new System.Drawing.Size(1184, 297);
            this.fensanixTabPage15.TabIndex = 0;
            this.fensanixTabPage15.Visible = false;
            // 
            // fensanixTabPage14
            // 
            this.fensanixTabPage14.HasCloseButton = false;
            this.fensanixTabPage14.Location = new System.Drawing.Point(4, 22);
            this.fensanixTabPage14.Name = "fensanixTabPage14";
            this.fensanixTabPage14.Size = new System.Drawing.Size(984, 311);
            this.fensanixTabPage14.TabIndex = 0;
            this.fensanixTabPage14.Visible = false;
            // 
            // fensanixTabPage13
            // 
            this.fensanixTabPage13.HasCloseButton = false;
            this.fensanixTabPage13.Location = new System.Drawing.Point(4, 22);
            this.fensanixTabPage13.Name = "fensanixTabPage13";
            this.fensanixTabPage13.Size = new System.Drawing.Size(843, 311);
            this.fensanixTabPage13.TabIndex = 0;
            this.fensanixTabPage13.Visible = false;
            // 
            // fensanixTabPage12
            // 
            this.fensanixTabPage12.HasCloseButton = false;
            this.fensanixTabPage12.Location = new System.Drawing.Point(4, 22);
            this.fensanixTabPage12.Name = "fensanixTabPage12";
            this.fensanixTabPage12.Size = new System.Drawing.Size(843, 261);
            this.fensanixTabPage12.TabIndex = 0;
            this.fensanixTabPage12.Visible = false;
            // 
            // fensanixTabPage11
            // 
            this.fensanixTabPage11.HasCloseButton = false;
            this.fensanixTabPage11.Location = new System.Drawing.Point(4, 22);
            this.fensanixTabPage11.Name = "fensanixTabPage11";
            this.fensanixTabPage11.Size = new System.Drawing.Size(843, 261);
            this.fensanixTabPage11.TabIndex = 0;
            this.fensanixTabPage11.Visible = false;
            // 
            // fensanixTabPage4
            // 
            this.fensanixTabPage4.HasCloseButton = false;
            this.fensanixTabPage4.Location = new System.Drawing.Point(4, 22);
            this.fensanixTabPage4.Name = "fensanixTabPage4";
            this.fensanixTabPage4.Size = new System.Drawing.Size(843, 290);
            this.fensanixTabPage4.TabIndex = 0;
            this.fensanixTabPage4.Visible = false;
            // 
            // fensanixTabPage3
            // 
            this.fensanixTabPage3.HasCloseButton = false;
            this.fensanixTabPage3.Location = new System.Drawing.Point(4, 22);
            this.fensanixTabPage3.Name = "fensanixTabPage3";
            this.fensanixTabPage3.Size = new System.Drawing.Size(851, 296);
            this.fensanixTabPage3.TabIndex = 0;
            this.fensanixTabPage3.Visible = false;
            // 
            // fensanixTabPage10
            // 
            this.fensanixTabPage10.HasCloseButton = false;
            this.fensanixTabPage10.Location = new System.Drawing.Point(4, 22);
            this.fensanixTabPage10.Name = "fensanixTabPage10";
            this.fensanixTabPage10.Size = new System.Drawing.Size(851, 283);
            this.fensanixTabPage10.TabIndex = 0;
            this.fensanixTabPage10.Visible = false;
            // 
            // fensanixTabPage9
            // 
            this.fensanixTabPage9.HasCloseButton = false;
            this.fensanixTabPage9.Location = new System.Drawing.Point(4, 22);
            this.fensanixTabPage9.Name = "fensanixTabPage9";
            this.fensanixTabPage9.Size = new System.Drawing.Size(851, 283);
            this.fensanixTabPage9.TabIndex = 0;
            this.fensanixTabPage9.Visible = false;
            // 
            // fensanixTabPage8
            // 
            this.fensanixTabPage8.HasCloseButton = false;
            this.fensanixTabPage8.Location = new System.Drawing.Point(4, 22);
            this.fensanixTabPage8.Name = "fensanixTabPage8";
            this.fensanixTabPage8.Size = new System.Drawing.Size(851, 285);
            this.fensanixTabPage8.TabIndex = 0;
            this.fensanixTabPage8.Visible = false;
            // 
            // fensanixTabPage7
            // 
            this.fensanixTabPage7.HasCloseButton = false;
            this.fensanixTabPage7.Location = new System.Drawing.Point(4, 22);
            this.fensanixTabPage7.Name = "fensanixTabPage7";
            this.fensanixTabPage7.Size = new System.Drawing.Size(851, 285);
            this.fensanixTabPage7.TabIndex = 0;
            this.fensanixTabPage7.Visible = false;
            // 
            // fensanixTabPage6
            // 
            this.fensanixTabPage6.HasCloseButton = false;
            this.fensanixTabPage6.Location = new System.Drawing.Point(4, 22);
            this.fensanixTabPage6.Name = "fensanixTabPage6";
            this.fensanixTabPage6.Size = new System.Drawing.Size(851, 285);
            this.fensanixTabPage6.TabIndex = 0;
            this.fensanixTabPage6.Visible = false;
            // 
            // fensanixTabPage5
            // 
            this.fensanixTabPage5.HasCloseButton = false;
            this.fensanixTabPage5.Location = new System.Drawing.Point(4, 22);
            this.fensanixTabPage5.Name = "fensanixTabPage5";
            this.fensanixTabPage5.Size = new System.Drawing.Size(851, 285);
            this.fensanixTabPage5.TabIndex = 0;
            this.fensanixTabPage5.Visible = false;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnSave;
            this.ClientSize = new System.Drawing.Size(1200, 550);
            this.Controls.Add(this.tcMain);
            this.Controls.Add(this.tableLayoutPanel2);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.pnlHeader);
            this.Name = "MainForm";
            this.Text = "MainForm";
            this.Controls.SetChildIndex(this.pnlHeader, 0);
            this.Controls.SetChildIndex(this.tableLayoutPanel1, 0);
            this.Controls.SetChildIndex(this.tableLayoutPanel2, 0);
            this.Controls.SetChildIndex(this.tcMain, 0);
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxLogo)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tcMain)).EndInit();
            this.tcMain.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.PictureBox pbxLogo;
        private System.Windows.Forms.Label lblHeaderTitle;
        private System.Windows.Forms.TextBox txtSubTitle;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblSystemAssignment;
        private System.Windows.Forms.TextBox txtComputerName;
        private System.Windows.Forms.TextBox txtSystemAssignment;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnEnvironmentProduction;
        private System.Windows.Forms.Button btnEnvironmentTest;
        private Controls.FensanixTabControl tcMain;
        private Controls.FensanixTabPage fensanixTabPage1;
        private Controls.FensanixTabPage fensanixTabPage2;
        private Controls.FensanixTabPage fensanixTabPage3;
        private Controls.FensanixTabPage fensanixTabPage4;
        private Controls.FensanixTabPage fensanixTabPage5;
        private Controls.FensanixTabPage fensanixTabPage6;
        private Controls.FensanixTabPage fensanixTabPage7;
        private Controls.FensanixTabPage fensanixTabPage8;
        private Controls.FensanixTabPage fensanixTabPage9;
        private Controls.FensanixTabPage fensanixTabPage10;
        private Controls.FensanixTabPage fensanixTabPage11;
        private Controls.FensanixTabPage fensanixTabPage12;
        private Controls.FensanixTabPage fensanixTabPage13;
        private Controls.FensanixTabPage fensanixTabPage14;
        private Controls.FensanixTabPage fensanixTabPage15;
        private Controls.FensanixTabPage fensanixTabPage16;
        private Controls.FensanixTabPage fensanixTabPage17;
        private Controls.FensanixTabPage fensanixTabPage18;
        private Controls.FensanixTabPage fensanixTabPage19;
        private Controls.FensanixTabPage fensanixTabPage20;
        private Controls.FensanixTabPage fensanixTabPage21;
        private System.Windows.Forms.Button btnAddTab;
    }
}
