using Fensanix.Foundation.WinGui.TouchScreen;
using Fensanix.Foundation.SlimScreen.Customization;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Production
{
    partial class InteractiveScaleScreen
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
            this.components = new System.ComponentModel.Container();
            this.layCenter = new System.Windows.Forms.TableLayoutPanel();
            this.m_lblBaseDocInfo = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
            this.m_weighingScaleBar = new Fensanix.Foundation.WinGui.WeighingScaleBarGraph();
            this.transparentStyledLabel1 = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_txtScaleWeight = new Fensanix.Foundation.WinGui.TouchScreen.TextBox();
            this.layItemInfo = new System.Windows.Forms.TableLayoutPanel();
            this.m_lblItemDescr = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
            this.m_lblBatchNum = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
            this.m_lblBestBeforeDate = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
            this.m_lblQtyPlannedValue = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
            this.m_lblQtyToDoValue = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
            this.m_lblQtyPlanned = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
            this.m_lblQtyToDo = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
            this.m_btnTare = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            this.m_btnZero = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            this.m_lblQtyAvailable = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
            this.m_lblQtyAvailableValue = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
            this.m_zoomedScaleBar = new Fensanix.Foundation.WinGui.WeighingScaleBarGraph();
            this.m_tlp2 = new System.Windows.Forms.TableLayoutPanel();
            this.m_btnComplete = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            this.m_btnPartial = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            this.m_dgTargetLuid = new Fensanix.Foundation.WinGui.TouchScreen.DataGrid();
            this.tmrAnimation = new System.Windows.Forms.Timer(this.components);
            this.layCenter.SuspendLayout();
            this.layItemInfo.SuspendLayout();
            this.m_tlp2.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_keyboard
            // 
            this.m_keyboard.Location = new System.Drawing.Point(35, 234);
            // 
            // layCenter
            // 
            this.layCenter.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.layCenter.ColumnCount = 2;
            this.layCenter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.layCenter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.layCenter.Controls.Add(this.m_lblBaseDocInfo, 0, 0);
            this.layCenter.Controls.Add(this.m_weighingScaleBar, 0, 3);
            this.layCenter.Controls.Add(this.transparentStyledLabel1, 1, 0);
            this.layCenter.Controls.Add(this.m_txtScaleWeight, 0, 2);
            this.layCenter.Controls.Add(this.layItemInfo, 0, 1);
            this.layCenter.Controls.Add(this.m_zoomedScaleBar, 1, 2);
            this.layCenter.Controls.Add(this.m_tlp2, 1, 1);
            this.layCenter.Location = new System.Drawing.Point(0, 83);
            this.layCenter.Name = "layCenter";
            this.layCenter.RowCount = 4;
            this.layCenter.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layCenter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layCenter.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layCenter.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layCenter.Size = new System.Drawing.Size(1024, 554);
            this.layCenter.TabIndex = 28;
            // 
            // m_lblBaseDocInfo
            // 
            this.m_lblBaseDocInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblBaseDocInfo.AutoSize = true;
            this.m_lblBaseDocInfo.LocalizationKey = null;
            this.m_lblBaseDocInfo.Location = new System.Drawing.Point(3, 0);
            this.m_lblBaseDocInfo.Name = "m_lblBaseDocInfo";
            this.m_lblBaseDocInfo.Size = new System.Drawing.Size(506, 38);
            this.m_lblBaseDocInfo.Style = Fensanix.Foundation.WinGui.LabelStyle.HeadingTitle;
            this.m_lblBaseDocInfo.TabIndex = 0;
            this.m_lblBaseDocInfo.Text = "m_lblBaseDocInfo";
            this.m_lblBaseDocInfo.UseMnemonic = false;
            // 
            // m_weighingScaleBar
            // 
            this.m_weighingScaleBar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_weighingScaleBar.BarPos = 50D;
            this.layCenter.SetColumnSpan(this.m_weighingScaleBar, 2);
            this.m_weighingScaleBar.Location = new System.Drawing.Point(3, 451);
            this.m_weighingScaleBar.Name = "m_weighingScaleBar";
            this.m_weighingScaleBar.Size = new System.Drawing.Size(1018, 100);
            this.m_weighingScaleBar.TabIndex = 0;
            // 
            // transparentStyledLabel1
            // 
            this.transparentStyledLabel1.AutoSize = true;
            this.transparentStyledLabel1.LocalizationKey = "SlimScreen.InteractiveScaleScreen.LblTargetSSCC";
            this.transparentStyledLabel1.Location = new System.Drawing.Point(515, 0);
            this.transparentStyledLabel1.Name = "transparentStyledLabel1";
            this.transparentStyledLabel1.Size = new System.Drawing.Size(200, 32);
            this.transparentStyledLabel1.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.HeadingTitle;
            this.transparentStyledLabel1.TabIndex = 2;
            this.transparentStyledLabel1.Text = "Target SSCC:";
            this.transparentStyledLabel1.UseMnemonic = false;
            // 
            // m_txtScaleWeight
            // 
            this.m_txtScaleWeight.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_txtScaleWeight.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_txtScaleWeight.Font = new System.Drawing.Font("Verdana", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_txtScaleWeight.ForeColor = System.Drawing.Color.Black;
            this.m_txtScaleWeight.LocalizationKey = null;
            this.m_txtScaleWeight.Location = new System.Drawing.Point(106, 372);
            this.m_txtScaleWeight.Name = "m_txtScaleWeight";
            this.m_txtScaleWeight.Size = new System.Drawing.Size(300, 45);
            this.m_txtScaleWeight.TabIndex = 4;
            this.m_txtScaleWeight.Text = "1234,123 kg";
            this.m_txtScaleWeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_txtScaleWeight.TextChanged += new System.EventHandler(this.m_txtScaleWeight_TextChanged);
            this.m_txtScaleWeight.Enter += new System.EventHandler(this.m_txtScaleWeight_Enter);
            this.m_txtScaleWeight.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_txtScaleWeight_KeyPress);
            this.m_txtScaleWeight.Leave += new System.EventHandler(this.m_txtScaleWeight_Leave);
            this.m_txtScaleWeight.Validating += new System.ComponentModel.CancelEventHandler(this.m_txtScaleWeight_Validating);
            // 
            // layItemInfo
            // 
            this.layItemInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.layItemInfo.ColumnCount = 2;
            this.layItemInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.layItemInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.layItemInfo.Controls.Add(this.m_lblItemDescr, 0, 0);
            this.layItemInfo.Controls.Add(this.m_lblBatchNum, 0, 1);
            this.layItemInfo.Controls.Add(this.m_lblBestBeforeDate, 1, 1);
            this.layItemInfo.Controls.Add(this.m_lblQtyPlannedValue, 1, 3);
            this.layItemInfo.Controls.Add(this.m_lblQtyToDoValue, 1, 4);
            this.layItemInfo.Controls.Add(this.m_lblQtyPlanned, 0, 3);
            this.layItemInfo.Controls.Add(this.m_lblQtyToDo, 0, 4);
            this.layItemInfo.Controls.Add(this.m_btnTare, 0, 7);
            this.layItemInfo.Controls.Add(this.m_btnZero, 1, 7);
            this.layItemInfo.Controls.Add(this.m_lblQtyAvailable, 0, 5);
            this.layItemInfo.Controls.Add(this.m_lblQtyAvailableValue, 1, 5);
            this.layItemInfo.Location = new System.Drawing.Point(3, 41);
            this.layItemInfo.Name = "layItemInfo";
            this.layItemInfo.RowCount = 8;
            this.layItemInfo.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layItemInfo.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layItemInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.layItemInfo.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layItemInfo.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layItemInfo.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layItemInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layItemInfo.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layItemInfo.Size = new System.Drawing.Size(506, 298);
            this.layItemInfo.TabIndex = 3;
            // 
            // m_lblItemDescr
            // 
            this.m_lblItemDescr.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.m_lblItemDescr.AutoSize = true;
            this.layItemInfo.SetColumnSpan(this.m_lblItemDescr, 2);
            this.m_lblItemDescr.LocalizationKey = null;
            this.m_lblItemDescr.Location = new System.Drawing.Point(3, 0);
            this.m_lblItemDescr.MaximumSize = new System.Drawing.Size(100000, 96);
            this.m_lblItemDescr.Name = "m_lblItemDescr";
            this.m_lblItemDescr.Size = new System.Drawing.Size(499, 96);
            this.m_lblItemDescr.Style = Fensanix.Foundation.WinGui.LabelStyle.SubTitle;
            this.m_lblItemDescr.TabIndex = 0;
            this.m_lblItemDescr.Text = "m_lblItemDescr uygezdyu uihiuhfd fijhiuhjf dijiuhdehyu\r\nuygezdyu uihiuhfd fijhiuhj" +
    "f dijiuhdehyu\r\nuygezdyu uihiuhfd fijhiuhjf dijiuhdehyu\r\n";
            this.m_lblItemDescr.UseMnemonic = false;
            // 
            // m_lblBatchNum
            // 
            this.m_lblBatchNum.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.m_lblBatchNum.AutoSize = true;
            this.m_lblBatchNum.LocalizationKey = null;
            this.m_lblBatchNum.Location = new System.Drawing.Point(3, 96);
            this.m_lblBatchNum.Name = "m_lblBatchNum";
            this.m_lblBatchNum.Size = new System.Drawing.Size(229, 32);
            this.m_lblBatchNum.Style = Fensanix.Foundation.WinGui.LabelStyle.SubTitle;
            this.m_lblBatchNum.TabIndex = 0;
            this.m_lblBatchNum.Text = "m_lblBatchNum";
            this.m_lblBatchNum.UseMnemonic = false;
            // 
            // m_lblBestBeforeDate
            // 
            this.m_lblBestBeforeDate.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.m_lblBestBeforeDate.AutoSize = true;
            this.m_lblBestBeforeDate.LocalizationKey = null;
            this.m_lblBestBeforeDate.Location = new System.Drawing.Point(256, 96);
            this.m_lblBestBeforeDate.Name = "m_lblBestBeforeDate";
            this.m_lblBestBeforeDate.Size = new System.Drawing.Size(183, 32);
            this.m_lblBestBeforeDate.Style = Fensanix.Foundation.WinGui.LabelStyle.SubTitle;
            this.m_lblBestBeforeDate.TabIndex = 0;
            this.m_lblBestBeforeDate.Text = "dd/MM/yyyy";
            this.m_lblBestBeforeDate.UseMnemonic = false;
            // 
            // m_lblQtyPlannedValue
            // 
            this.m_lblQtyPlannedValue.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.m_lblQtyPlannedValue.AutoSize = true;
            this.m_lblQtyPlannedValue.LocalizationKey = null;
            this.m_lblQtyPlannedValue.Location = new System.Drawing.Point(367, 148);
            this.m_lblQtyPlannedValue.Name = "m_lblQtyPlannedValue";
            this.m_lblQtyPlannedValue.Size = new System.Drawing.Size(136, 32);
            this.m_lblQtyPlannedValue.Style = Fensanix.Foundation.WinGui.LabelStyle.SubTitle;
            this.m_lblQtyPlannedValue.TabIndex = 0;
            this.m_lblQtyPlannedValue.Text = "0,000 kg";
            this.m_lblQtyPlannedValue.UseMnemonic = false;
            // 
            // m_lblQtyToDoValue
            // 
            this.m_lblQtyToDoValue.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.m_lblQtyToDoValue.AutoSize = true;
            this.m_lblQtyToDoValue.LocalizationKey = null;
            this.m_lblQtyToDoValue.Location = new System.Drawing.Point(328, 180);
            this.m_lblQtyToDoValue.Name = "m_lblQtyToDoValue";
            this.m_lblQtyToDoValue.Size = new System.Drawing.Size(175, 38);
            this.m_lblQtyToDoValue.Style = Fensanix.Foundation.WinGui.LabelStyle.HeadingTitle;
            this.m_lblQtyToDoValue.TabIndex = 0;
            this.m_lblQtyToDoValue.Text = "0,000 kg";
            this.m_lblQtyToDoValue.UseMnemonic = false;
            // 
            // m_lblQtyPlanned
            // 
            this.m_lblQtyPlanned.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.m_lblQtyPlanned.AutoSize = true;
            this.m_lblQtyPlanned.LocalizationKey = "SlimScreen.InteractiveScaleScreen.LblQtyPlanned";
            this.m_lblQtyPlanned.Location = new System.Drawing.Point(3, 148);
            this.m_lblQtyPlanned.Name = "m_lblQtyPlanned";
            this.m_lblQtyPlanned.Size = new System.Drawing.Size(133, 32);
            this.m_lblQtyPlanned.Style = Fensanix.Foundation.WinGui.LabelStyle.SubTitle;
            this.m_lblQtyPlanned.TabIndex = 0;
            this.m_lblQtyPlanned.Text = "Planned:";
            this.m_lblQtyPlanned.UseMnemonic = false;
            // 
            // m_lblQtyToDo
            // 
            this.m_lblQtyToDo.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.m_lblQtyToDo.AutoSize = true;
            this.m_lblQtyToDo.LocalizationKey = "SlimScreen.InteractiveScaleScreen.LblQtyToDo";
            this.m_lblQtyToDo.Location = new System.Drawing.Point(3, 183);
            this.m_lblQtyToDo.Name = "m_lblQtyToDo";
            this.m_lblQtyToDo.Size = new System.Drawing.Size(105, 32);
            this.m_lblQtyToDo.Style = Fensanix.Foundation.WinGui.LabelStyle.SubTitle;
            this.m_lblQtyToDo.TabIndex = 0;
            this.m_lblQtyToDo.Text = "To-do:";
            this.m_lblQtyToDo.UseMnemonic = false;
            // 
            // m_btnTare
            // 
            this.m_btnTare.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.m_btnTare.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btnTare.Font = new System.Drawing.Font("Verdana", 20.25F);
            this.m_btnTare.HideKey = null;
            this.m_btnTare.LocalizationKey = null;
            this.m_btnTare.Location = new System.Drawing.Point(3, 245);
            this.m_btnTare.Name = "m_btnTare";
            this.m_btnTare.Icon = global::Fensanix.Foundation.WinGui.TouchScreen.Button.SampleIcon;
            this.m_btnTare.Size = new System.Drawing.Size(247, 50);
            this.m_btnTare.TabIndex = 1;
            this.m_btnTare.Text = "<Tare>";
            this.m_btnTare.UseVisualStyleBackColor = true;
            this.m_btnTare.Click += new System.EventHandler(this.m_btnTare_Click);
            // 
            // m_btnZero
            // 
            this.m_btnZero.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.m_btnZero.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btnZero.Font = new System.Drawing.Font("Verdana", 20.25F);
            this.m_btnZero.HideKey = null;
            this.m_btnZero.LocalizationKey = null;
            this.m_btnZero.Location = new System.Drawing.Point(256, 245);
            this.m_btnZero.Name = "m_btnZero";
            this.m_btnZero.Icon = global::Fensanix.Foundation.WinGui.TouchScreen.Button.SampleIcon;
            this.m_btnZero.Size = new System.Drawing.Size(247, 50);
            this.m_btnZero.TabIndex = 2;
            this.m_btnZero.Text = "<Zero>";
            this.m_btnZero.UseVisualStyleBackColor = true;
            this.m_btnZero.Click += new System.EventHandler(this.m_btnZero_Click);
            // 
            // m_lblQtyAvailable
            // 
            this.m_lblQtyAvailable.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.m_lblQtyAvailable.AutoSize = true;
            this.m_lblQtyAvailable.LocalizationKey = "SlimScreen.InteractiveScaleScreen.LblQtyAvailable";
            this.m_lblQtyAvailable.Location = new System.Drawing.Point(3, 218);
            this.m_lblQtyAvailable.Name = "m_lblQtyAvailable";
            this.m_lblQtyAvailable.Size = new System.Drawing.Size(147, 32);
            this.m_lblQtyAvailable.Style = Fensanix.Foundation.WinGui.LabelStyle.SubTitle;
            this.m_lblQtyAvailable.TabIndex = 0;
            this.m_lblQtyAvailable.Text = "Available:";
            this.m_lblQtyAvailable.UseMnemonic = false;
            // 
            // m_lblQtyAvailableValue
            // 
            this.m_lblQtyAvailableValue.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.m_lblQtyAvailableValue.AutoSize = true;
            this.m_lblQtyAvailableValue.LocalizationKey = null;
            this.m_lblQtyAvailableValue.Location = new System.Drawing.Point(367, 218);
            this.m_lblQtyAvailableValue.Name = "m_lblQtyAvailableValue";
            this.m_lblQtyAvailableValue.Size = new System.Drawing.Size(136, 32);
            this.m_lblQtyAvailableValue.Style = Fensanix.Foundation.WinGui.LabelStyle.SubTitle;
            this.m_lblQtyAvailableValue.TabIndex = 0;
            this.m_lblQtyAvailableValue.Text = "0,000 kg";
            this.m_lblQtyAvailableValue.UseMnemonic = false;
            // 
            // m_zoomedScaleBar
            // 
            this.m_zoomedScaleBar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_zoomedScaleBar.BarPos = 50D;
            this.m_zoomedScaleBar.Location = new System.Drawing.Point(515, 345);
            this.m_zoomedScaleBar.Name = "m_zoomedScaleBar";
            this.m_zoomedScaleBar.Size = new System.Drawing.Size(506, 100);
            this.m_zoomedScaleBar.TabIndex = 0;
            // 
            // m_tlp2
            // 
            this.m_tlp2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tlp2.ColumnCount = 2;
            this.m_tlp2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_tlp2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_tlp2.Controls.Add(this.m_btnComplete, 1, 2);
            this.m_tlp2.Controls.Add(this.m_btnPartial, 0, 2);
            this.m_tlp2.Controls.Add(this.m_dgTargetLuid, 0, 0);
            this.m_tlp2.Location = new System.Drawing.Point(515, 41);
            this.m_tlp2.Name = "m_tlp2";
            this.m_tlp2.RowCount = 3;
            this.m_tlp2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlp2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.m_tlp2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.m_tlp2.Size = new System.Drawing.Size(506, 298);
            this.m_tlp2.TabIndex = 5;
            // 
            // m_btnComplete
            // 
            this.m_btnComplete.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnComplete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btnComplete.Font = new System.Drawing.Font("Verdana", 20.25F);
            this.m_btnComplete.HideKey = null;
            this.m_btnComplete.LocalizationKey = "";
            this.m_btnComplete.Location = new System.Drawing.Point(256, 188);
            this.m_btnComplete.Name = "m_btnComplete";
            this.m_btnComplete.Icon = global::Fensanix.Foundation.WinGui.TouchScreen.Button.SampleIcon;
            this.m_btnComplete.Size = new System.Drawing.Size(247, 107);
            this.m_btnComplete.TabIndex = 2;
            this.m_btnComplete.Text = "Complete weighing";
            this.m_btnComplete.UseVisualStyleBackColor = true;
            this.m_btnComplete.Click += new System.EventHandler(this.m_btnComplete_Click);
            // 
            // m_btnPartial
            // 
            this.m_btnPartial.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnPartial.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btnPartial.Font = new System.Drawing.Font("Verdana", 20.25F);
            this.m_btnPartial.HideKey = null;
            this.m_btnPartial.LocalizationKey = "";
            this.m_btnPartial.Location = new System.Drawing.Point(3, 188);
            this.m_btnPartial.Name = "m_btnPartial";
            this.m_btnPartial.Icon = global::Fensanix.Foundation.WinGui.TouchScreen.Button.SampleIcon;
            this.m_btnPartial.Size = new System.Drawing.Size(247, 107);
            this.m_btnPartial.TabIndex = 1;
            this.m_btnPartial.Text = "Partial\r\n(no label)";
            this.m_btnPartial.UseVisualStyleBackColor = true;
            this.m_btnPartial.Click += new System.EventHandler(this.m_btnPartial_Click);
            // 
            // m_dgTargetLuid
            // 
            this.m_dgTargetLuid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dgTargetLuid.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.m_dgTargetLuid.ColumnHeadersHeight = 23;
            this.m_dgTargetLuid.ColumnHeadersVisible = false;
            this.m_dgTargetLuid.DataSource = null;
            this.m_tlp2.SetColumnSpan(this.m_dgTargetLuid, 2);
            this.m_dgTargetLuid.Location = new System.Drawing.Point(3, 3);
            this.m_dgTargetLuid.MultiSelect = false;
            this.m_dgTargetLuid.Name = "m_dgTargetLuid";
            this.m_dgTargetLuid.RowHeight = 50;
            this.m_dgTargetLuid.Size = new System.Drawing.Size(500, 159);
            this.m_dgTargetLuid.TabIndex = 1;
            // 
            // tmrAnimation
            // 
            this.tmrAnimation.Enabled = true;
            this.tmrAnimation.Interval = 500;
            this.tmrAnimation.Tick += new System.EventHandler(this.tmrAnimation_Tick);
            // 
            // InteractiveScaleScreen
            // 
            this.Controls.Add(this.layCenter);
            this.Name = "InteractiveScaleScreen";
            this.Size = new System.Drawing.Size(1024, 700);
            this.Controls.SetChildIndex(this.m_keyboard, 0);
            this.Controls.SetChildIndex(this.layCenter, 0);
            this.layCenter.ResumeLayout(false);
            this.layCenter.PerformLayout();
            this.layItemInfo.ResumeLayout(false);
            this.layItemInfo.PerformLayout();
            this.m_tlp2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel layCenter;
        private Fensanix.Foundation.WinGui.WeighingScaleBarGraph m_weighingScaleBar;
        private DataGrid m_dgTargetLuid;
        [ControlCustomization("transparentStyledLabel1", false)]
        private TransparentStyledLabel transparentStyledLabel1;
        private System.Windows.Forms.TableLayoutPanel layItemInfo;
        [ControlCustomization("lblItemDescr", false)]
        private StyledLabel m_lblItemDescr;
        [ControlCustomization("lblBatchNum", false)]
        private StyledLabel m_lblBatchNum;
        [ControlCustomization("lblBestBeforeDate", false)]
        private StyledLabel m_lblBestBeforeDate;
        [ControlCustomization("btnPartial", false)]
        private Button m_btnPartial;
        [ControlCustomization("btnComplete", false)]
        private Button m_btnComplete;
        [ControlCustomization("lblQtyPlannedValue", false)]
        private StyledLabel m_lblQtyPlannedValue;
        [ControlCustomization("lblQtyToDoValue", false)]
        private StyledLabel m_lblQtyToDoValue;
        [ControlCustomization("lblQtyPlanned", false)]
        private StyledLabel m_lblQtyPlanned;
        [ControlCustomization("lblQtyToDo", false)]
        private StyledLabel m_lblQtyToDo;
        [ControlCustomization("txtScaleWeight", false)]
        private TextBox m_txtScaleWeight;

        private System.Windows.Forms.Timer tmrAnimation;
        private Fensanix.Foundation.WinGui.WeighingScaleBarGraph m_zoomedScaleBar;
        [ControlCustomization("btnTare", false)]
        private Button m_btnTare;
        [ControlCustomization("btnZero", false)]
        private Button m_btnZero;

        [ControlCustomization("lblQtyAvailable", false)]
        private StyledLabel m_lblQtyAvailable;
        [ControlCustomization("lblQtyAvailableValue", false)]
        private StyledLabel m_lblQtyAvailableValue;

        private System.Windows.Forms.TableLayoutPanel m_tlp2;
        [ControlCustomization("lblBaseDocInfo", false)]
        private StyledLabel m_lblBaseDocInfo;
    }
}
